// The start: does the engine's part, building the scene and running commands from standard input.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static CameraControl camera;
	public static SceneLoader loader;
	public static ShellFur model;
	public static Settings settings;

	private static void Main()
	{
		bool quit = false;
		// The loop stops once Application.quitting is raised. The flag is tested before the next
		// line is read, so the report of the command that raised it is still written.
		Application.quitting += () => quit = true;
		Load();
		string line;
		// Reaching the end of standard input also ends the loop, with no quit command needed.
		while (!quit && (line = System.Console.ReadLine()) != null)
			System.Console.Write(Run(line));
	}

	// Objects are created inactive, set up as the scene file would, then activated.
	public static void Load()
	{
		// Camera, Scene and UI have no parent. Model hangs under Scene, so it is active only while
		// Scene is active.
		camera = Create<CameraControl>("Camera", null);
		loader = Create<SceneLoader>("Scene", null);
		model = Create<ShellFur>("Model", loader.transform);
		model.shellMesh = new Mesh();
		model.shellShader = new Shader();
		model.shellColour = new Color(0.8f, 0.6f, 0.4f, 1f);
		model.rootColour = new Color(0.3f, 0.2f, 0.1f, 1f);
		settings = Create<Settings>("UI", null);
		// The controls are created with new and never get a GameObject, so FindObjectsOfType never
		// returns them and they receive no Update.
		settings.shellInput = new Slider { value = 16f };
		settings.lengthInput = new Slider { value = 0.15f };
		settings.thickInput = new Slider { value = 1f };
		settings.densityInput = new Slider { value = 100f };
		settings.thinInput = new Toggle { isOn = true };
		// Each script gets its Awake and OnEnable in this order, with settings last, after all
		// four are set up.
		foreach (MonoBehaviour behaviour in new MonoBehaviour[] { camera, loader, model, settings })
			behaviour.gameObject.SetActive(true);
	}

	private static T Create<T>(string name, Transform parent) where T : MonoBehaviour, new()
	{
		GameObject gameObject = new GameObject(name);
		// The object is deactivated before the component is added, so AddComponent does not wake
		// the script before Load sets its fields.
		gameObject.SetActive(false);
		gameObject.transform.SetParent(parent, false);
		return gameObject.AddComponent<T>();
	}

	public static string Run(string line)
	{
		string[] words = line.Split(' ');
		// The value is the last word. For a one-word command it is the command itself, which those
		// cases ignore; "frames 60" gives "60".
		string value = words.Last();
		switch (words[0])
		{
			case "press": Input.down.Add(value); break;
			case "release": Input.up.Add(value); break;
			case "frames":
				// Each frame lasts 1/60 s, so "frames 60" is one second. Scripts are gathered
				// afresh every frame, and the key sets are emptied after each frame, so a press or
				// release is seen only in the next frame.
				for (int i = int.Parse(value); i > 0; i--)
				{
					Time.deltaTime = 1f / 60f;
					foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
						behaviour.Send("Update");
					Input.down.Clear();
					Input.up.Clear();
				}
				break;
			case "shells": Slide(settings.shellInput, value); break;
			case "length": Slide(settings.lengthInput, value); break;
			case "thickness": Slide(settings.thickInput, value); break;
			case "density": Slide(settings.densityInput, value); break;
			// Any word other than "on" turns tip thinning off.
			case "thin": settings.thinInput.isOn = value == "on"; settings.refreshShells(); break;
			case "reset": camera.resetPosition(); break;
			case "hide": loader.disableScene(); break;
			case "show": loader.enableScene(); break;
			case "quit": settings.shutdown(); break;
			// Unknown commands print only this line, without the report.
			default: return "unknown command: " + line + "\n";
		}
		// Every known command reports the camera's rotation and scale, then one line for each
		// direct child of the model with its material values.
		Quaternion rotation = camera.transform.rotation;
		Vector3 scale = camera.transform.localScale;
		string report = "rotation " + Format(rotation.x, rotation.y, rotation.z, rotation.w) + " scale " + Format(scale.x, scale.y, scale.z) + "\n";
		foreach (Transform shell in model.transform)
			report += shell.gameObject.name + ": " + string.Join(", ", shell.gameObject.GetComponent<MeshRenderer>().material.values.Select(v => v.Key + " " + Format(v.Value))) + "\n";
		return report;
	}

	// As the control's change event does.
	private static void Slide(Slider slider, string value)
	{
		// The invariant culture makes "0.15" parse with a decimal point whatever the machine's
		// locale.
		slider.value = float.Parse(value, CultureInfo.InvariantCulture);
		settings.refreshShells();
	}

	private static string Format(params float[] values)
	{
		// Values keep at most four decimals, with trailing zeros dropped: 0.13053 prints 0.1305
		// and 1 prints 1. Several values are wrapped as "(1, 1, 1)", while a single one stands
		// bare.
		string text = string.Join(", ", values.Select(v => v.ToString("0.####", CultureInfo.InvariantCulture)));
		return values.Length > 1 ? "(" + text + ")" : text;
	}
}
