// Base of the tests: a fresh game for each test, played through the example's scenes.
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
	protected Play()
	{
		PlayerPrefs.DeleteAll();
		Level.freight = Level.loadGame = Level.map = Level.multiplayer = Level.weather = Level.night = 0;
		Time.timeScale = 1;
		Engine.quit = false;
		Engine.log.Clear();
		Input.touches.Clear();
		GoogleIAB.Instance().pays = false;
		typeof(GoogleGPGS).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new GoogleGPGS());
		Scenes.Register();
	}

	// Loads a scene and runs its first frame; "Map" + n with Level.freight as given.
	protected void Start(string scene)
	{
		Engine.Load(scene);
		Engine.Frame(0.02f);
	}

	protected void Do(params string[] commands)
	{
		foreach (string c in commands) Player.Do(c);
	}

	protected T Get<T>(string name) where T : class { return Player.Find(name).GetComponent<T>(); }
	protected bool Shown(string name) { return Player.Find(name).activeInHierarchy; }
	protected string Text(string name) { return Get<UILabel>(name).text; }
	protected bool Logged(string line) { return Engine.log.Contains(line); }
}
