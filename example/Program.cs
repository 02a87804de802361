// The engine's part at play time: starts the menu, runs frames, and turns the player's typed
// commands into the clicks, presses, touches and triggers the engine would deliver.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Player
{
	/// <summary>
	/// Length of the one frame run after most commands; wait instead passes its own seconds to
	/// Engine.Run.
	/// </summary>
	const float Step = 0.02f;

	public static void Main()
	{
		Scenes.Register();
		Engine.Load("MainMenu");
		Engine.Frame(Step);
		string line;
		// Blank lines and lines starting with '#' are skipped: no echo, no frame.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			Do(line);
		}
	}

	// Any object of the scene by name, hidden ones included.
	public static GameObject Find(string name)
	{
		// Prefers an active match, else the first hidden one, else null.
		return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy) ?? Engine.objects.FirstOrDefault(g => g.name == name);
	}

	/// <summary>
	/// Invariant culture, so the decimal point is always '.'; non-numeric text, such as an empty
	/// arg, throws.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static void Do(string line)
	{
		// Only touch, slide and choose read a third word.
		string[] w = line.Trim().Split(' ');
		string arg = w.Length > 1 ? w[1] : "";
		GameObject go = GameObject.Find(arg);
		switch (w[0])
		{
			case "wait": Engine.Run(Number(arg)); return;
			case "show": Show(Find(arg), arg); return;
			case "touch":
				// One frame sees a Moved touch with the given delta; afterwards the first touch is
				// left Stationary, held but not moving.
				Input.touches.Add(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(Number(w[1]), Number(w[2])) });
				Engine.Frame(Step);
				Input.touches[0] = new Touch { phase = TouchPhase.Stationary };
				return;
			case "lift":
				Input.touches.Clear();
				Input.touches.Add(new Touch { phase = TouchPhase.Ended });
				Engine.Frame(Step);
				Input.touches.Clear();
				return;
			case "speed":
				Rigidbody body = GameObject.Find("train").GetComponent<Rigidbody>();
				// The argument is km/h, divided by 3.6 along the train's forward axis: 'speed 36'
				// gives 10 on local z.
				body.velocity = body.transform.rotation * new Vector3(0, 0, Number(arg) / 3.6f);
				break;
			case "click": case "press": case "release": case "slide": case "choose": case "enter": case "leave":
				if (go == null) { Engine.Log("unknown object " + arg); return; }
				Act(w[0], go, w.Length > 2 ? w[2] : null);
				break;
			default: Engine.Log("unknown command " + w[0]); return;
		}
		Engine.Frame(Step);
	}

	static void Act(string verb, GameObject go, string value)
	{
		// slide does not return, so the slider then also gets OnPress true and false below.
		if (verb == "slide") go.GetComponent<UISlider>().value = Number(value);
		// Setting value runs the popup's onChange callbacks.
		if (verb == "choose") { go.GetComponent<UIPopupList>().value = value; return; }
		if (verb == "enter" || verb == "leave")
		{
			GameObject train = GameObject.Find("train");
			string message = verb == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
			// Each side gets the message with the other's Collider.
			go.SendMessage(message, train.GetComponent<Collider>());
			train.SendMessage(message, go.GetComponent<Collider>());
			return;
		}
		// press sends only OnPress(true), release only OnPress(false), and click sends both and
		// then OnClick.
		if (verb != "release") go.SendMessage("OnPress", true);
		if (verb != "press") go.SendMessage("OnPress", false);
		if (verb == "click") go.SendMessage("OnClick");
	}

	// What a player would see of an object: whether it shows, and its components' plain state.
	static void Show(GameObject go, string name)
	{
		if (go == null) { Engine.Log("unknown object " + name); return; }
		Engine.Log(name + ": " + (go.activeInHierarchy ? "shown" : "hidden"));
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c is Transform) continue;
			string state = "";
			// Climbs from the component's type up to, but excluding, the engine base classes,
			// listing derived members first.
			for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
				foreach (MemberInfo m in t.GetFields(flags).Cast<MemberInfo>().Concat(t.GetProperties(flags)))
				{
					object v = m is FieldInfo ? ((FieldInfo)m).GetValue(c) : ((PropertyInfo)m).GetValue(c);
					if (v is Material) v = ((Material)v).name;
					// False bools and nulls are omitted, a material counts as its name string, and
					// strings are quoted with newlines shown as \n.
					if (v is string || true.Equals(v) || v is int || v is float || v is Color || v is Vector3)
						state += " " + m.Name + "=" + (v is string ? "\"" + ((string)v).Replace("\n", "\\n") + "\"" : Convert.ToString(v, CultureInfo.InvariantCulture));
				}
			}
			if (state != "") Engine.Log("  " + c.GetType().Name + ":" + state);
		}
	}
}
