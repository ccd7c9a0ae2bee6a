// Does the engine's part: builds the GamePlay scene, then runs frames with each typed line's input:
// <frames> [tilt=X] [touch=X,Y] [tap=X,Y] [key=C|R]
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Public so the tests can reach them; each Build replaces both with new objects.
	/// </summary>
	public static GameObject car, cam;
	static GameObject[] scene;
	/// <summary>
	/// Set through Application.load when the game calls LoadLevel. Run rebuilds the scene only
	/// after that frame's messages are done, then clears this.
	/// </summary>
	static string level; // the level that the game asked for this frame
	/// <summary>
	/// Carried between Run calls, so the first frame of a line can tell a new touch from a moved or
	/// held one.
	/// </summary>
	static Vector2? held; // the touch of the line before

	public static void Main()
	{
		Build();
		for (string line; (line = Console.ReadLine()) != null;)
			Console.WriteLine(Run(line));
	}

	public static void Build()
	{
		Screen.width = 2048; Screen.height = 1536;
		held = null; // a new scene starts with no finger down
		Application.load = name => level = name;
		car = new GameObject("Car");
		car.AddComponent<CarController>();
		var gas = new GameObject("GasButton").AddComponent<GUITexture>();
		gas.pixelInset = new Rect(1700, 100, 300, 300);
		car.AddComponent<CarUserControlCustom>().gasButton = gas;

		cam = new GameObject("Main Camera");
		cam.AddComponent<Camera>();
		var carCamera = cam.AddComponent<CarCamera>();
		carCamera.target = carCamera.player = car.transform;
		carCamera.cameraSwitchView = new[] { View(0, 40, 80), View(20, 2, 0) };
		// This is layer 8 only, the layer of the wall added below at z = -3 facing +z, so the
		// camera's line-of-sight cast can hit that wall.
		carCamera.lineOfSightMask = 1 << 8;
		Physics.walls.Clear();
		Physics.walls.Add((new Vector3(0, 0, -3), Vector3.forward, 8));
		// Each Texture2D field gets a texture named after the field, so a button drawn with it
		// shows in the output under that name.
		foreach (var field in typeof(CarCamera).GetFields().Where(f => f.FieldType == typeof(Texture2D)))
			field.SetValue(carCamera, new Texture2D { name = field.Name });
		carCamera.skin = new GUISkin { customStyles = Enumerable.Range(0, 11).Select(i => new GUIStyle()).ToArray() };

		scene = new[] { car, cam };
		// Send delivers Awake to both objects before either gets Start.
		Send("Awake", "Start");
	}

	static void Send(params string[] messages)
	{
		foreach (var message in messages)
			foreach (var o in scene) o.SendMessage(message);
	}

	// A fixed view left of the start, looking at it
	static Transform View(float x, float y, float pitch)
	{
		var view = new GameObject("View").transform;
		view.position = new Vector3(x, y, 0);
		view.eulerAngles = new Vector3(pitch, 270, 0);
		return view;
	}

	public static string Run(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string Arg(string key) => words.FirstOrDefault(w => w.StartsWith(key + "="))?.Substring(key.Length + 1);
		Vector2? Point(string key) => Arg(key)?.Split(',') is string[] p ? new Vector2(float.Parse(p[0]), float.Parse(p[1])) : null;
		Input.acceleration = new Vector3(float.Parse(Arg("tilt") ?? "0"), 0, 0);
		var (loaded, touch) = ("", Point("touch"));
		for (int frame = 0; frame < int.Parse(words[0]); frame++)
		{
			// Only frame 0 can be Began or Moved. With no touch on the line before, it is Began.
			// With a different point, such as touch=1810,200 after touch=1800,200, it is Moved.
			// The same point, or any later frame, is Stationary.
			Input.touches = touch is Vector2 at
				? new[] { new Touch { position = at, phase = frame > 0 || Equals(held, touch) ? TouchPhase.Stationary : held == null ? TouchPhase.Began : TouchPhase.Moved } }
				: new Touch[0];
			// Taps and keys fire on the first frame only, so one line presses a button once.
			GUI.tap = frame == 0 ? Point("tap") : null;
			Input.key = frame == 0 && Arg("key") is string key ? Enum.Parse<KeyCode>(key) : null;
			GUI.drawn.Clear();
			// While paused, the first message is empty, and SendMessage finds no method by that
			// name.
			Send(Time.timeScale > 0 ? "FixedUpdate" : "", "Update", "OnGUI"); // no FixedUpdate while paused
			if (level != null)
			{
				loaded += "Loaded level " + level + "\n";
				level = null;
				// The remaining frames of this line run in the new scene.
				Build();
			}
		}
		held = touch;
		return loaded + string.Join(" | ", GUI.drawn) + " | car " + car.transform.position + " | camera " + cam.transform.position
			+ " fov " + cam.GetComponent<Camera>().fieldOfView + " | volume " + AudioListener.volume + " | timeScale " + Time.timeScale;
	}
}
