/*
 * Reads comma-separated names from the "forest" text resource and loads each from Resources under
 * "Vegetation/" into prefabs. It then replaces children whose names match with instances at the
 * same pose, parent and scale, destroying the placeholders. All of this starts in Awake, with no
 * wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ForestLoader : MonoBehaviour {

    public bool done = false;

    public List<GameObject> prefabs;

    void Awake () {
        TextAsset list = (TextAsset)Resources.Load("forest");
        string[] vegList = list.text.Split(',');
        // The last split item is skipped, which suits a trailing comma: "Oak,Pine," splits into 3
        // items and loads 2.
        for (int i = 0; i < vegList.Length - 1; i++)
        {
            prefabs.Add((GameObject)Resources.Load("Vegetation/" + vegList[i]));
        }
        // done is set before the swap coroutine runs.
        done = true;
        StartCoroutine(Load());
    }

    IEnumerator Load() {
        GameObject tempObj;
        // Captured before destruction, so entries for destroyed descendants read as null and are
        // skipped.
        Transform[] allChildren = this.gameObject.GetComponentsInChildren<Transform>();
        foreach (Transform child in allChildren) {
            if (child != null) {
                if (IsAPrefab(child.gameObject.name))
                {
                    // Instances are placed beside the placeholder, so they survive its
                    // DestroyImmediate.
                    tempObj = (GameObject)Instantiate(prefabs[GetIndexByName(child.gameObject.name)], child.position, child.rotation);
                    tempObj.transform.parent = child.parent;
                    tempObj.transform.localScale = child.localScale;
                    tempObj.name = child.gameObject.name;
                    DestroyImmediate(child.gameObject);
                }
            }
        }
        yield return null;
    }

    Transform[] GetAllChildren(Transform t) {
        Transform[] childs = new Transform[t.childCount]; int childN = 0;
        foreach (Transform child in t) {
            childs[childN++] = child;
        }
        return childs;
    }

    bool IsAPrefab(string n) {
        bool exist = false;
        for (int i = 0; i < prefabs.Count && !exist; i++)
        {
            if (prefabs[i].name == n)
            {
                exist = true;
            }
        }
        return exist;
    }

    /// <summary>
    /// Returns the last match, or 0 if there is none.
    /// </summary>
    int GetIndexByName(string n) {
        int index = 0;
        for (int i = 0; i < prefabs.Count; i++)
        {
            if (prefabs[i].name == n)
            {
                index = i;
            }
        }
        return index;
    }
}
