// The start: plays the engine's part for the game's scripts. It builds each scene, runs frames and
// feeds the scripts the input typed on standard input, one command a line (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Player
{
	/// <summary>
	/// The scripts of the loaded scene, in the order each message reaches them: in a level the car
	/// comes first, then its two visible wheels.
	/// </summary>
	public List<MonoBehaviour> scripts = new List<MonoBehaviour>();
	public PlayerCar_Script car;
	public List<WheelAlignment_Script> wheels = new List<WheelAlignment_Script>();
	/// <summary>
	/// The fingers that are down, by finger id. Each frame hands them to Input.touches, then keeps
	/// them as Stationary or drops those that Ended.
	/// </summary>
	Dictionary<int, Touch> fingers = new Dictionary<int, Touch>();
	// The commands and how many words each takes after its name.
	static Dictionary<string, int> Commands = new Dictionary<string, int> { { "frames", 0 }, { "click", 2 }, { "touch", 3 },
		{ "release", 1 }, { "key", 1 }, { "rpm", 1 }, { "slip", 1 }, { "collide", 1 }, { "show", 0 }, { "car", 0 } };

	public static void Main ()
	{
		// Each input line is one command, and the loop ends when standard input does.
		Player player = new Player();
		string line;
		while ((line = Console.ReadLine()) != null)
			player.Run(line);
	}

	public Player ()
	{
		// The engine's state is static, so each new Player resets the screen size, time scale,
		// touches and saved ints before it loads the main menu.
		Screen.width = 1280;
		Screen.height = 720;
		Time.timeScale = 1;
		Input.touches = new Touch[0];
		PlayerPrefs.DeleteAll();
		Load(0);
	}

	// Build indexes: 0 the main menu, 1 to 10 the levels, 11 the level selection.
	static string SceneName (int index)
	{
		// For example, 5 gives "Level5". Frame only looks up indexes 0 to 11.
		return index == 0 ? "MainMenu" : index == 11 ? "Selectionmenu" : "Level" + index;
	}

	void Load (int index)
	{
		Console.WriteLine("load scene " + index + " " + SceneName(index));
		Application.loadedLevel = index;
		Time.timeSinceLevelLoad = 0;
		// The old scene's scripts, wheels and car are dropped first, so none of them gets the new
		// scene's messages.
		scripts.Clear();
		wheels.Clear();
		car = null;
		if (index == 0)
			scripts.Add(new GameGUI());
		else if (index == 11)
			scripts.Add(new selectionmenu());
		else
		{
			car = new PlayerCar_Script { name = "PlayerCar", rigidbody = new Rigidbody(), audio = new AudioSource(),
				GearRatio = new float[] { 4.31f, 2.71f, 1.88f, 1.41f, 1.13f, 0.93f },
				TimeLabel = new GUITexture(), chancetex = new GUITexture(),
				skin = new GUISkin { customStyles = new GUIStyle[] { new GUIStyle() } } };
			// The left and right front colliders stand 1.6 apart, and Wheel adds a visible wheel
			// script for each of them to wheels.
			car.FrontLeftWheel = Wheel("FrontLeftWheel", -0.8f);
			car.FrontRightWheel = Wheel("FrontRightWheel", 0.8f);
			scripts.Add(car);
			scripts.AddRange(wheels);
		}
		// The engine's serializer gives every public style field a style of its own.
		foreach (MonoBehaviour script in scripts)
			foreach (FieldInfo field in script.GetType().GetFields())
				if (field.FieldType == typeof(GUIStyle) && field.GetValue(script) == null)
					field.SetValue(script, new GUIStyle());
		// Every script gets Awake before any script gets Start.
		Send("Awake");
		Send("Start");
	}

	WheelCollider Wheel (string name, float x)
	{
		// The wheel's ray reaches 0.6 (radius plus suspension) from a height of 0.5, so it finds
		// the ground plane 0.5 below.
		WheelCollider collider = new WheelCollider { name = name, radius = 0.4f, suspensionDistance = 0.2f };
		collider.transform.position = new Vector3(x, 0.5f, 1.2f);
		wheels.Add(new WheelAlignment_Script { name = name + "Mesh", CorrespondingCollider = collider, SlipPrefab = new GameObject { name = "SkidMark" } });
		return collider;
	}

	// The engine's messages are called by name on the scripts that have them.
	static void Call (object script, string message, params object[] args)
	{
		// Private methods count too, and a script without the method is skipped.
		// DoNotWrapExceptions lets a script's exception through as itself rather than wrapped in a
		// TargetInvocationException.
		MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (method != null)
			method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
	}

	void Send (string message)
	{
		// The loop walks a copy, so a change to the list during a message cannot break it.
		foreach (MonoBehaviour script in scripts.ToArray())
			Call(script, message);
	}

	void Frame ()
	{
		// A frame is 0.02 s of game time times timeScale: 800 frames at scale 1 make 16 s, and at
		// scale 0 time stands still.
		Time.deltaTime = 0.02f * Time.timeScale;
		Time.timeSinceLevelLoad += Time.deltaTime;
		Input.touches = fingers.Values.ToArray();
		GUI.drawn.Clear();
		Send("Update");
		Send("OnGUI");
		// A click or key lasts only the frame it came in.
		GUI.click = null;
		Input.keyDown = KeyCode.None;
		// After the frame, every touch still down becomes Stationary and an Ended one is removed,
		// so Began, Moved and Ended are each seen in one frame only.
		foreach (Touch touch in Input.touches)
		{
			Touch still = touch;
			still.phase = TouchPhase.Stationary;
			if (touch.phase == TouchPhase.Ended)
				fingers.Remove(touch.fingerId);
			else
				fingers[touch.fingerId] = still;
		}
		// A scene asked for during the frame is loaded only after all of that frame's messages
		// have run.
		object next = Application.levelToLoad;
		Application.levelToLoad = null;
		if (next == null)
			return;
		// A name is turned back into its index by trying 0 to 11. An unknown name gives -1, and
		// both it and an index out of range are refused.
		int index = next is int ? (int)next : Enumerable.Range(0, 12).FirstOrDefault(i => SceneName(i) == (string)next, -1);
		if (index < 0 || index > 11)
			Console.WriteLine("no scene " + next);
		else
			Load(index);
	}

	public void Run (string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		string command = words[0];
		// Every word after the command is parsed as an invariant float, and numeric turns false if
		// any of them fails.
		float[] numbers = new float[words.Length - 1];
		bool numeric = true;
		for (int i = 1; i < words.Length; i++)
			numeric &= float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i - 1]);
		int needed;
		if (!Commands.TryGetValue(command, out needed))
		{
			Console.WriteLine("unknown command: " + line);
			return;
		}
		// Extra words are let through. Key and collide take a name, so only they skip the number
		// check.
		if (numbers.Length < needed || !numeric && command != "key" && command != "collide")
		{
			Console.WriteLine("bad command: " + line);
			return;
		}
		if (car == null && (command == "rpm" || command == "slip" || command == "collide" || command == "car"))
		{
			Console.WriteLine("no car in this scene");
			return;
		}
		switch (command)
		{
			case "frames":
				// The count is optional and defaults to 1. A fraction rounds up: frames 2.5 runs
				// three frames, and a negative count runs none.
				for (int i = 0; i < (numbers.Length > 0 ? numbers[0] : 1); i++)
					Frame();
				break;
			case "click":
				GUI.click = new Vector2(numbers[0], numbers[1]);
				Frame();
				break;
			case "touch":
				int id = (int)numbers[0];
				// The first touch of an id is Began, and later ones are Moved.
				TouchPhase phase = fingers.ContainsKey(id) ? TouchPhase.Moved : TouchPhase.Began;
				// Commands give y from the top, while touches count it from the bottom: touch 1
				// 1150 620 puts the finger at (1150, 100) on the 720-high screen.
				fingers[id] = new Touch { fingerId = id, position = new Vector2(numbers[1], Screen.height - numbers[2]), phase = phase };
				Frame();
				break;
			case "release":
				Touch touch;
				// A finger that is not down is refused without running a frame.
				if (!fingers.TryGetValue((int)numbers[0], out touch))
				{
					Console.WriteLine("no finger " + words[1] + " is down");
					return;
				}
				touch.phase = TouchPhase.Ended;
				fingers[touch.fingerId] = touch;
				Frame();
				break;
			case "key":
				KeyCode key;
				// TryParse also takes numbers, so "key 27" gives Escape. IsDefined refuses a
				// number with no name, and None is refused as a key.
				if (!Enum.TryParse(words[1], out key) || !Enum.IsDefined(key) || key == KeyCode.None)
				{
					Console.WriteLine("unknown key: " + words[1]);
					return;
				}
				Input.keyDown = key;
				Frame();
				break;
			case "rpm":
				// Rpm, slip and collide run no frame. Rpm and slip set both front wheels for the
				// frames that follow.
				car.FrontLeftWheel.rpm = car.FrontRightWheel.rpm = numbers[0];
				break;
			case "slip":
				car.FrontLeftWheel.sidewaysSlip = car.FrontRightWheel.sidewaysSlip = numbers[0];
				break;
			case "collide":
				Collider other = new Collider { name = words[1] };
				// The collision reaches the car at once, outside any frame, with one contact whose
				// collider has the given name.
				Call(car, "OnCollisionEnter", new Collision { contacts = new ContactPoint[] { new ContactPoint { otherCollider = other } } });
				break;
			case "show":
				foreach (string drawn in GUI.drawn)
					Console.WriteLine(drawn);
				break;
			case "car":
				WheelCollider front = car.FrontLeftWheel;
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "gear {0} torque {1:0.###} brake {2:0.###} steer {3:0.###} pitch {4:0.###} drag {5:0.###} wheel {6:0.###} chances {7}",
					car.CurrentGear, front.motorTorque, front.brakeTorque, front.steerAngle, car.audio.pitch, car.rigidbody.drag, car.wheelAngle, car.totalchance));
				foreach (WheelAlignment_Script wheel in wheels)
					Console.WriteLine(wheel.name + " position " + wheel.transform.position + " rotation " + wheel.transform.rotation.eulerAngles);
				break;
		}
	}
}
