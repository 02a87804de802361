/*
 * Prepares the waiting passengers of a stop and sends them to the train. At an ordinary stop,
 * Start keeps a random three of the placed passengers; at the final stop it destroys all of them.
 * PassengersGo later routes the survivors onto the train's steps.
 */
using UnityEngine;

public class Station : MonoBehaviour {

	public Transform cam_pos;
	public bool final_stop;
	public Pasager[] pasageri;
	public GameObject glow;
	public int sec_to_next = 60;
	private float last_update_respawn;
	private MainLoader mainLoader;

	void Awake(){
		if (Level.multiplayer == 1) {
			mainLoader = GameObject.Find("MainLoader").GetComponent<MainLoader>();
		}
	}

	void Start(){
		if (!final_stop) {
			// Random.Range with ints excludes the upper bound, so the seed is 0 to 9. Every
			// pattern has seven entries with three ones, which fits the three-slot array and the
			// count of three in TrainController.AddPassengerSitDown. pasageri must have at most
			// seven entries. Seed 2 keeps passengers 0, 2 and 6.
			int seed = Random.Range(0,10);
			Pasager[] p = new Pasager[3];
			int j = 0;
			int[] rand_seq = RandomSequence(seed);
			for (int i=0;i<pasageri.Length;i++){
				if (rand_seq[i] == 0){
					Destroy(pasageri[i].gameObject);
				}else{
					p[j] = pasageri[i];
					j++;
				}
			}
			pasageri = p;
		} else {
			for (int i=0;i<pasageri.Length;i++){
					Destroy(pasageri[i].gameObject);
			}
		}
	}

	int[] RandomSequence(int seed){
		int[] rand = new int[7];

	
		switch(seed){
		case 0:
			rand = new int[]{0,1,1,1,0,0,0};
			break;
		case 1:
			rand = new int[]{0,0,1,0,1,1,0};
			break;
		case 2:
			rand = new int[]{1,0,1,0,0,0,1};
			break;
		case 3:
			rand = new int[]{0,1,0,1,1,0,0};
			break;
		case 4:
			rand = new int[]{1,0,0,0,0,1,1};
			break;
		case 5:
			rand = new int[]{0,0,0,0,1,1,1};
			break;
		case 6:
			rand = new int[]{0,1,0,1,0,0,1};
			break;
		case 7:
			rand = new int[]{0,0,0,1,1,1,0};
			break;
		case 8:
			rand = new int[]{0,1,0,1,0,1,0};
			break;
		case 9:
			rand = new int[]{0,0,0,1,0,1,1};
			break;
		default:
			rand = new int[]{0,1,1,0,0,1,0};
			break;
		}

		return rand;
	}
		

	public void PassengersGo(TrainController veh){
		for (int i=0;i<pasageri.Length;i++){
			// Points 1 to 4 are pulled to the train's steps, so each path ends on board.
			pasageri[i].path_points[1].position = veh.passenger_steps[0].position;
			pasageri[i].path_points[2].position = veh.passenger_steps[1].position;
			pasageri[i].path_points[3].position = veh.passenger_steps[2].position;
			pasageri[i].path_points[4].position = veh.passenger_steps[3].position;
			pasageri[i].GoToBus(veh);
		}
		glow.SetActive(false);
	}

		
}
