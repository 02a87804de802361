// Stand-in for the NGUI user-interface package: a plain stand-in with only the members the
// project calls.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
    public Color color;
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UISprite : MonoBehaviour
{
    public Color color;
}

public class UIPopupList : MonoBehaviour
{
    public static UIPopupList current;
    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private string mValue;

    /// <summary>Setting it makes this popup current and runs the onChange callbacks.</summary>
    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value;
            current = this;
            foreach (EventDelegate d in onChange)
            {
                d.Execute();
            }
        }
    }
}

public class EventDelegate
{
    public delegate void Callback();

    private Callback callback;

    public static void Add(List<EventDelegate> list, Callback cb)
    {
        list.Add(new EventDelegate { callback = cb });
    }

    public void Execute()
    {
        callback();
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        go.SetActive(state);
    }
}

/// <summary>
/// Languages are the columns after the first in the header of Resources/Localization.txt
/// ("KEY,English,Romana").
/// </summary>
public static class Localization
{
    private static string[] mLanguages;
    private static string mLanguage;

    public static string[] knownLanguages
    {
        get
        {
            if (mLanguages == null)
            {
                TextAsset file = Resources.Load("Localization") as TextAsset;
                if (file != null)
                {
                    mLanguages = file.text.Split('\n')[0].Trim().Split(',')[1..];
                }
            }
            return mLanguages;
        }
    }

    /// <summary>Defaults to the first known language.</summary>
    public static string language
    {
        get
        {
            if (mLanguage == null && knownLanguages != null)
            {
                mLanguage = knownLanguages[0];
            }
            return mLanguage;
        }
        set { mLanguage = value; }
    }
}
