// The start: plays the engine's part. It builds the scenes, starts at scene 0 and runs frames,
// playing the player from the commands on standard input, one a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
	static readonly CultureInfo invariant = CultureInfo.InvariantCulture;

	public static void Main() {
		UnityEngine.Random.InitState(1);
		Scenes.register();
		Engine.LoadScene(0);
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			try {
				play(words);
			} catch (TargetInvocationException e) {
				// A button's script failed; the engine logs it and the game goes on.
				Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
				Console.WriteLine("? " + e.Message);
			}
		}
	}

	static float number(string word) => float.Parse(word, invariant);

	public static void play(string[] words) {
		switch (words[0]) {
			case "wait": Engine.Run(number(words[1])); return;
			case "click": click(words[1]); break;
			case "key": Input.PressKey(Enum.Parse<KeyCode>(words[1], true)); break;
			case "mouse": Input.SetMouse(true, number(words[1]), number(words[2])); break;
			case "release": Input.SetMouse(false, Input.mousePosition.x, Input.mousePosition.y); break;
			case "touch": Input.SetTouch(Enum.Parse<TouchPhase>(words[1], true), number(words[2]), number(words[3])); break;
			case "scene":
				// The scene loads at the end of this frame and starts in the next, before any command.
				SceneManager.LoadScene(int.Parse(words[1]));
				Engine.Frame();
				break;
			case "set": PlayerPrefs.SetInt(words[1], int.Parse(words[2])); break;
			case "login":
				if (words[1] == "facebook") FacebookAndroid.login();
				else if (words[1] == "twitter") TwitterAndroid.login();
				else throw new ArgumentException("unknown service " + words[1]);
				break;
			case "leaderboard": GameCenter.show_leaderboard = true; break;
			case "show": show(); return;
			default: Console.WriteLine("? unknown command " + words[0]); return;
		}
		Engine.Frame();
	}

	// A UI button: calls the public method on the active component of that type.
	static void click(string target) {
		string[] parts = target.Split('.');
		Type type = typeof(GameGUI).Assembly.GetType(parts[0]) ?? throw new ArgumentException("no script " + parts[0]);
		Component script = Engine.sceneObjects.Select(go => go.GetComponent(type)).FirstOrDefault(c => c != null);
		if (script == null) throw new ArgumentException("no active " + parts[0]);
		MethodInfo method = type.GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance) ?? throw new ArgumentException("no button " + target);
		method.Invoke(script, null);
	}

	static void show() {
		Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex + ", " + Time.timeSinceLevelLoad.ToString("F2", invariant) + " s in");
		Console.WriteLine("prefs: " + string.Join(", ", Engine.prefs.Select(p => p.Key + "=" + p.Value)));
		foreach (GameObject go in Engine.sceneObjects) {
			Text text = go.GetComponent<Text>();
			Slider slider = go.GetComponent<Slider>();
			Image image = go.GetComponent<Image>();
			Console.WriteLine("  " + go.name + " " + go.transform.position + (text != null ? " \"" + text.text + "\"" : "")
				+ (slider != null ? " value " + slider.value.ToString("F2", invariant) : "")
				+ (image != null ? " fill " + image.fillAmount.ToString("F2", invariant) : ""));
		}
	}
}
