// The gameplay's jobs and the rules behind them, played on the example's map scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameplayTests : Play
{
	float Yaw(string name) { return Player.Find(name).transform.localEulerAngles.y; }
	float Drag(string name) { return Get<Rigidbody>(name).angularDrag; }
	bool Sounds(string name) { return Get<AudioSource>(name).isPlaying; }
	static readonly string[] AllWheels = { "wheel_0", "wheel_1", "wheel_2", "wheel_3", "carriage_wheel_0", "carriage_wheel_1" };
	/// <summary>
	/// The first four are the locomotive's driven wheels; torque under power is checked only on
	/// these, while drag and braking are checked on all six.
	/// </summary>
	static readonly string[] LocoWheels = AllWheels.Take(4).ToArray();

	// Loads a map as Start does, keeping the placeholders ("forest/Pine") its builder made before any loader ran.
	Dictionary<string, GameObject> StartKeeping(string map)
	{
		// Reads Engine's private static scene table so the map's builder can be wrapped and its
		// result snapshotted before any loader runs.
		var scenes = (Dictionary<string, Action>)typeof(Engine).GetField("scenes", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		Action build = scenes[map];
		var built = new Dictionary<string, GameObject>();
		Engine.Register(map, () =>
		{
			build();
			// Only children present right after the build are recorded, so anything a loader adds
			// later shows up as a different object.
			foreach (string p in new[] { "forest", "scenery" })
				foreach (Transform t in Player.Find(p).transform) built[p + "/" + t.name] = t.gameObject;
		});
		Start(map);
		return built;
	}

	GameObject Child(string parent, string name)
	{
		// Single also asserts that exactly one child carries the name; none or several throws.
		return Player.Find(parent).transform.Cast<Transform>().Single(t => t.name == name).gameObject;
	}

	[Fact]
	public void PowerSliderPullsBrakesAndIdlesWithEnginePitch()
	{
		Start("Map0");
		Do("wait 2");
		// With the slider at rest the wheels stay still, and the engine idles at pitch 0.9.
		Assert.Equal(0f, Get<Rigidbody>("wheel_0").angularVelocity.x);
		Assert.Equal(0.9f, Get<AudioSource>("engineSound").pitch);
		Do("slide btn_slider 1", "wait 3");
		float pulled = Get<AudioSource>("engineSound").pitch;
		Assert.True(Get<Rigidbody>("wheel_0").angularVelocity.x > 100 && pulled > 1.1f);
		Do("slide btn_slider 0", "wait 3");
		Assert.True(Get<AudioSource>("engineSound").pitch < pulled);
		// Pulling the slider back to 0 brakes, which raises drag from 0.1 to 2.5.
		Assert.Equal(2.5f, Drag("wheel_0"));
	}

	[Fact]
	public void SpeedLimitAndSteamFollowTheTrain()
	{
		Start("Map0");
		Do("slide btn_slider 1", "speed 36", "enter limit_60");
		Assert.Equal(new[] { "36 KMH", "60" }, new[] { Text("label_speed"), Text("label_speed_limit") });
		// Steam lifetime follows speed: 3 at 36 km/h on the first emitter, 1 at 8 km/h on the
		// second.
		Assert.Equal(3f, Get<ParticleSystem>("steam_smoke0").startLifetime);
		Do("speed 8", "enter limit_130");
		Assert.Equal(new[] { "8 KMH", "130" }, new[] { Text("label_speed"), Text("label_speed_limit") });
		Assert.Equal(1f, Get<ParticleSystem>("steam_smoke1").startLifetime);
	}

	[Fact]
	public void DirectionChangerReversesThePull()
	{
		Start("Map0");
		Do("slide btn_slider 1", "click btn_dirchanger", "wait 1");
		// Torque is 800 times the slider times the direction: full slider reversed gives -800, and
		// half forward gives 400.
		Assert.All(LocoWheels, w => Assert.Equal(-800f, Get<Drive_Wheel>(w).Target_Torque));
		Assert.True(Get<Rigidbody>("wheel_0").angularVelocity.x < 0);
		Do("click btn_dirchanger");
		Assert.Equal(800f, Get<Drive_Wheel>("wheel_3").Target_Torque);
	}

	[Fact]
	public void CameraButtonSwapsViewsTouchLooksInsideAndOrbitsOutside()
	{
		Start("Map0");
		Do("click btn_camera");
		Assert.True(Shown("interior_mesh") && Get<CamInterior>("camera").enabled && !Get<MobileOrbitCam>("camera").enabled);
		Assert.False(Shown("exterior_mesh") || Shown("driver_mesh") || Shown("slider_camera"));
		Do("touch 40 0");
		// Looking turns 4 pixels into one degree, so 40 px gives 10°.
		Assert.Equal(10f, Yaw("camera"), 3);
		Do("lift", "click btn_camera", "slide slider_camera 1", "wait 3");
		Assert.True(Shown("exterior_mesh") && Shown("driver_mesh") && Shown("slider_camera") && !Shown("interior_mesh"));
		Assert.True(Get<MobileOrbitCam>("camera").enabled && !Get<CamInterior>("camera").enabled);
		// The orbit camera sits 25 back and 3 up, which is sqrt(25² + 3²) ≈ 25.18 from the origin.
		Assert.Equal(Math.Sqrt(25 * 25 + 3 * 3), Vector3.Distance(Player.Find("camera").transform.position, Vector3.zero), 2);
		Do("touch 80 0");
		// 80 px orbits 20°, so x = -25·sin 20° ≈ -8.55.
		Assert.Equal(-25 * Math.Sin(20 * Math.PI / 180), Player.Find("camera").transform.position.x, 2);
	}

	[Fact]
	public void LightsSwitchTurnsEveryLightTheProjectorAndTheButtonColour()
	{
		Start("Map0");
		foreach (bool on in new[] { true, false })
		{
			Do("click btn_lightsSwitch");
			string mat = on ? "lamp_on" : "lamp_off";
			// The front light has two material slots, and both are swapped.
			Assert.Equal(new[] { mat, mat }, Get<MeshRenderer>("light_front").materials.Select(m => m.name));
			Assert.Equal(mat, Get<MeshRenderer>("light_head").material.name);
			Assert.Equal(on ? new Color(1, 0.9f, 0.6f) : new Color(0.1f, 0.1f, 0.1f), Get<MeshRenderer>("light_cab").material.color);
			Assert.Equal(new[] { on, on, on }, new[] { Shown("flare_head"), Shown("flare_halo"), Shown("projector") });
			Assert.Equal(on ? Color.yellow : Color.white, Get<UISprite>("btn_lightsSwitch").color);
		}
	}

	[Fact]
	public void HornAndBellSoundWhileHeld()
	{
		Start("Map0");
		Do("press btn_horn", "press btn_bell");
		Assert.True(Sounds("sound_horn") && Sounds("sound_bell"));
		Do("release btn_horn");
		Assert.True(!Sounds("sound_horn") && Sounds("sound_bell"));
		Do("release btn_bell");
		Assert.False(Sounds("sound_bell"));
	}

	[Fact]
	public void StationStopBoardsThreeThenFinalStopAndFreightEnd()
	{
		Start("Map0");
		// The doors panel appears only once the train stands still inside the station.
		Do("enter station", "speed 0");
		Assert.True(Shown("panel_doors") && Shown("sprite_doors_open") && !Shown("sprite_doors_close"));
		Do("click btn_doors");
		Assert.Equal(0f, Vector3.Distance(Player.Find("camera").transform.position, Player.Find("station_cam_pos").transform.position));
		Assert.True(Shown("panel_cinematic_up") && Shown("panel_cinematic_down") && !Shown("panel_doors"));
		for (int i = 0; i < 4; i++)
		{
			Assert.True(Shown("leaving_passenger_" + i) && Get<Animation>("leaving_passenger_" + i).isPlaying);
			Assert.Equal(0f, Vector3.Distance(Player.Find("leaving_passenger_" + i).transform.position, Player.Find("passenger_step_" + i).transform.position), 1);
		}
		Do("wait 10");
		// After 10 s every boarding passenger has been hidden, while the doors stay open until the
		// player closes them.
		Assert.All(Get<Station>("station").pasageri, p => Assert.False(p.gameObject.activeSelf));
		Assert.True(Shown("sprite_doors_close") && !Shown("sprite_doors_open") && Get<Door>("door_left").doors_open);
		Do("click btn_doors");
		Assert.True(Shown("panel_cinematic_up") && Get<Door>("door_left").doors_open);
		Assert.Equal("90", Text("label_next_stop"));
		Do("wait 5");
		Assert.False(Get<Door>("door_left").doors_open || Get<Door>("door_right").doors_open || Shown("panel_cinematic_up"));
		Assert.True(Get<MobileOrbitCam>("camera").enabled && Player.Find("sprite_doors_open").activeSelf);
		// Closing returns the orbit camera to (0, 3, -10).
		Assert.Equal(0f, Vector3.Distance(Player.Find("camera").transform.position, new Vector3(0, 3, -10)), 1);
		Assert.Equal("85", Text("label_next_stop"));

		Do("leave station", "enter station_final", "speed 0", "click btn_doors");
		Assert.True(Shown("panel_end") && !Shown("station_final"));
		Assert.Equal("ROUTE COMPLETE!", Text("label_end"));
		Assert.Equal(Color.green, Get<UILabel>("label_end").color);

		// In a freight ride the first station ends the route, and no doors panel is shown.
		Level.freight = 1;
		Start("Map0");
		Do("enter station", "speed 0");
		Assert.True(Shown("panel_end") && !Shown("panel_doors"));
	}

	[Fact]
	public void CrossingWarnsAndScoresTheHorn()
	{
		// Starting at 1000 makes the +100 horn bonus read as 1100.
		Level.SetTotalXP(1000);
		Start("Map0");
		Do("enter initiate_caleferata");
		Assert.True(Shown("crossing_light_0") && Shown("crossing_light_1") && Sounds("crossing"));
		Assert.Equal("barrier_close", Get<Animation>("crossing").playing);
		Do("click btn_horn", "enter caleferata_passed");
		Assert.True(Shown("label_popup"));
		Assert.Equal("USED HORN! +100 XP", Text("label_popup"));
		Assert.Equal(Color.green, Get<UILabel>("label_popup").color);
		Assert.Equal(1100, Level.GetTotalXP());
	}

	[Fact]
	public void TunnelsDarkenAndTutorialPausesUntilContinue()
	{
		Start("Map0");
		Do("enter tunnel_enter");
		Assert.False(Shown("sun"));
		Do("enter tunnel_exit", "enter tutorial");
		Assert.True(Shown("sun") && Shown("panel_tutorial"));
		Assert.Equal(0f, Time.timeScale);
		Do("click btn_tutorial_continue");
		Assert.False(Shown("panel_tutorial"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PauseResumeShareRestartAndMainMenu()
	{
		// Level.map must match the scene, or restart would reload a different map.
		Level.map = 3;
		Start("Map3");
		Do("click btn_pause");
		Assert.True(Shown("panel_pause") && Time.timeScale == 0);
		Do("click btn_pause_btn_resume", "click btn_share_fb");
		Assert.True(!Shown("panel_pause") && Time.timeScale == 1);
		Assert.Single(Engine.log, l => l.StartsWith("Facebook: post story \"Train Sim 15\""));
		Engine.log.Clear();
		Do("click btn_pause", "click btn_pause_btn_restart", "wait 0.1");
		Do("click btn_pause", "click btn_pause_btn_mainmenu", "wait 0.1", "click btn_start", "wait 0.1");
		// Every scene change passes through LoadGameplay first; Substring(6) strips the "scene "
		// prefix.
		Assert.Equal(new[] { "LoadGameplay", "Map3", "LoadGameplay", "MainMenu", "LoadGameplay", "Map3" },
			Engine.log.Where(l => l.StartsWith("scene ")).Select(l => l.Substring(6)));
		// Going to the main menu from pause must not leave time frozen in the next game.
		Assert.True(Time.timeScale == 1 && Time.deltaTime > 0 && !Shown("panel_pause"));
	}

	[Fact]
	public void DeerRunsOffWhenTheTrainComes()
	{
		Start("Map0");
		Do("wait 1");
		// The deer stays at x = 20 until the train enters its trigger.
		Assert.Equal(20f, Player.Find("deer").transform.position.x);
		Do("enter deer", "wait 1");
		Assert.Equal("WLObjDeer_Running", Get<Animation>("deer").playing);
		Assert.InRange(Player.Find("deer").transform.position.x, 21f, 23f);
	}

	[Fact]
	public void LoadersReplacePlaceholdersAndThePassengerStation()
	{
		Dictionary<string, GameObject> built = StartKeeping("Map0");
		Assert.Equal(7, built.Count);
		foreach (var p in built)
		{
			GameObject placed = Child(p.Key.Split('/')[0], p.Key.Split('/')[1]);
			Assert.NotSame(p.Value, placed);
			// A destroyed Unity object compares equal to null through Unity's == overload even
			// though the reference is kept, so Assert.Null would not pass here.
			Assert.True(p.Value == null);
			// Positions are compared through Vector3.ToString, which prints one decimal.
			Assert.Equal(p.Key.StartsWith("forest") ? "(-20.0, 0.0, 100.0)" : "(20.0, 0.0, 200.0)", placed.transform.position.ToString());
		}
	}

	[Fact]
	public void FastLoaderWaitsForMainLoader()
	{
		// The map is loaded without Start so that frames can be stepped by hand while MainLoader
		// is held unfinished.
		Engine.Load("Map0");
		Get<MainLoader>("MainLoader").done = false;
		GameObject pine = Child("scenery", "Pine");
		Engine.Frame(0.02f);
		Assert.Same(pine, Child("scenery", "Pine"));
		Get<MainLoader>("MainLoader").done = true;
		Engine.Frame(0.02f);
		Assert.NotSame(pine, Child("scenery", "Pine"));
	}

	[Fact]
	public void Rule_FastLoaderLeavesStationInFreightRide()
	{
		Level.freight = 1;
		Dictionary<string, GameObject> built = StartKeeping("Map0");
		// In freight rides only the passenger Station placeholder is kept; Station_Finish and
		// trees are still replaced.
		Assert.Same(built["scenery/Station"], Child("scenery", "Station"));
		Assert.NotSame(built["scenery/Station_Finish"], Child("scenery", "Station_Finish"));
		Assert.NotSame(built["scenery/Pine"], Child("scenery", "Pine"));
	}

	[Fact]
	public void Rule_StationKeepsExactlyThreePassengers()
	{
		for (int run = 0; run < 40; run++)
		{
			Start("Map0");
			Pasager[] kept = Get<Station>("station").pasageri;
			Assert.Equal(3, kept.Count(p => p != null && p.gameObject.activeInHierarchy));
			// Surplus passengers must be destroyed, not only hidden, because scene objects are
			// counted as well.
			Assert.Equal(3, Engine.objects.Count(g => g.GetComponent<Pasager>() != null && g.transform.parent.name == "station"));
		}
	}

	[Fact]
	public void Rule_DoorsSnapOpenAndShutBothWays()
	{
		Start("Map0");
		Door left = Get<Door>("door_left"), right = Get<Door>("door_right");
		left.Open();
		right.Open();
		Do("wait 6");
		Assert.True(left.doors_open && right.doors_open);
		// A yaw of -90 reads back as 270 in Euler angles.
		Assert.Equal(new[] { 270f, 90f }, new[] { Yaw("door_left"), Yaw("door_right") });
		left.Close();
		right.Close();
		Do("wait 6");
		Assert.False(left.doors_open || right.doors_open);
		Assert.Equal(new[] { 0f, 0f }, new[] { Yaw("door_left"), Yaw("door_right") });
	}

	[Fact]
	public void Rule_PopupHoldsTheSecondMessageUntilTheFirstEnds()
	{
		Start("Map0");
		// Pass without horn (-50), then horn and pass again (+100); the second message waits until
		// the first has ended.
		Do("enter caleferata_passed", "click btn_horn", "enter caleferata_passed", "wait 1");
		Assert.Equal("NO HORN!! -50 XP", Text("label_popup"));
		Assert.Equal(Color.red, Get<UILabel>("label_popup").color);
		Do("wait 1.5");
		Assert.True(Shown("label_popup"));
		Assert.Equal("USED HORN! +100 XP", Text("label_popup"));
		Assert.Equal(Color.green, Get<UILabel>("label_popup").color);
		// -50 + 100 from zero leaves 50.
		Assert.Equal(50, Level.GetTotalXP());
	}

	[Fact]
	public void Rule_PowerBrakeAndIdleSetTorqueAndDrag()
	{
		Start("Map0");
		Assert.All(AllWheels, w => Assert.Equal(0.1f, Drag(w)));
		Do("slide btn_slider 0.5");
		Assert.All(LocoWheels, w => Assert.Equal(400f, Get<Drive_Wheel>(w).Target_Torque));
		Assert.All(AllWheels, w => Assert.Equal(0.1f, Drag(w)));
		Do("speed 50", "slide btn_slider 0");
		Assert.True(Sounds("sound_brakes"));
		Do("wait 0.02");
		Assert.True(Sounds("sound_brakes"));
		// A power of -1 means braking; while it holds, no wheel gets torque.
		Assert.Equal(-1f, Get<TrainController>("train").power);
		Assert.All(AllWheels, w => Assert.Equal(2.5f, Drag(w)));
		Assert.All(AllWheels, w => Assert.Equal(0f, Get<Drive_Wheel>(w).Target_Torque));
	}

	[Fact]
	public void Rule_MphFactor()
	{
		Level.SetSpeed(1);
		Start("Map0");
		Do("slide btn_slider 1", "speed 100", "wait 0.02");
		// 100 km/h is 62.1 mph, and the fraction is dropped (72 km/h reads 44, not 45).
		Assert.Equal("62 MPH", Text("label_speed"));
	}

	[Fact]
	public void Rule_CrossingClearsHornSoundedBeforeIt()
	{
		Start("Map0");
		// Entering the crossing clears a horn sounded before it, so passing still costs 50.
		Do("click btn_horn", "enter initiate_caleferata", "enter caleferata_passed");
		Assert.Equal("NO HORN!! -50 XP", Text("label_popup"));
		Assert.Equal(-50, Level.GetTotalXP());
	}

	[Fact]
	public void Rule_InteriorYawClampsAt40()
	{
		Start("Map0");
		Do("click btn_camera", "touch 400 0");
		Assert.Equal(40f, Yaw("camera"), 3);
	}

	[Fact]
	public void Rule_HeldControlBlocksTouchLook()
	{
		Start("Map0");
		// While a control is held, touches do not turn the view.
		Do("click btn_camera", "press btn_slider", "touch 40 0");
		Assert.Equal(0f, Yaw("camera"), 3);
		Do("lift", "release btn_slider", "touch 40 0");
		Assert.Equal(10f, Yaw("camera"), 3);
	}
}
