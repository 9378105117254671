// Stand-in for the Unity engine (namespaces UnityEngine and UnityEngine.UI), which can't run here:
// only the members that the scripts and the start call, doing the engine's plain work in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public enum KeyCode { Escape = 27 }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class AudioClip {
	}

	public class WaitForSeconds {
		// Only marks the wait: a coroutine here runs to its end at once.
		public WaitForSeconds(float seconds){
		}
	}

	public class GameObject {
		public string name;
		public bool activeSelf = true;
		public Transform transform;
		List<Component> components = new List<Component>();

		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public void SetActive(bool value){
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component component in components) {
				if (component is T found) {
					return found;
				}
			}
			return null;
		}

		// Calls the method of that name on each component that has one, as the engine does.
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver){
			bool received = false;
			foreach (Component component in components) {
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null) {
					method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
					received = true;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Console.WriteLine("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component {
		public GameObject gameObject;

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component {
		List<Transform> children = new List<Transform>();

		public Transform GetChild(int index){
			return children[index];
		}

		public void SetParent(Transform parent){
			parent.children.Add(this);
		}
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine(IEnumerator routine){
			while (routine.MoveNext()) {
			}
		}
	}

	public static class PlayerPrefs {
		// Not the engine's: lets the start list what is stored.
		public static readonly SortedDictionary<string, object> stored = new SortedDictionary<string, object>();

		static T Get<T>(string key, T missing){
			return stored.TryGetValue(key, out object value) && value is T found ? found : missing;
		}

		public static int GetInt(string key){
			return Get(key, 0);
		}

		public static float GetFloat(string key){
			return Get(key, 0f);
		}

		public static string GetString(string key){
			return Get(key, "");
		}

		public static void SetInt(string key, int value){
			stored[key] = value;
		}

		public static void SetFloat(string key, float value){
			stored[key] = value;
		}

		public static void SetString(string key, string value){
			stored[key] = value;
		}

		public static void DeleteAll(){
			stored.Clear();
		}
	}

	public static class Input {
		// Not the engine's: the keys that the start holds down for this frame.
		public static readonly List<KeyCode> held = new List<KeyCode>();

		public static bool GetKey(KeyCode key){
			return held.Contains(key);
		}
	}

	public static class Application {
		// Not the engine's: what the start carries out at the end of the frame.
		public static string levelAsked;
		public static bool quitAsked;

		public static void LoadLevel(string name){
			levelAsked = name;
		}

		public static void OpenURL(string url){
			Console.WriteLine("OpenURL " + url);
		}

		public static void Quit(){
			quitAsked = true;
		}
	}

	public static class AudioListener {
		public static bool pause;
		public static float volume = 1f;
	}
}

namespace UnityEngine.UI {

	public class Button : MonoBehaviour {
		public bool interactable = true;
	}
}
