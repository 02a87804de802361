using UnityEngine;

public class Map : MonoBehaviour {

	/// <summary>
	/// Seconds allowed to reach each stop, indexed by station number.
	/// </summary>
	public int[] stations_time;
}
