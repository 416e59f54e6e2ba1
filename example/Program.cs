// The start: Unity's part for the bus game - the build list, the objects each scene gives the scripts,
// the bus's physics, and a command loop on standard input that clicks the buttons and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs the game without Unity. Start hands Build to the scene loader and runs the first frame.
/// Main then reads one command per line, carries it out through Do and prints what changed. Every
/// command ends in at least one Frame, which moves the Rigidbodies and then steps the engine
/// through scene loading, Awake, Start, Update, timers and LateUpdate. Build makes the objects and
/// references the scripts use on every scene load, while PlayerPrefs live on across loads. Print
/// remembers what it last showed, so after the first screen only changes appear.
/// </summary>
public static class Game
{
	public const float FrameTime = 0.1f;
	static Dictionary<string, string> shown = new Dictionary<string, string>();
	/// <summary>
	/// PlayerPrefs as of the last Print, compared with the live ones to report changes and
	/// deletions.
	/// </summary>
	static Dictionary<string, object> prefs = new Dictionary<string, object>();

	public static void Main()
	{
		Start();
		Print();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "") continue;
			// A failing command is reported and the loop goes on. The Frame at the end of Do is
			// then skipped, but Print still runs.
			try { Do(line); }
			catch (Exception e) { Console.WriteLine("failed: " + e.GetType().Name + ": " + e.Message); }
			Print();
		}
	}

	public static void Start()
	{
		// Invariant culture makes float.Parse and printed numbers use a dot, whatever the
		// machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		SceneManager.buildList = new[] { "garage", "PlayOne", "Home" };
		SceneManager.builder = Build;
		// Scene 0 is requested, so the Frame below builds garage and runs its Awake and Start.
		SceneManager.requested = 0;
		Time.timeScale = 1;
		Frame();
	}

	// One command, then one frame.
	public static void Do(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		DriveGameController game = DriveGameController.instance;
		switch (words[0])
		{
			case "wait":
				// Runs one frame fewer than asked, since Do ends with a Frame. For wait 1,
				// round(10) = 10, so 9 frames run here plus 1 at the end; wait 0 still runs one.
				for (int i = 1; i < Math.Round(float.Parse(words[1]) / FrameTime); i++) Frame();
				break;
			case "speed":
				// Km/h along z: speed 36 gives 10 m/s, which is 1 unit per frame at timeScale 1.
				game.playerIns.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, float.Parse(words[1]) / 3.6f);
				break;
			case "set":
				// GetField with no flags finds public fields only. The value goes through
				// Convert.ChangeType, so numbers, bools and strings can be set.
				FieldInfo field = typeof(DriveGameController).GetField(words[1]) ?? throw new ArgumentException("no field " + words[1]);
				field.SetValue(game, Convert.ChangeType(words[2], field.FieldType));
				break;
			case "job":
				MissionButton row = game.missionButArray[int.Parse(words[1])];
				Click(row.GetComponent<Button>(), row, "MissionClick", new string[0]);
				break;
			default:
				string[] call = words[0].Split('.');
				// A dotted command runs on the first object in the scene with a component of that
				// type, found by name in the game's assembly. A bare name runs on the
				// DriveGameController.
				object target = call.Length == 1 ? game : Engine.objects.Select(g => g.GetComponent(typeof(DriveGameController).Assembly.GetType(call[0]) ?? throw new ArgumentException("no type " + call[0]))).FirstOrDefault(c => c != null) ?? throw new ArgumentException("no " + call[0] + " in this scene");
				// Only PlayGame is checked against a button, DriveButton, and it fails while that
				// button is locked.
				Click(call.Length == 1 && call[0] == "PlayGame" ? game.DriveButton : null, target, call[call.Length - 1], words.Skip(1).ToArray());
				break;
		}
		Frame();
	}

	static void Click(Button button, object target, string method, string[] args)
	{
		if (button != null && !button.interactable) throw new InvalidOperationException("the button is locked");
		// The first public method with that name and argument count wins. Each argument string is
		// converted to its parameter's type.
		MethodInfo m = target.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length) ?? throw new ArgumentException("no button for " + method + " with " + args.Length + " arguments");
		// Rethrowing the inner exception keeps the method's own exception type in the failed: line
		// instead of TargetInvocationException.
		try { m.Invoke(target, m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType)).ToArray()); }
		catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
	}

	// The engine's physics for the bodies: a free one moves at its velocity, a held one stops.
	public static void Frame()
	{
		foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy && g.GetComponent<Rigidbody>() != null))
		{
			Rigidbody body = g.GetComponent<Rigidbody>();
			if (body.isKinematic || body.constraints != RigidbodyConstraints.None) body.velocity = new Vector3();
			// Time.deltaTime holds the length set by the previous Engine.Frame times timeScale. So
			// the first Frame moves nothing, and timeScale 0 freezes every body.
			g.transform.position = g.transform.position + body.velocity * Time.deltaTime;
		}
		// Bodies move before Update, so scripts read positions already advanced for this frame.
		Engine.Frame(FrameTime);
	}

	public static void Print()
	{
		Console.WriteLine("scene: " + SceneManager.GetActiveScene().name + "  timeScale: " + Time.timeScale);
		// DeclaredOnly leaves fields of base classes out. Array fields are listed item by item as
		// name[i].
		foreach (FieldInfo f in typeof(DriveGameController).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			object value = f.GetValue(DriveGameController.instance);
			if (value is Array items)
				for (int i = 0; i < items.Length; i++) Show(f.Name + "[" + i + "]", items.GetValue(i));
			else
				Show(f.Name, value);
		}
		foreach (KeyValuePair<string, object> p in PlayerPrefs.values.Where(p => !prefs.ContainsKey(p.Key) || !prefs[p.Key].Equals(p.Value)))
			Console.WriteLine("pref " + p.Key + " = " + p.Value);
		foreach (string key in prefs.Keys.Except(PlayerPrefs.values.Keys))
			Console.WriteLine("pref " + key + " deleted");
		prefs = new Dictionary<string, object>(PlayerPrefs.values);
	}

	static void Show(string label, object value)
	{
		// Types with no case, and null, give no text and print nothing. Floats and sliders keep
		// two decimals, so a slider at 12.345 of 100 prints 12.35/100.
		string text = value switch
		{
			GameObject g => !g.activeInHierarchy ? "off" : g.GetComponent<Image>() is Image image && !image.enabled ? "on, image hidden" : "on",
			Text t => t.text,
			Slider s => s.value.ToString("0.##") + "/" + s.maxValue.ToString("0.##"),
			Image i => i.enabled ? "shown" : "hidden",
			Button b => b.interactable ? "interactable" : "locked",
			float f => f.ToString("0.##"),
			string or int or bool => value.ToString(),
			_ => null
		};
		if (text != null && (!shown.ContainsKey(label) || shown[label] != text))
		{
			shown[label] = text;
			Console.WriteLine(label + ": " + text);
		}
	}

	// The scene: every object and reference the scripts use, the same in the three scenes but the shop's preview.
	public static void Build(string scene)
	{
		// SpawnPoint picks one of the four stations, so it must be 0 to 3; an unset pref gives 0.
		int city = PlayerPrefs.GetInt("SpawnPoint");
		DriveGameController game = new GameObject("Game").AddComponent<DriveGameController>();
		game.playerTruck = Many(5, i => Bus(Place("bus" + (i + 1), new Vector3(i * 10, 0, 0))));
		game.SpawnPoints = Many(4, i => Place("spawn" + i, new Vector3(i * 100000, 0, 0)));
		game.PickPoints = Many(4, i => Children(Place("pick" + i, new Vector3(i * 100000, 0, 500)), 3, true).AddComponent<PickPointItem>().gameObject);
		game.PlayerTrailer = Many(4, i => Loaders(new GameObject("trailer" + i)));
		game.MissionTrigger = Many(4, i => new GameObject("station" + i));
		game.currentMissionTrigger = game.MissionTrigger[city];
		game.missionButArray = Many(5, Row);
		// Fill makes every public field that is still null, so the lines below that touch
		// LoadingScreen, FuelSlider or MiniMap must run after it.
		Fill(game);
		Children(game.LoadingScreen, 3, false);
		Children(game.NoCoinPromptPanel, 5, false);
		GameObject[] hidden = { game.NoCoinPromptPanel, game.SpacialOfferPanel, game.IAPSuccesPrompt, game.FuelPanel, game.QualityPanel,
			game.TutorialPanel, game.StartTut, game.AcceleratorTut, game.TrailerTut, game.MapTut, game.NewTut, game.HandBrake_UI, game.GearBackIcon };
		foreach (GameObject popup in hidden) popup.SetActive(false);
		foreach (GameObject light in new[] { game.HeadLight_On_UI, game.LeftIn, game.RightIn, game.turnBothLightOn }) light.GetComponent<Image>().enabled = false;
		game.FuelSlider.maxValue = game.fuelTank;
		game.MiniMap.GetComponent<RectTransform>().anchorMin = new Vector2(0.75f, 0.7f);
		game.MiniMap.GetComponent<RectTransform>().anchorMax = new Vector2(1, 1);

		Fill(new GameObject("ScreenNavigator").AddComponent<ScreenNavigator>()).screenNum = scene == "PlayOne" ? 6 : 0;
		MissionDatabase missions = new GameObject("MissionDatabase").AddComponent<MissionDatabase>();
		for (int c = 0; c < missions._gmMissionsLevels.Length; c++)
			foreach (MissionDatabase.Mission m in missions._gmMissionsLevels[c]._missions)
				m._dropPoint = Place("drop", game.SpawnPoints[c].transform.position + new Vector3(0, 0, float.Parse(m.ShowDistance.Split(' ')[0]) * 250)).transform;
		new GameObject("MiniMapCamera").AddComponent<MiniMapCamera>();
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<CarFollowTarget>();
		new GameObject("VehicleRegistry").AddComponent<VehicleRegistry>().vehicles = new PlayerCarController[1];
		Fill(new GameObject("Timer").AddComponent<TimerCall>());
		Fill(new GameObject("DeliverButton").AddComponent<MissionTriggerButtonHolder>());
		new GameObject("AppLinks").AddComponent<AppLinks>().s1Link = "market://details?id=com.newtruck3d.bus";
		PassengerCameraController cameras = new GameObject("Cameras").AddComponent<PassengerCameraController>();
		cameras.DriveCam = camera;
		cameras.PassangerCam = new GameObject("Passanger Camera");
		if (scene == "Home") new GameObject("TruckPreview").AddComponent<TruckSwitcher>();
	}

	static GameObject Bus(GameObject bus)
	{
		bus.tag = "Player";
		bus.AddComponent<PlayerCarController>();
		bus.AddComponent<Rigidbody>();
		bus.AddComponent<PassengerController>().Driver = Child(bus, "driver", true);
		IndicatorLights lights = bus.AddComponent<IndicatorLights>();
		lights.LightLeft = new[] { Child(bus, "left light", false) };
		lights.LightRight = new[] { Child(bus, "right light", false) };
		bus.AddComponent<AudioSource>();
		bus.AddComponent<VehicleHorn>();
		return Loaders(bus);
	}

	static GameObject Loaders(GameObject owner)
	{
		// Three loaders, indices 0 to 2, all hidden until TrailerController picks one.
		owner.AddComponent<TrailerController>().PlayerLoader = Many(3, i => Child(owner, "loader" + i, false));
		return owner;
	}

	static MissionButton Row(int i)
	{
		// Children are used by index: 0 title, 1 cost, 2 select image, 3 lock image.
		GameObject row = Children(new GameObject("job" + i), 4, true);
		row.AddComponent<Button>();
		MissionButton button = row.AddComponent<MissionButton>();
		button._missionIndex = i;
		button._shipmentTitles = row.transform.GetChild(0).gameObject.AddComponent<Text>();
		button._costs = row.transform.GetChild(1).gameObject.AddComponent<Text>();
		button.SelectImage = row.transform.GetChild(2).gameObject.AddComponent<Image>();
		button.LockImage = row.transform.GetChild(3).gameObject.AddComponent<Image>();
		button.UnLock = new Sprite();
		return button;
	}

	static T Fill<T>(T target)
	{
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (f.GetValue(target) == null) f.SetValue(target, Make(f.FieldType, f.Name));
		return target;
	}

	static object Make(Type type, string name)
	{
		if (type.IsArray)
		{
			// Arrays get five made items named name0 to name4, but GameObject arrays stay empty.
			Array items = Array.CreateInstance(type.GetElementType(), type == typeof(GameObject[]) ? 0 : 5);
			for (int i = 0; i < items.Length; i++) items.SetValue(Make(type.GetElementType(), name + i), i);
			return items;
		}
		if (type == typeof(Sprite)) return new Sprite { name = name };
		if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject)) return null;
		GameObject g = new GameObject(name);
		if (type == typeof(GameObject))
		{
			g.AddComponent<Image>();
			g.AddComponent<RectTransform>();
			return g;
		}
		// GetComponent comes first so that a Transform, which each GameObject already has, is not
		// added twice.
		return g.GetComponent(type) ?? g.AddComponent(type);
	}

	static GameObject Place(string name, Vector3 position)
	{
		GameObject g = new GameObject(name);
		g.transform.position = position;
		return g;
	}

	static GameObject Child(GameObject parent, string name, bool active)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.SetActive(active);
		return child;
	}

	static GameObject Children(GameObject parent, int count, bool active)
	{
		for (int i = 0; i < count; i++) Child(parent, parent.name + " " + i, active);
		return parent;
	}

	static T[] Many<T>(int count, Func<int, T> make)
	{
		return Enumerable.Range(0, count).Select(make).ToArray();
	}
}
