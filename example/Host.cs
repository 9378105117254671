// The start: plays the Unity engine's part. It opens a scene with its script, sets the script's
// fields as the scene would, and runs one frame for each line of standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host {
	public static string scene;
	public static MonoBehaviour script;
	static GameObject root;
	static List<GameObject> objects = new List<GameObject>();
	static List<Button> buttons = new List<Button>();

	public static void Main(){
		Open("Main");
		Print();
		string line;
		while (!Application.quitAsked && (line = Console.ReadLine()) != null) {
			Frame(line);
			Print();
		}
	}

	public static void Open(string name){
		scene = name;
		objects.Clear();
		buttons.Clear();
		root = new GameObject(name);
		script = name == "Main" ? root.AddComponent<Menu>()
			: name == "Mode Selection" ? root.AddComponent<ModeSelectionScript>()
			: name == "LevelSelection" ? root.AddComponent<LevelSelection>()
			: name == "VehicleSelection" ? null
			: root.AddComponent<UIController>();
		if (script != null) {
			foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
				if (field.FieldType == typeof(GameObject)) {
					field.SetValue(script, Make(field.Name));
				} else if (field.FieldType == typeof(Transform)) {
					field.SetValue(script, Make(field.Name).transform);
				} else if (field.FieldType == typeof(GameObject[])) {
					field.SetValue(script, objects.Where(o => o.name.EndsWith("levels")).ToArray());
				}
			}
		}
		root.SendMessage("Awake", null, SendMessageOptions.DontRequireReceiver);
		root.SendMessage("Start", null, SendMessageOptions.DontRequireReceiver);
	}

	// One named object of the scene; a grid of levels holds ten buttons, not pressable at first.
	static GameObject Make(string name){
		GameObject made = new GameObject(name);
		made.SetActive(name != "loading" && name != "quit" && name != "settingPanel");
		objects.Add(made);
		for (int i = 1; name.EndsWith("levels") && i <= 10; i++) {
			GameObject level = new GameObject(name.Replace("levels", "") + "Level" + i);
			level.transform.SetParent(made.transform);
			Button button = level.AddComponent<Button>();
			button.interactable = false;
			buttons.Add(button);
		}
		return made;
	}

	// A line is a button press ("LevelClick PLevel3"), "Escape", "load NAME" or empty; then the
	// script's Update runs and the scene that was asked for opens.
	public static void Frame(string line){
		string[] words = line.Split(' ', 2);
		if (line == "Escape") {
			Input.held.Add(KeyCode.Escape);
		} else if (words[0] == "load") {
			Application.LoadLevel(words[1]);
		} else if (line != "") {
			root.SendMessage(words[0], words.Length > 1 ? words[1] : null);
		}
		root.SendMessage("Update", null, SendMessageOptions.DontRequireReceiver);
		Input.held.Clear();
		if (Application.levelAsked != null) {
			string next = Application.levelAsked;
			Application.levelAsked = null;
			Open(next);
		}
	}

	public static IEnumerable<string> Shown(){
		return objects.Where(o => o.activeSelf).Select(o => o.name);
	}

	public static IEnumerable<string> Pressable(){
		return buttons.Where(b => b.interactable).Select(b => b.gameObject.name);
	}

	static void Print(){
		Console.WriteLine("scene: " + scene);
		Console.WriteLine("shown: " + string.Join(" ", Shown()));
		Console.WriteLine("pressable: " + string.Join(" ", Pressable()));
		Console.WriteLine("sound: " + (AudioListener.pause ? "paused" : "playing") + ", volume " + AudioListener.volume);
		Console.WriteLine("prefs: " + string.Join(" ", PlayerPrefs.stored.Select(p => p.Key + "=" + p.Value)));
		Console.WriteLine();
	}
}
