/*
 * Lists a wagon's wheels, which TrainController leaves unpowered and drags.
 */
using UnityEngine;

public class Vagon : MonoBehaviour {

	public Drive_Wheel[] wheels;
	public Transform CameraLookAt;
}
