using UnityEngine;

/// <summary>
/// Vegetation loader that also holds the station prefabs FastLoader places.
/// </summary>
public class MainLoader : ForestLoader {

    public GameObject station;
    public GameObject station_finish;
}
