/*
 * Replaces placeholder objects under this one with prefab instances once MainLoader reports done.
 * A child is replaced if its name matches a prefab in mainLoader.prefabs, or if it is named
 * "Station" while Level.freight is 0, or "Station_Finish". Each instance takes the placeholder's
 * position, rotation, parent, scale and name, and then the placeholder is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FastLoader : MonoBehaviour {

    public MainLoader mainLoader;
    
    void Awake () {
        // Needs a scene object named "MainLoader" with that component. Otherwise Find returns null
        // and this line throws.
        mainLoader = GameObject.Find("MainLoader").GetComponent<MainLoader>();

    }

    bool doneOnce = false;
    void LateUpdate() {
        // doneOnce keeps the swap from starting more than once.
        if(!doneOnce) {
            if(mainLoader.done) {
                doneOnce = true;
                StartCoroutine(Load());
            }
        }
    }

    IEnumerator Load() {
        GameObject tempObj;
        // The array is captured before any destruction. Descendants of a destroyed placeholder are
        // gone too and compare equal to null, which the check below skips. This object's own
        // transform is included in the array.
        Transform[] allChildren = this.gameObject.GetComponentsInChildren<Transform>();
        foreach (Transform child in allChildren) {
            if (child != null) {
                if (IsAPrefab(child.gameObject.name))
                {
                    // The instance is parented beside the placeholder, not under it, so it
                    // survives DestroyImmediate.
                    tempObj = (GameObject)Instantiate(mainLoader.prefabs[GetIndexByName(child.gameObject.name)], child.position, child.rotation);
                    tempObj.transform.parent = child.parent;
                    tempObj.transform.localScale = child.localScale;
                    tempObj.name = child.gameObject.name;
                    DestroyImmediate(child.gameObject);
                } else if(child.gameObject.name == "Station" && Level.freight == 0) {
                    tempObj = (GameObject)Instantiate(mainLoader.station, child.position, child.rotation);
                    tempObj.transform.parent = child.parent;
                    tempObj.transform.localScale = child.localScale;
                    tempObj.name = child.gameObject.name;
                    DestroyImmediate(child.gameObject);
                } else if(child.gameObject.name == "Station_Finish") {
                    tempObj = (GameObject)Instantiate(mainLoader.station_finish, child.position, child.rotation);
                    tempObj.transform.parent = child.parent;
                    tempObj.transform.localScale = child.localScale;
                    tempObj.name = child.gameObject.name;
                    DestroyImmediate(child.gameObject);
                }
            }
        }
        // The whole swap finishes within one frame, before this yield.
        yield return null;
    }

    Transform[] GetAllChildren(Transform t) {
        // Collects only direct children, in hierarchy order.
        Transform[] childs = new Transform[t.childCount]; int childN = 0;
        foreach (Transform child in t) {
            childs[childN++] = child;
        }
        return childs;
    }

    /// <summary>
    /// Linear search by name that stops at the first match.
    /// </summary>
    bool IsAPrefab(string n) {
        bool exist = false;
        for (int i = 0; i < mainLoader.prefabs.Count && !exist; i++)
        {
            if (mainLoader.prefabs[i].name == n)
            {
                exist = true;
            }
        }
        return exist;
    }

    /// <summary>
    /// Returns the last matching index, or 0 if there is none. Load calls it only after IsAPrefab
    /// succeeds.
    /// </summary>
    int GetIndexByName(string n) {
        int index = 0;
        for (int i = 0; i < mainLoader.prefabs.Count; i++)
        {
            if (mainLoader.prefabs[i].name == n)
            {
                index = i;
            }
        }
        return index;
    }
}
