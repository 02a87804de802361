/*
 * Moves through map preview objects with wraparound: it hides the current one, shows the neighbour
 * and copies its index into Level.map.
 */
using UnityEngine;

public class MapChooser : MonoBehaviour
{
    public GameObject[] maps;
    private int currMap = 0;

    public void NextMap()
    {
        maps[currMap].SetActive(false);
        currMap = (currMap + 1) % maps.Length;
        maps[currMap].SetActive(true);
        Level.map = currMap;
    }

    public void PrevMap()
    {
        maps[currMap].SetActive(false);
        currMap = mod(currMap - 1, maps.Length);
        maps[currMap].SetActive(true);
        Level.map = currMap;
    }

    /// <summary>
    /// Keeps results in 0..m-1 for negative x: mod(-1, 4) is 3, while -1 % 4 alone gives -1.
    /// </summary>
    int mod(int x, int m)
    {
        return (x % m + m) % m;
    }  
}
