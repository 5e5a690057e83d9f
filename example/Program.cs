// The engine's part, which Unity would do: builds the objects and fields that the scenes would hold,
// reads commands from standard input, one a line, delivers clicks and contacts, and runs frames.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	public static void Main() {
		// Load calls Host to build the scene, so Host must be set before the first Load.
		Engine.Host = Build;
		Engine.Load("Menu");
		// Reading stops when standard input ends or when Quit is set, either by the quit command
		// or by a script calling Application.Quit.
		for (string line; !Engine.Quit && (line = Console.ReadLine()) != null;) Do(line);
	}

	/// <summary>
	/// Engine.Load calls this with the scene name. Only Menu and DayTime create objects, so any
	/// other name, such as the empty one the tests load, leaves an empty scene; each GameObject
	/// registers itself in Engine.Objects.
	/// </summary>
	public static void Build(string scene) {
		if (scene == "Menu") {
			var black = Make("BlackScreen");
			black.AddComponent<RectTransform>();
			black.AddComponent<Graphic>();
			var menu = Make("Menu").AddComponent<MainUtill>();
			menu.AS = Make("Audio").AddComponent<AudioSource>();
			menu.ACC = new[] { new AudioClip { name = "click" }, new AudioClip { name = "buy" } };
			menu.BlackScreen = black;
			menu.Setting = Make("Setting", active: false);
			menu.Exit = Make("Exit", active: false);
			// MainPanel's Next is LevelPanel and its Back is Garage, while LevelPanel goes on to
			// Garage and back to MainPanel; all of them share the one BlackScreen.
			GameObject main = Make("MainPanel"), levels = Make("LevelPanel", active: false), garage = Make("Garage", active: false);
			var panel = main.AddComponent<PanalController>();
			panel.Current = main;
			panel.Next = levels;
			panel.Back = garage;
			panel.BlackScreen = black;
			var selection = levels.AddComponent<LevelSelection>();
			selection.Current = levels;
			selection.Next = garage;
			selection.Back = main;
			selection.BlackScreen = black;
			selection.Panel1 = Make("Panel1");
			selection.Panel2 = Make("Panel2", active: false);
			selection.loading = Make("Loading", active: false);
			selection.userCoin = Make("Coins").AddComponent<Text>();
			// Buttons 0 to 9 go under Panel1 and buttons 10 to 19 under Panel2. Each button gets
			// its Label child first and its Lock child second, so GetChild(0) is the label and
			// GetChild(1) is the lock.
			selection.Buttons = Enumerable.Range(0, 20).Select(i => {
				var button = Make("Button" + i);
				button.AddComponent<Button>();
				button.transform.parent = (i < 10 ? selection.Panel1 : selection.Panel2).transform;
				Make(button.name + "Label").transform.parent = button.transform;
				Make(button.name + "Lock").transform.parent = button.transform;
				return button;
			}).ToArray();
		} else if (scene == "DayTime") {
			var bus = Make("Bus", "Player");
			bus.AddComponent<RCC_CarControllerV3>();
			bus.AddComponent<ParkingStop>();
			Make("Doors").AddComponent<Animator>();
			foreach (var corner in new[] { "FL", "FR", "RL", "RR" }) Make(corner, corner);
			var stop = Make("BusStop", "BusStop").AddComponent<LevelHandler>();
			stop.busStops = new[] { Make("Stop") };
			stop.busStopsPositions = new[] { Make("StopPosition") };
			stop.busStopsPositions[0].transform.position = new Vector3(10, 0, 20);
			// Passenger i stands at x = 10 + 4i, so Passenger1 is at (14, 0, 20) and Passenger2 is
			// at (18, 0, 20), near the stop position, and each walks toward the bus.
			stop.passangers = Enumerable.Range(1, 2).Select(i => {
				var passenger = Make("Passenger" + i, "pas");
				passenger.transform.position = new Vector3(10 + 4 * i, 0, 20);
				passenger.AddComponent<Passanger>();
				var walk = passenger.AddComponent<moveTowards>();
				walk.target = bus.transform;
				walk.speed = 2;
				return passenger;
			}).ToArray();
			var man = Make("Man").AddComponent<ManController>();
			man.transform.position = new Vector3(30, 0, 5);
			man.As = man.gameObject.AddComponent<AudioSource>();
			man.AC = new[] { new AudioClip { name = "ouch" }, new AudioClip { name = "scream" } };
			Make("MiniMap").AddComponent<MiniMapCamera>().transform.position = new Vector3(0, 100, 0);
			var point = Make("ParkingPoint").AddComponent<ParkingPoint>();
			point.rend = point.gameObject.AddComponent<Renderer>();
			Make("Trailer", "Trailer");
		}
	}

	/// <summary>
	/// Build runs while Engine.loading is set, so SetActive here neither prints nor calls OnEnable.
	/// </summary>
	static GameObject Make(string name, string tag = "Untagged", bool active = true) {
		var g = new GameObject(name) { tag = tag };
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// Unlike GameObject.Find, this also finds hidden objects, so commands can reach panels that
	/// are not shown.
	/// </summary>
	static GameObject Named(string name) => Engine.Objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object named " + name);

	// One command: click OBJECT HANDLER [TEXT or OBJECT], enter / exit / hit A B, move OBJECT X Y Z,
	// wait SECONDS, show OBJECT, pref KEY, quit.
	public static void Do(string line) {
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (w.FirstOrDefault()) {
				case null: break;
				case "click":
					var g = Named(w[1]);
					// GetMethod without flags sees only public methods. This line only checks that
					// some script has the handler and reads its first parameter; SendMessage then
					// calls the handler on every script of the object.
					var m = g.GetComponents<MonoBehaviour>().Select(b => b.GetType().GetMethod(w[2])).FirstOrDefault(h => h != null) ?? throw new ArgumentException("no handler " + w[2] + " on " + g.name);
					// A GameObject parameter gets the object named by the fourth word; any other
					// handler gets that word as a string, or null. For example, click LevelPanel
					// OnClickPlayMission 3 passes "3".
					g.SendMessage(w[2], m.GetParameters().FirstOrDefault()?.ParameterType == typeof(GameObject) ? Named(w[3]) : w.ElementAtOrDefault(3));
					break;
				case "enter": Contact("OnTriggerEnter", w); break;
				case "exit": Contact("OnTriggerExit", w); break;
				case "hit": Contact("OnCollisionEnter", w); break;
				case "move": Named(w[1]).transform.position = new Vector3(float.Parse(w[2]), float.Parse(w[3]), float.Parse(w[4])); break;
				case "wait": Engine.Run(float.Parse(w[1])); break;
				case "show": Show(Named(w[1])); break;
				case "pref": Console.WriteLine(w[1] + " = " + PlayerPrefs.GetInt(w[1])); break;
				case "quit": Engine.Quit = true; break;
				default: throw new ArgumentException("unknown command " + w[0]);
			}
		} catch (Exception e) {
			// Unknown names, missing words and bad numbers end only this command, and the input
			// loop goes on.
			Console.WriteLine("cannot do '" + line + "': " + e.Message);
		}
	}

	// A physics contact: each of the two objects is told of the other.
	static void Contact(string message, string[] w) {
		// Both names are resolved before any message is sent, so a bad name delivers nothing to
		// either side.
		GameObject a = Named(w[1]), b = Named(w[2]);
		a.SendMessage(message, With(message, b));
		b.SendMessage(message, With(message, a));
	}

	/// <summary>
	/// Triggers carry the other object's Collider, which is added to that object the first time if
	/// it has none.
	/// </summary>
	static object With(string message, GameObject other) => message == "OnCollisionEnter" ? new Collision { gameObject = other } : other.GetComponent<Collider>() ?? other.AddComponent<Collider>();

	static void Show(GameObject g) {
		Console.WriteLine(g.name + (g.activeSelf ? " active" : " hidden") + ", position " + g.transform.position + ", scale " + g.transform.localScale);
		// Transform is skipped because the first line already shows position and scale.
		foreach (var c in g.GetComponents<Component>().Where(c => !(c is Transform)))
			foreach (var f in c.GetType().GetFields())
				Console.WriteLine("  " + c.GetType().Name + "." + f.Name + " = " + (f.GetValue(c) is Array a ? "[" + string.Join(", ", a.Cast<object>()) + "]" : f.GetValue(c)));
	}
}
