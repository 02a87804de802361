// The engine's part: builds each scene's objects and inspector wiring as the editor saved them.
// Art is a blank object. No game logic lives here.
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Each builder creates a scene's objects and fills the fields its components read; Register passes
/// them to the engine as MainMenu, LoadGameplay and Map0 to Map4.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.Register("MainMenu", MainMenuScene);
		Engine.Register("LoadGameplay", () => New("LoadGameplay").AddComponent<LoadGameplay>());
		// Seconds allowed per stop, one pair per map, indexed by station number: Map2 gets 90 to
		// stop 0 and 120 to stop 1.
		int[][] times = { new[] { 60, 90 }, new[] { 45, 60 }, new[] { 90, 120 }, new[] { 30, 45 }, new[] { 75, 100 } };
		for (int i = 0; i < times.Length; i++)
		{
			// Copied into a loop-local so each lambda keeps its own pair; a lambda capturing i
			// would see 5 after the loop and index past the end.
			int[] t = times[i];
			Engine.Register("Map" + i, () => MapScene(t));
		}
	}

	/// <summary>
	/// Parent is set first and position is in world space, so a child's x and z are absolute;
	/// active false hides it from creation.
	/// </summary>
	static GameObject New(string name, GameObject parent = null, float x = 0, float z = 0, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, 0, z);
		go.SetActive(active);
		return go;
	}

	static T With<T>(string name, GameObject parent = null, float x = 0, float z = 0) where T : Component, new()
	{
		return New(name, parent, x, z).AddComponent<T>();
	}

	static UILabel Label(string name, string text, GameObject parent = null, bool active = true)
	{
		UILabel l = With<UILabel>(name, parent);
		l.text = text;
		l.color = Color.white;
		l.gameObject.SetActive(active);
		return l;
	}

	/// <summary>
	/// A zone with a Collider, tagged with its own name, e.g. 'limit_40'; the stations overwrite
	/// the tag with 'Station'.
	/// </summary>
	static GameObject Trigger(string name, GameObject parent = null, float z = 0)
	{
		GameObject go = New(name, parent, 0, z);
		go.tag = name;
		go.AddComponent<Collider>();
		return go;
	}

	static void MainMenuScene()
	{
		MainMenu menu = With<MainMenu>("MainMenu");
		// Order must follow MainMenu's panel numbers, 0 main to 5 map, since SetPanel activates
		// only the index it is given.
		string[] names = { "panel_main", "panel_stats", "panel_about", "panel_settings", "panel_garage", "panel_map" };
		menu.panels = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++) menu.panels[i] = New(names[i]);
		menu.menu_camera = New("menu_camera");
		// Only one camera starts active; SwitchCamera swaps them by reading menu_camera's own
		// flag.
		menu.garage_camera = New("garage_camera", active: false);

		VehicleChooser garage = With<VehicleChooser>("garage");
		menu.vehChooser = garage;
		// Garage and menu hold each other, and the spawn point is at z 5.
		garage.mainMenu = menu;
		garage.vehicle_price = Label("label_vehicle_price", "", garage.gameObject);
		garage.vehicle_spawn_pos = New("vehicle_spawn_pos", garage.gameObject, 0, 5).transform;

		MapChooser maps = With<MapChooser>("map_chooser");
		maps.maps = new GameObject[5];
		for (int i = 0; i < 5; i++) maps.maps[i] = New("map_" + i, maps.gameObject, active: i == 0);

		Options options = With<Options>("options");
		// Starts at 'KMH', matching the 0 that Level.GetSpeed() reads when unset.
		options.metrics = Label("label_metrics", "KMH", options.gameObject);

		// One button for each flag whose branch calls something.
		foreach (string flag in ("back rate personal marfar quit share_fb share_google login_fb like_fb multiplayer start settings about stats " +
			"tweet achievements leaderboards remove_ads settings_metrics_left settings_metrics_right login_google next_map prev_map next_bus prev_bus " +
			"select_bus purchase_bus purchase_all_busses share_unlock_bus weather_day weather_night weather_clear weather_rain weather_snow weather_fog " +
			"freeride_map0 freeride_map1 freeride_map2 freeride_map3 about_site about_forum about_fb about_google about_twitter view_scores submit_scores").Split(' '))
		{
			// Each flag names a public bool field of MainMenu_Buttons, set by reflection on object
			// 'btn_' plus flag; a name with no such field makes GetField return null and SetValue
			// throw.
			MainMenu_Buttons b = With<MainMenu_Buttons>("btn_" + flag);
			typeof(MainMenu_Buttons).GetField(flag).SetValue(b, true);
			b.mainMenu = menu;
			b.options = options;
			b.mapChooser = maps;
		}
		// These lookups need the buttons the loop above created; btn_purchase_bus then starts
		// hidden.
		garage.btn_select = GameObject.Find("btn_select_bus");
		garage.btn_purchase = GameObject.Find("btn_purchase_bus");
		garage.btn_purchase.SetActive(false);
		garage.btn_share_unlock = GameObject.Find("btn_share_unlock_bus");

		UIPopupList popup = With<UIPopupList>("language");
		popup.items.Add("English");
		popup.gameObject.AddComponent<LanguageSelection>();

		GameObject info = New("panel_bus_info", active: false);
		With<UIButtonActivate>("btn_bus_info").target = info;
		UIButtonActivate close = With<UIButtonActivate>("btn_bus_info_close");
		close.target = info;
		// The info panel starts hidden; both buttons target it, and only the close button has
		// state set to false.
		close.state = false;
	}

	static void MapScene(int[] stations_time)
	{
		// Fills everything MainGameplay reads in Start and Update; the three labels and train are
		// read every frame.
		MainGameplay main = With<MainGameplay>("MainGameplay");
		main.map = With<Map>("Map");
		main.map.stations_time = stations_time;
		main.label_speed = Label("label_speed", "0");
		main.label_speed_limit = Label("label_speed_limit", "25");
		main.label_next_stop = Label("label_next_stop", "0");
		main.cam_slider = With<UISlider>("slider_camera");
		// MobileOrbitCam below maps this to Lerp(5, 25, 0.25) = 10 units from the train.
		main.cam_slider.value = 0.25f;
		main.Panel_Doors = New("panel_doors", active: false);
		main.sprite_doors_open = New("sprite_doors_open", main.Panel_Doors);
		// Doors panel hidden, with the open sprite shown and the close sprite hidden inside it:
		// the same sprite state Station(false) restores.
		main.sprite_doors_close = New("sprite_doors_close", main.Panel_Doors, active: false);
		main.panel_cinematic_up = New("panel_cinematic_up", active: false);
		main.panel_cinematic_down = New("panel_cinematic_down", active: false);
		main.panel_pause = New("panel_pause", active: false);
		main.panel_tutorial = New("panel_tutorial", active: false);
		main.panel_end = New("panel_end", active: false);
		main.label_end = Label("label_end", "", main.panel_end);
		main.popup = With<Popup>("popup");
		main.popup.main = main;
		main.popup.popup = Label("label_popup", "", main.popup.gameObject, false);
		main.popup.popup.transform.localScale = new Vector3(1.2f, 1.2f, 0);
		main.popup.green = Color.green;
		main.popup.red = Color.red;
		main.popup.blue = new Color(0, 0, 1);
		main.sun = New("sun");
		// Order must match Level.weather, 0 clear to 3 fog, since MainGameplay.Start activates
		// only that index.
		main.weathers = new[] { New("weather_clear"), New("weather_rain"), New("weather_snow"), New("weather_fog") };

		foreach (string flag in "slider pause camera lightsSwitch dirchanger horn doors bell pause_btn_resume pause_btn_restart pause_btn_mainmenu share_fb tutorial_continue".Split(' '))
		{
			// Same reflection pattern on InputController's bool fields; btn_doors goes under
			// panel_doors, so it is hidden with that panel.
			InputController b = With<InputController>("btn_" + flag, flag == "doors" ? main.Panel_Doors : null);
			typeof(InputController).GetField(flag).SetValue(b, true);
			b.main = main;
		}
		// These attach to buttons the loop made, so they must follow it.
		main.power_slider = GameObject.Find("btn_slider").AddComponent<UISlider>();
		main.lights_sprite = GameObject.Find("btn_lightsSwitch").AddComponent<UISprite>();
		main.lights_sprite.color = Color.white;

		// The locomotive.
		GameObject loco = New("train");
		// Tag 'Train'; the object name 'train' is what Player's speed, enter and leave commands
		// look up.
		loco.tag = "Train";
		loco.AddComponent<Collider>();
		loco.AddComponent<Rigidbody>();
		TrainController train = loco.AddComponent<TrainController>();
		main.train = train;
		train.main = main;
		train.wheels = new Drive_Wheel[4];
		for (int i = 0; i < 4; i++)
		{
			// x is -1 for even i and 1 for odd; z is 3 for i under 2, else -3: wheel_0 at (-1, 0,
			// 3), wheel_3 at (1, 0, -3); each gets a Rigidbody for Drive_Wheel to turn.
			train.wheels[i] = With<Drive_Wheel>("wheel_" + i, loco, i % 2 == 0 ? -1 : 1, i < 2 ? 3 : -3);
			train.wheels[i].gameObject.AddComponent<Rigidbody>();
		}
		train.fake_wheels = new Transform[0];
		train.steam_smoke0 = With<ParticleSystem>("steam_smoke0", loco);
		train.steam_smoke1 = With<ParticleSystem>("steam_smoke1", loco);
		// Each name is an AudioSource field of TrainController, filled by reflection with one
		// child object per sound.
		foreach (string s in "engineSound sound_horn sound_bell sound_brakes sound_door_open sound_door_close sound_passengers".Split(' '))
			typeof(TrainController).GetField(s).SetValue(train, With<AudioSource>(s, loco));
		train.doors = new[] { With<Door>("door_left", loco, -1.5f), With<Door>("door_right", loco, 1.5f) };
		// Doors at x -1.5 and 1.5; only the right one gets open_degrees 90.
		train.doors[1].open_degrees = 90;
		train.passenger_steps = new Transform[4];
		// Four steps at x 1.6 and z 1.5, 0.5, -0.5 and -1.5; Station(true) spawns one leaving
		// passenger at each.
		for (int i = 0; i < 4; i++) train.passenger_steps[i] = New("passenger_step_" + i, loco, 1.6f, 1.5f - i).transform;
		train.stop_cam_pos = New("stop_cam_pos", loco, 8, 0).transform;
		train.light_projector = New("projector", loco);
		Material on = new Material { name = "lamp_on" }, off = new Material { name = "lamp_off" };
		VehicleLight front = With<VehicleLight>("light_front", loco, 0, 4);
		front.doubleMat = true;
		front.gameObject.AddComponent<MeshRenderer>();
		VehicleLight head = With<VehicleLight>("light_head", loco, 0, 4);
		head.gameObject.AddComponent<MeshRenderer>();
		head.has_flares = true;
		head.flares = new[] { New("flare_head", head.gameObject, active: false) };
		VehicleLight halo = With<VehicleLight>("light_halo", loco, 0, 4);
		halo.halo = halo.has_flares = true;
		halo.flares = new[] { New("flare_halo", halo.gameObject, active: false) };
		VehicleLight cab = With<VehicleLight>("light_cab", loco);
		cab.interior_light = true;
		cab.interior_color_on = new Color(1, 0.9f, 0.6f);
		cab.gameObject.AddComponent<MeshRenderer>();
		train.lights = new[] { front, head, halo, cab };
		foreach (VehicleLight l in train.lights) { l.matOn = on; l.matOff = off; }
		CarCameras cams = loco.AddComponent<CarCameras>();
		cams.needs_interior_change = cams.needs_human_hide = true;
		cams.interiorMesh = New("interior_mesh", loco, active: false);
		cams.exteriorMesh = New("exterior_mesh", loco);
		cams.human_mesh = New("driver_mesh", loco);
		cams.interiorCamera = New("interior_camera_point", loco, 0, 3).transform;

		// One carriage behind it.
		main.vagoane = With<Vagoane>("carriages");
		// The carriage sits 15 units behind the locomotive's origin.
		Vagon carriage = With<Vagon>("carriage_0", main.vagoane.gameObject, 0, -15);
		carriage.wheels = new[] { With<Drive_Wheel>("carriage_wheel_0", carriage.gameObject), With<Drive_Wheel>("carriage_wheel_1", carriage.gameObject) };
		foreach (Drive_Wheel w in carriage.wheels) w.gameObject.AddComponent<Rigidbody>();
		main.vagoane.vagoane = new[] { carriage };

		GameObject cam = New("camera", null, 0, -10);
		CameraControl control = cam.AddComponent<CameraControl>();
		cam.AddComponent<CamInterior>();
		// Three camera components share one object placed 10 units behind; the orbit distance
		// comes from the map's camera slider.
		cam.AddComponent<MobileOrbitCam>().distance_slider = main.cam_slider;
		control.main = main;
		control.Target = loco.transform;
		control.m_targetCams = cams;
		main.main_camera = control;

		// A station with seven waiting passengers, and the final one.
		GameObject station = Trigger("station");
		station.tag = "Station";
		Station sta = station.AddComponent<Station>();
		sta.cam_pos = New("station_cam_pos", station, 10, 5).transform;
		sta.glow = New("glow", station);
		sta.pasageri = new Pasager[7];
		for (int i = 0; i < 7; i++)
		{
			// Passengers stand at x 6, z from -3 to 3; each one's five path points all sit at x 4
			// on the same z, so once moving it goes 2 units and stops.
			Pasager p = With<Pasager>("passenger_" + i, station, 6, i - 3);
			p.path_points = new Transform[5];
			for (int j = 0; j < 5; j++) p.path_points[j] = New("passenger_" + i + "_point_" + j, station, 4, i - 3).transform;
			// tip_pasager runs 0, 1, 2, 0, 1, 2, 0 over the seven.
			p.tip_pasager = i % 3;
			Walker(p);
			sta.pasageri[i] = p;
		}
		// The last stop is 2000 units along z, and its camera point is placed at that z in world
		// space.
		GameObject final = Trigger("station_final", null, 2000);
		final.tag = "Station";
		Station fin = final.AddComponent<Station>();
		fin.final_stop = true;
		fin.cam_pos = New("final_cam_pos", final, 10, 2000).transform;
		fin.glow = New("final_glow", final);
		fin.pasageri = new Pasager[0];

		// The passengers who leave the train at a stop.
		SpawnPool pool = With<SpawnPool>("exitpass");
		// Must equal MainGameplay.exit_pool, the key Station(true) looks up in PoolManager.Pools.
		pool.poolName = "exitpass";
		Transform[] exit_path = new Transform[4];
		// Exit points at x 3, 5, 7 and 9, shared by every leaving passenger.
		for (int j = 0; j < 4; j++) exit_path[j] = New("exit_point_" + j, pool.gameObject, 3 + j * 2, 0).transform;
		for (int i = 0; i < 4; i++)
		{
			Pasager p = With<Pasager>("leaving_passenger_" + i, pool.gameObject);
			p.exit_bus = true;
			p.path_points = exit_path;
			Walker(p);
			// Hidden, so Spawn treats each as free; four match the four passenger steps, and any
			// further Spawn returns null until one is despawned.
			p.gameObject.SetActive(false);
			pool.items.Add(p.transform);
		}

		foreach (string tag in "limit_15 limit_25 limit_40 limit_50 limit_60 limit_70 limit_80 limit_90 limit_100 limit_110 limit_120 limit_130 tunnel_enter tunnel_exit tutorial".Split(' '))
			Trigger(tag);
		CaleFerata crossing = With<CaleFerata>("crossing", null, 0, 500);
		crossing.lights = new[] { New("crossing_light_0", crossing.gameObject, active: false), New("crossing_light_1", crossing.gameObject, active: false) };
		crossing.bell = crossing.gameObject.AddComponent<AudioSource>();
		crossing.barriers = crossing.gameObject.AddComponent<Animation>();
		// The start trigger is 50 units before the crossing at z 450, and the passed trigger is at
		// 510.
		Trigger("initiate_caleferata", crossing.gameObject, 450);
		Trigger("caleferata_passed", crossing.gameObject, 510);

		Deer deer = With<Deer>("deer", null, 20, 300);
		deer.gameObject.AddComponent<Collider>();
		deer.anim = deer.gameObject.AddComponent<Animation>();
		deer.path_follow = deer.gameObject.AddComponent<SWS.splineMove>();
		deer.path_follow.waypoints = new[] { New("deer_point_0", null, 30, 300).transform, New("deer_point_1", null, 60, 320).transform };

		// Scenery loaders with their named placeholders.
		MainLoader loader = With<MainLoader>("MainLoader");
		loader.prefabs = new List<GameObject>();
		loader.station = (GameObject)Resources.Load("Stations/station");
		loader.station_finish = (GameObject)Resources.Load("Stations/station_finish");
		ForestLoader forest = With<ForestLoader>("forest");
		forest.prefabs = new List<GameObject>();
		foreach (string n in new[] { "Pine", "Oak", "Birch" }) New(n, forest.gameObject, -20, 100);
		FastLoader fast = With<FastLoader>("scenery");
		foreach (string n in new[] { "Pine", "Oak", "Station", "Station_Finish" }) New(n, fast.gameObject, 20, 200);
	}

	static void Walker(Pasager p)
	{
		p.anim = p.gameObject.AddComponent<Animation>();
		p.path_follow = p.gameObject.AddComponent<SWS.splineMove>();
		// Shares the array rather than copying it, so path_points must be set before the call; the
		// leaving passengers all follow one exit_path.
		p.path_follow.waypoints = p.path_points;
	}
}
