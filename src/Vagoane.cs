/*
 * Holds the wagon list whose wheels TrainController brakes with the locomotive.
 */
using UnityEngine;

public class Vagoane : MonoBehaviour {

	public Vagon[] vagoane;
	public GameObject fist_vagon;
	public Door[] doors;
	public Transform[] passenger_steps;

	void Start () {
	
	}

}
