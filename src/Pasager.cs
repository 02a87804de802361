/*
 * Walks a passenger along a spline path and checks each frame whether it has arrived. A boarding
 * passenger reports to the train and deactivates at point 4; an exiting one returns to the
 * "exitpass" pool at point 3.
 */
using UnityEngine;
using PathologicalGames;

public class Pasager : MonoBehaviour {

	public int tip_pasager;
	public bool exit_bus;
	private TrainController veh;
	public Transform[] path_points;
	public SWS.splineMove path_follow;
	public Animation anim;
	public string anim_name = "Michael";

	public void GoToBus(TrainController v){
		veh = v;
		anim.CrossFade(anim_name);
		path_follow.StartMove ();
	}

	public void ExitBus(){
		anim.CrossFade (anim_name);
		path_follow.StartMove();
	}

	void LateUpdate(){
		if (!exit_bus) {
			// 0.25 units is the arrival tolerance. Station.PassengersGo moves point 4 onto the
			// train's last step.
			if (Vector3.Distance (path_points[4].position, path_follow.transform.position) < 0.25f){
				veh.AddPassengerSitDown(tip_pasager);
				anim.Stop();
				this.gameObject.SetActive(false);
			}
		} else {
			if (Vector3.Distance (path_points[3].position, path_follow.transform.position) < 0.25f){
				anim.Stop();
				PoolManager.Pools["exitpass"].Despawn(transform);
			}
		}
	}


}
