using UnityEngine;
using PathologicalGames;

/// <summary>
/// Map scene controller: HUD, pause, tutorial, weather, station stops and end of ride.
/// </summary>
public class MainGameplay : MonoBehaviour {

	public TrainController train;
	public Vagoane vagoane;
	public CameraControl main_camera;
	public Map map;
	public Popup popup;
	public UISlider power_slider;
	public UISlider cam_slider;
	public UISprite lights_sprite;
	public GameObject Panel_Doors;
	public GameObject panel_cinematic_up;
	public GameObject panel_cinematic_down;
	public GameObject sprite_doors_open;
	public GameObject sprite_doors_close;
	public GameObject panel_pause;
	public GameObject panel_tutorial;
	public GameObject panel_end;
	public UILabel label_end;
	public UILabel label_speed;
	public UILabel label_speed_limit;
	public UILabel label_next_stop;
	public GameObject sun;
	public GameObject[] weathers;
	public string exit_pool = "exitpass";
	public int current_station;
	public int sec_to_next_stop;
	private float countdown;

	void Start(){
		// Clears control flags still set from a previous ride.
		InputController.RestartPressed();
		for (int i=0;i<weathers.Length;i++){
			weathers[i].SetActive(i == Level.weather);
		}
		sun.SetActive(Level.night != 1);
	}

	void Update(){
		// Whole seconds only; deltaTime is 0 while paused, so the countdown stops too.
		if (sec_to_next_stop > 0) {
			countdown += Time.deltaTime;
			if (countdown >= 1){
				countdown -= 1;
				sec_to_next_stop--;
			}
		} else {
			countdown = 0;
		}
		label_next_stop.text = sec_to_next_stop.ToString();
		label_speed.text = (int)train.speed + (Level.GetSpeed() == 0 ? " KMH" : " MPH");
		label_speed_limit.text = train.speed_limit.ToString();
	}

	/// <summary>
	/// Slider at 0 brakes (power -1); any other value is the throttle.
	/// </summary>
	public void PowerSlider(){
		train.power = power_slider.value;
		if (power_slider.value == 0) {
			train.power = -1;
		}
	}

	public void Pause(bool on){
		panel_pause.SetActive(on);
		Time.timeScale = on ? 0 : 1;
	}

	public void OpenTutorial(){
		panel_tutorial.SetActive(true);
		Time.timeScale = 0;
	}

	public void ContinueTutorial(){
		panel_tutorial.SetActive(false);
		Time.timeScale = 1;
	}

	public void ChangeDirection(){
		train.direction = -train.direction;
	}

	public void Tunnel(bool on){
		sun.SetActive(!on && Level.night != 1);
	}

	/// <summary>
	/// Shows e.g. "USED HORN! +100 XP" and adds xp to the saved total.
	/// </summary>
	public void PopupXP(string msg, int colour, int xp){
		popup.Go(msg + " " + (xp >= 0 ? "+" : "") + xp + " XP", colour);
		Level.SetTotalXP(Level.GetTotalXP() + xp);
	}

	public void WinFail(bool win, string msg){
		panel_end.SetActive(true);
		label_end.text = msg;
		label_end.color = win ? Color.green : Color.red;
	}

	/// <summary>
	/// On: stop camera, doors button hidden while boarding, one passenger per step leaves the
	/// train. Off: previous camera and the open-doors button again.
	/// </summary>
	public void Station(bool on){
		if (on) {
			main_camera.BusStopCam(true, train.stop_cam_pos);
			Panel_Doors.SetActive(false);
			for (int i=0;i<train.passenger_steps.Length;i++){
				Transform p = PoolManager.Pools[exit_pool].Spawn(train.passenger_steps[i].position, train.passenger_steps[i].rotation);
				if (p != null){
					p.gameObject.GetComponent<Pasager>().ExitBus();
				}
			}
		} else {
			main_camera.BusStopCam(false, null);
			panel_cinematic_up.SetActive(false);
			panel_cinematic_down.SetActive(false);
			sprite_doors_open.SetActive(true);
			sprite_doors_close.SetActive(false);
		}
	}

}
