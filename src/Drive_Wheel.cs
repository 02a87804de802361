using UnityEngine;

/// <summary>
/// Powered wheel; TrainController sets Target_Torque and the rigidbody's drag.
/// </summary>
public class Drive_Wheel : MonoBehaviour {

	public float Max_Torque;
	public float Accelerate_Rate;
	public float Brake_Drag;
	public float Idle_Drag;
	public float Target_Torque;
	private float torque;

	void Update(){
		// Eases toward the target at Accelerate_Rate per second, then turns the wheel about its axle.
		torque = Mathf.Clamp(Mathf.MoveTowards(torque, Target_Torque, Accelerate_Rate * Time.deltaTime), -Max_Torque, Max_Torque);
		rigidbody.AddRelativeTorque(torque, 0, 0);
	}
}
