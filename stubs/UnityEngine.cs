// A stand-in for the Unity engine, which is not rebuilt here: only the members that the game's
// scripts, its framework and the host call, and a frame loop that sends Unity's messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public struct Vector2 {
	public float x, y;
	public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	public static implicit operator Vector2(Vector3 v) => new Vector2 { x = v.x, y = v.y };
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
}

public struct Rect { public float width; }
public struct Color { public float a; }
public enum KeyCode { Escape }

public class Object {
	public string name;
	public static T[] FindObjectsOfType<T>() => GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
}

public class GameObject : Object {
	public static List<GameObject> scene = new();
	public List<Component> components = new();
	public Transform transform;
	public bool active = true;

	public GameObject(string name) {
		this.name = name;
		scene.Add(this);
		transform = AddComponent<Transform>();
	}

	public T AddComponent<T>() where T : Component, new() {
		T component = new T { gameObject = this };
		components.Add(component);
		return component;
	}

	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
	public T GetComponentInChildren<T>() where T : class => GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
	public void SetActive(bool value) => active = value;
	public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
	public Renderer renderer => GetComponent<Renderer>();
	public Collider2D collider2D => GetComponent<Collider2D>();
	public static GameObject Find(string name) => scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public Renderer renderer => gameObject.renderer;
	public Collider2D collider2D => gameObject.collider2D;
	public AudioSource audio => GetComponent<AudioSource>();
	public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component {
	public Vector3 position, localScale = new Vector3(1, 1, 1);
	public Transform parent;
	public List<Transform> children = new();
	public void SetParent(Transform value) => (parent = value).children.Add(this);
	public Transform GetChild(int index) => children[index];
}

public class Behaviour : Component { public bool enabled = true; }
public class Collider2D : Behaviour { }
public class Renderer : Component { public bool enabled = true; public string sortingLayerName; public int sortingOrder; }
/// <summary>
/// The color's alpha starts at 0 here, while a Unity SpriteRenderer starts white and opaque.
/// </summary>
public class SpriteRenderer : Renderer { public Sprite sprite; public Color color; }
public class TextMesh : Component { public string text; }
public class Sprite : Object { }
public class TextAsset : Object { public string text; }

/// <summary>
/// Play only counts calls here; no sound is made.
/// </summary>
public class AudioSource : Behaviour { public int plays; public void Play() => plays++; }
public class ParticleSystem : Component { public int plays; public void Play() => plays++; }

public class Camera : Behaviour {
	public float orthographicSize = 5, aspect = 0.5625f;
	/// <summary>
	/// Here the first active Camera counts as main, with no MainCamera tag check as in Unity.
	/// </summary>
	public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault();
}

public class MonoBehaviour : Behaviour {
	internal bool started;
	public void Invoke(string methodName, float time) => Application.invokes.Add((this, methodName, Time.time + time));
}

public static class Time { public static float time; }

public static class Input {
	// The back key, down for the next frame.
	public static bool back;
	/// <summary>
	/// Any key reads the back flag here, whereas Unity checks the given key.
	/// </summary>
	public static bool GetKeyDown(KeyCode key) => back;

	public static bool Click(GameObject target) {
		if (target?.collider2D?.enabled != true || !target.activeInHierarchy) return false;
		foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList()) {
			Application.Send(b, "OnMouseDown");
			Application.Send(b, "OnMouseUpAsButton");
		}
		return true;
	}
}

public static class PlayerPrefs {
	/// <summary>
	/// Values live only in memory here, unlike Unity, which saves them between runs.
	/// </summary>
	static Dictionary<string, int> values = new();
	public static int GetInt(string key, int defaultValue = 0) => values.GetValueOrDefault(key, defaultValue);
	public static void SetInt(string key, int value) => values[key] = value;
}

public static class Resources {
	/// <summary>
	/// Reads .png or .txt files beside the program here and ignores the type argument.
	/// </summary>
	public static Object Load(string path, Type type = null) {
		string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
		if (File.Exists(file + ".png")) return new Sprite { name = Path.GetFileName(path) };
		return File.Exists(file + ".txt") ? new TextAsset { text = File.ReadAllText(file + ".txt") } : null;
	}
}

public static class Application {
	public static string loadedLevelName, openedURL;
	// The host's scene builder.
	public static Action<string> build;
	internal static List<(MonoBehaviour target, string method, float time)> invokes = new();
	static string nextLevel;

	public static void LoadLevel(string name) => nextLevel = name;

	/// <summary>
	/// Prints the address instead of opening it.
	/// </summary>
	public static void OpenURL(string url) => Console.WriteLine("OpenURL " + (openedURL = url));

	// The picture lists the objects shown.
	public static void CaptureScreenshot(string filename) => File.WriteAllLines(filename, GameObject.scene.Where(g => g.activeInHierarchy && g.renderer?.enabled == true).Select(g => g.name));

	public static void Frame() {
		MonoBehaviour[] live = Object.FindObjectsOfType<MonoBehaviour>(), fresh = live.Where(b => !b.started).ToArray();
		foreach (MonoBehaviour b in fresh) {
			b.started = true;
			Send(b, "Awake");
		}
		foreach (MonoBehaviour b in fresh) Send(b, "Start");
		foreach (string message in new[] { "FixedUpdate", "Update" })
			foreach (MonoBehaviour b in live.Where(b => b.enabled && b.gameObject.activeInHierarchy)) Send(b, message);
		Input.back = false;
		Time.time += 0.02f;
		foreach (var due in invokes.Where(i => i.time <= Time.time).ToList()) {
			invokes.Remove(due);
			if (due.target.gameObject.activeInHierarchy) Send(due.target, due.method);
		}
		if (nextLevel == null) return;
		foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>()) if (b.started) Send(b, "OnDestroy");
		GameObject.scene.Clear();
		invokes.Clear();
		loadedLevelName = nextLevel;
		nextLevel = null;
		build(loadedLevelName);
	}

	internal static void Send(object target, string message) {
		for (Type type = target.GetType(); type != null; type = type.BaseType) {
			MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
			if (method != null) {
				method.Invoke(target, null);
				return;
			}
		}
	}
}
}
