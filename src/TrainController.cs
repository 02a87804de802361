/*
 * Drives the locomotive and runs the stop cycle. Update turns power into wheel torque and drag for
 * the locomotive and every wagon, and LateUpdate measures speed and updates effects. An ordinary
 * stop runs in this order: a Station trigger, a halt below speed 1, Doors to open, three
 * AddPassengerSitDown calls, Doors to close, then LateUpdate waits for the doors to shut.
 */
using UnityEngine;

public class TrainController : MonoBehaviour {

	public MainGameplay main;
	[HideInInspector]
	public float direction = 1;
	public float speed;
	public float Max_Torque = 800f;
	public float Accelerate_Rate = 200f;
	public float Brake_Drag = 5f;
	public float Idle_Drag = 0.1f;
	public float power;
	private float torque;
	private float angular_drag;
	private bool brake_or_idle;
	public GameObject joint_rear;
	public Drive_Wheel[] wheels;
	public Transform spawn_vagoane;
	public GameObject vagon_carbuni;
	public ParticleSystem steam_smoke0;
	public ParticleSystem steam_smoke1;

	public Transform[] fake_wheels;

	public Transform steam_follow_piece0;
	public Transform steam_to_follow_piece0;

	public Transform steam_back_forth_piece0;
	public float bf_add_float;
	public bool z_axis_steam;
	float p = 0.1f;
	[HideInInspector]
	public float speed_limit = 25;

	public AudioSource engineSound;
	public AudioSource sound_horn;
	public AudioSource sound_bell;
	public AudioSource sound_brakes;
	public AudioSource sound_door_open;
	public AudioSource sound_door_close;
	public AudioSource sound_passengers;
	private bool horn_before_railwaycross;
	private bool lightsOn;
	public VehicleLight[] lights;
	public GameObject light_projector;

	[HideInInspector]
	public GameObject station;
	private bool closedoors;
	public Transform stop_cam_pos;
	public bool entered_station;
	public bool doors_opened;
	public Door[] doors;
	private int sec_to_next;
	private bool entered_station_collider;
	public Transform[] passenger_steps;
	[HideInInspector]
	public int passengers_onboard;

	/// <summary>
	/// Pushes the controller's tuning onto every drive wheel, so the values set here override those
	/// set on the wheels.
	/// </summary>
	void Awake(){
		for (int i=0;i<wheels.Length;i++){
			wheels[i].Max_Torque = Max_Torque;
			wheels[i].Accelerate_Rate = Accelerate_Rate;
			wheels[i].Brake_Drag = Brake_Drag;
			wheels[i].Idle_Drag = Idle_Drag;
		}
		if (vagon_carbuni != null) {
			vagon_carbuni.transform.parent = null;
		}
		speed_limit = 25;
		sound_horn.minDistance = 2;
		sound_bell.minDistance = 2;
		sound_brakes.minDistance = 2;
		for (int i=0;i<lights.Length;i++){
			lights[i].TurnLight(false);
		}
		light_projector.SetActive (false);
	}
		
	/// <summary>
	/// Tags in the first chain are exclusive; the two crossing tags are checked separately. A limit
	/// tag sets speed_limit until the next limit tag.
	/// </summary>
	void OnTriggerEnter(Collider col){
		if (col.tag == "Station") {
			entered_station_collider = true;
			station = col.gameObject;
		}else if (col.tag == "tunnel_enter"){
			main.Tunnel(true);
		}else if (col.tag == "tunnel_exit"){
			main.Tunnel(false);
		} else if (col.tag == "tutorial") {
			main.OpenTutorial();
		} else if (col.tag == "limit_15"){
			speed_limit = 15;
		}else if (col.tag == "limit_25"){
			speed_limit = 25;
		}else if (col.tag == "limit_40"){
			speed_limit = 40;
		}else if (col.tag == "limit_50"){
			speed_limit = 50;
		}else if (col.tag == "limit_60"){
			speed_limit = 60;
		}else if (col.tag == "limit_70"){
			speed_limit = 70;
		}else if (col.tag == "limit_80"){
			speed_limit = 80;
		}else if (col.tag == "limit_90"){
			speed_limit = 90;
		}else if (col.tag == "limit_100"){
			speed_limit = 100;
		}else if (col.tag == "limit_110"){
			speed_limit = 110;
		}else if (col.tag == "limit_120"){
			speed_limit = 120;
		}else if (col.tag == "limit_130"){
			speed_limit = 130;
		}
		if (col.tag == "initiate_caleferata"){
			col.transform.parent.gameObject.GetComponent<CaleFerata>().Initiate();
			// Clearing the flag means only a horn sounded after entering the crossing zone earns
			// the 100 XP bonus. Passing without one costs 50.
			horn_before_railwaycross = false;
		}
		if (col.tag == "caleferata_passed"){
			if (horn_before_railwaycross){
				main.PopupXP("USED HORN!",1,100);
			}else{
				main.PopupXP("NO HORN!!",0,-50);
			}
		}
	}
		
	/// <summary>
	/// Rolling out of the stop zone drops all station state, so Doors does nothing until the next
	/// station is entered.
	/// </summary>
	void OnTriggerExit(Collider colider){
		if (colider.tag == "Station") {
			entered_station_collider = false; 
			main.Panel_Doors.SetActive(false);
			station = null;
			entered_station = false;
		}
	}

	void LateUpdate(){
		if (entered_station_collider) {
						// speed still holds the previous frame's value here, because it is
						// recomputed further down. Passenger runs open the door panel; freight
						// runs end the level as a win.
						if (speed < 1) {
								entered_station_collider = false;
								if (Level.freight == 0) {
										main.Panel_Doors.SetActive (true);
								} else {
										main.WinFail (true, string.Empty);
								}
								entered_station = true;
						}
				}

		// Waits until the first door reports closed before ending the stop, so departure follows
		// the closing animation.
		if (closedoors) {
			if (!doors[0].doors_open){
				closedoors = false;
				doors_opened = false;
				entered_station = false;
				main.Station(false);
			}
		}

		// Velocity in m/s times 3.6 gives km/h, and the 0.62 factor turns that into mph. For
		// example, 20 m/s is 72 km/h, or about 44.6 mph.
		speed = this.rigidbody.velocity.magnitude * 3.6f;
		if (Level.GetSpeed() == 1) {
			speed = speed * 0.62f;
		}
		if (fake_wheels.Length > 0){
			for (int i=0;i<fake_wheels.Length;i++){
				fake_wheels[i].eulerAngles = wheels[0].transform.eulerAngles;
			}
		}
		if (steam_back_forth_piece0 != null){
			if (!z_axis_steam){
			// PingPong folds speed*0.3 into the range 0 to 0.5. Speed 1 gives 0.3 and speed 2
			// gives 0.4, so the piece rocks as speed changes.
			steam_back_forth_piece0.localPosition = new Vector3(steam_back_forth_piece0.localPosition.x,Mathf.PingPong(speed*0.3f,0.5f)+bf_add_float,steam_back_forth_piece0.localPosition.z);
			}else{
			steam_back_forth_piece0.localPosition = new Vector3(steam_back_forth_piece0.localPosition.x,steam_back_forth_piece0.localPosition.y,Mathf.PingPong(speed*0.3f,0.5f)+bf_add_float);
			}
		}
		p = Mathf.Lerp(p,main.power_slider.value+0.5f,Time.deltaTime * 0.5f);
		engineSound.pitch = Mathf.Clamp(p,0.9f,2);
		if (steam_smoke0 != null){
			// Particle lifetime steps up with speed. A lifetime of 0 makes the smoke vanish at
			// once.
			if (speed < 5){
				steam_smoke0.startLifetime = 0;
				steam_smoke1.startLifetime = 0;
			}else if (speed > 5 && speed <= 10){
				steam_smoke0.startLifetime = 1;
				steam_smoke1.startLifetime = 1;
			}else if (speed > 10 && speed <= 25){
				steam_smoke0.startLifetime = 2;
				steam_smoke1.startLifetime = 2;
			}else if (speed > 25 && speed <= 40){
				steam_smoke0.startLifetime = 3;
				steam_smoke1.startLifetime = 3;
			}else if (speed > 40){
				steam_smoke0.startLifetime = 4;
				steam_smoke1.startLifetime = 4;
			}
		}
	}

	void Update () {
		// The sign of power picks the mode: positive drives, negative brakes and zero idles.
		if (power > 0) {
			if (sound_brakes.isPlaying){
				sound_brakes.Stop();
			}
			// Torque scales with the power slider. A slider value of 0.5, Max_Torque 800 and
			// direction 1 give 400.
			torque = Mathf.Lerp (0.0f, Max_Torque * direction, main.power_slider.value);
			angular_drag = Idle_Drag;
			brake_or_idle = false;
		}
		if (power < 0) {
			if (!sound_brakes.isPlaying && speed > 3){
				sound_brakes.Play ();
			}else if (speed <= 3){
				sound_brakes.Stop();
			}
			torque = 0;
			// Brake drag grows with brake strength. Power -1 and Brake_Drag 5 give 2.5.
			angular_drag = -(power * 0.5f) * Brake_Drag;
			brake_or_idle = true;
		}
		if (power == 0) {
			if (sound_brakes.isPlaying){
				sound_brakes.Stop();
			}
			torque = 0;
			angular_drag = Idle_Drag;
			brake_or_idle = true;
		}	
		for (int i=0;i<wheels.Length;i++){
			wheels[i].Target_Torque = torque;
			if (brake_or_idle) {
				wheels[i].rigidbody.angularDrag = angular_drag;
				// Below speed 1, while braking or idling, the body is stopped outright so it
				// cannot creep.
				if (speed < 1){
					this.rigidbody.velocity = Vector3.zero;
				}
			} else {
				wheels[i].rigidbody.angularDrag = Idle_Drag;
			}
		}
		// Wagons are never powered. They only share the locomotive's drag, so the whole train
		// brakes together.
		for (int i=0;i<main.vagoane.vagoane.Length;i++){
			for (int j=0;j<main.vagoane.vagoane[i].wheels.Length;j++){
				main.vagoane.vagoane[i].wheels[j].Target_Torque = 0;
				if (brake_or_idle) {
					main.vagoane.vagoane[i].wheels[j].rigidbody.angularDrag = angular_drag;
				} else {
					main.vagoane.vagoane[i].wheels[j].rigidbody.angularDrag = Idle_Drag;
				}
			}
		}
		if (steam_follow_piece0 != null){
			steam_follow_piece0.position = steam_to_follow_piece0.position;
		}
	}

	/// <summary>
	/// Toggles the stop. The first call after a halt opens the doors, advances the station counter
	/// and sends passengers; the next call closes the doors and hands the next leg's time to main.
	/// </summary>
	public void Doors() {
		if (entered_station) {
			if (!doors_opened){
				doors_opened = true;
				Station sta = station.GetComponent<Station>();
				stop_cam_pos = sta.cam_pos;
				// Incrementing first makes the lookup fetch the time for the leg after this
				// station. The bounds check leaves sec_to_next unchanged past the end of the
				// table.
				main.current_station++;
				main.Station(true);
				if (Level.freight == 0 && main.current_station < main.map.stations_time.Length){
					sec_to_next = main.map.stations_time[main.current_station];
				}
				for (int i=0;i<doors.Length;i++){
				doors[i].Open();
				}
				sound_door_open.Play();
				if (!sta.final_stop){
					sta.PassengersGo(this);
				}
				if (sta.final_stop){
					station.SetActive(false);
					main.WinFail(true,"ROUTE COMPLETE!");
				}
				sound_passengers.Play();
				main.panel_cinematic_down.SetActive(true);
				main.panel_cinematic_up.SetActive(true);
			}else{
				for (int i=0;i<doors.Length;i++){
					doors[i].Close();
				}
				main.sec_to_next_stop = sec_to_next;
				main.Panel_Doors.SetActive(false);
				sound_door_close.Play();
				closedoors = true;
			}
		}
	}

	/// <summary>
	/// The third seated passenger matches the three that Station.Start keeps. It resets the count
	/// and shows the closed-door panel so the player can leave.
	/// </summary>
	public void AddPassengerSitDown(int tip){
		passengers_onboard++;
		if (passengers_onboard == 3) {
			passengers_onboard = 0;
			main.sprite_doors_open.SetActive(false);
			main.sprite_doors_close.SetActive(true);
			main.Panel_Doors.SetActive(true);
			sound_passengers.Stop();
		}
	}

	public void SwitchLights(){
		// State, sprite color and projector are set inside the loop, so they change only when
		// lights has at least one entry.
		bool turn_on = !lightsOn;
		for (int i=0;i<lights.Length;i++){
			if (!turn_on){
				lights[i].TurnLight(false);
				lightsOn = false;
				main.lights_sprite.color = Color.white;
				light_projector.SetActive(false);
			}else{
				lights[i].TurnLight(true);
				lightsOn = true;
				main.lights_sprite.color = Color.yellow;
				light_projector.SetActive(true);
			}
		}
	}

	public void Horn(bool on){
		if (on) {
			sound_horn.Play();
			// Sounding the horn marks it for the next level crossing check.
			horn_before_railwaycross = true;
		} else {
			sound_horn.Stop();
		}
	}

	public void Bell(bool on){
		if (on) {
			sound_bell.Play();
		} else {
			sound_bell.Stop();
		}
	}

}
