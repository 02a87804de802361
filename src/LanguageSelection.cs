using UnityEngine;

/// <summary>
/// This script, placed alongside the UIPopupList script, can be used to easily select a localization to display.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
    UIPopupList mList;

    void Start ()
    {
        mList = GetComponent<UIPopupList>();

        // With no known languages, the popup keeps its inspector items and its value is left
        // unchanged.
        if (Localization.knownLanguages != null)
        {
            mList.items.Clear();

            for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
            {
                mList.items.Add(Localization.knownLanguages[i]);
            }

            // The value is set before the handler is attached, so filling the list does not route
            // back into OnChange.
            mList.value = Localization.language;
        }
        EventDelegate.Add(mList.onChange, OnChange);
    }

    void OnChange ()
    {
        // UIPopupList.current is the popup that raised this change.
        Localization.language = UIPopupList.current.value;
    }
}
