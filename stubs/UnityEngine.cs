// A stand-in for the Unity engine (Unity 4 API), the host of these scripts: only what they call. Engine.Frame
// runs a frame; with no renderer, sound or browser, GUI, AudioSource and Application record what is asked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object {
	internal bool destroyed;
	public virtual string name { get; set; }
	/// <summary>
	/// Only this conversion treats a destroyed object as gone; Unity also overloads == so that a
	/// destroyed object equals null.
	/// </summary>
	public static implicit operator bool (Object o) => o != null && !o.destroyed;
	public static void Destroy (Object obj, float t = 0f) => Engine.doomed.Add((obj, Time.time + t));
	/// <summary>
	/// Only a GameObject can be copied here, and only shallowly; Unity also accepts a component and
	/// copies child objects.
	/// </summary>
	public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
		GameObject g = (GameObject)original.MemberwiseClone();
		g.name += "(Clone)";
		g.parts = g.parts.Select(p => { Component c = (Component)p.MemberwiseClone(); c.gameObject = g; return c; }).ToList();
		g.transform = g.GetComponent<Transform>();
		g.transform.position = position;
		g.transform.rotation = rotation;
		GameObject.scene.Add(g);
		return g;
	}
}

public class GameObject : Object {
	public static List<GameObject> scene = new();
	internal List<Component> parts = new();
	public bool activeSelf = true;
	public int layer;
	public Transform transform;
	public GameObject (string name) { this.name = name; transform = AddComponent<Transform>(); scene.Add(this); }
	public static GameObject Find (string name) => scene.Find(g => g.activeSelf && g.name == name);
	public T AddComponent<T> () where T : Component, new() { T c = new() { gameObject = this }; parts.Add(c); return c; }
	public T GetComponent<T> () where T : Component => parts.OfType<T>().FirstOrDefault();
	public void SetActive (bool value) => activeSelf = value;
}

public class Component : Object {
	public GameObject gameObject;
	public bool enabled = true;
	public Transform transform => gameObject.transform;
	public override string name { get => gameObject.name; set => gameObject.name = value; }
	public T GetComponent<T> () where T : Component => gameObject.GetComponent<T>();
	public GUIText guiText => GetComponent<GUIText>();
	public AudioSource audio => GetComponent<AudioSource>();
	public Collider collider => GetComponent<Collider>();
	public Rigidbody rigidbody => GetComponent<Rigidbody>();
}

public class MonoBehaviour : Component {
	internal bool awoke, started;
	/// <summary>
	/// Finds only non-public methods, so a public Update or Start is never called here; Unity calls
	/// them at any access.
	/// </summary>
	internal object Call (string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
	public void StartCoroutine (string methodName) {
		IEnumerator e = Run((IEnumerator)Call(methodName));
		if (e.MoveNext()) Engine.routines.Add((this, e));
	}
	public void StopAllCoroutines () => Engine.routines.RemoveAll(r => r.b == this);
	static IEnumerator Run (IEnumerator e) {
		while (e.MoveNext()) {
			// Any yield but WaitForSeconds waits one frame here; Unity would also wait on a nested
			// coroutine.
			float until = Time.time + (e.Current is WaitForSeconds w ? w.seconds : 0f);
			do yield return null; while (Time.time < until);
		}
	}
}

public class WaitForSeconds {
	public float seconds;
	public WaitForSeconds (float seconds) { this.seconds = seconds; }
}

public static class Engine {
	internal static List<(MonoBehaviour b, IEnumerator e)> routines = new();
	internal static List<(Object o, float t)> doomed = new();

	public static void Reset () {
		GameObject.scene.Clear(); routines.Clear(); doomed.Clear(); Application.asked.Clear();
		Time.time = 0f; Time.frameCount = 0; Time.timeScale = 1f;
		Application.isWebPlayer = false; Application.srcValue = Application.absoluteURL = "";
	}

	public static void Frame (float seconds, params KeyCode[] keys) {
		Time.deltaTime = seconds * Time.timeScale; Time.time += Time.deltaTime; Time.frameCount++;
		Input.down = keys; GUI.drawn.Clear();
		var waiting = routines.ToArray();
		// Awake needs enabled here; Unity also calls Awake on disabled scripts of active objects.
		Each("Awake", b => !b.awoke && (b.awoke = true));
		Each("Start", b => !b.started && (b.started = true));
		Each("Update", b => b.started);
		foreach (var r in waiting) if (routines.Contains(r) && !r.e.MoveNext()) routines.Remove(r);
		// OnGUI runs once per frame here; Unity calls it once per GUI event, layout and repaint at
		// least.
		Each("OnGUI", b => b.started);
		foreach (var d in doomed.ToArray()) if (d.t <= Time.time) { doomed.Remove(d); Kill(d.o); }
	}

	static void Each (string message, Func<MonoBehaviour, bool> when) {
		foreach (var b in GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.parts).OfType<MonoBehaviour>().ToArray())
			if (b.enabled && when(b)) b.Call(message);
	}

	static void Kill (Object o) {
		// Destroying a GameObject marks only the object itself, so its components still test true
		// here, unlike Unity.
		if (o is Component c) c.gameObject.parts.Remove(c); else GameObject.scene.Remove((GameObject)o);
		o.destroyed = true;
		routines.RemoveAll(r => r.b == o || r.b.gameObject == o);
	}
}

public class Transform : Component {
	public Vector3 position, eulerAngles, localScale = new(1, 1, 1);
	public Quaternion rotation;
	/// <summary>
	/// Only eulerAngles changes here; Unity also updates rotation.
	/// </summary>
	public void Rotate (Vector3 eulers) => eulerAngles += eulers;
}

public struct Quaternion { }

public struct Vector3 {
	public float x, y, z;
	public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static readonly Vector3 zero = new(), right = new(1, 0, 0), left = new(-1, 0, 0), back = new(0, 0, -1), forward = new(0, 0, 1);
	public static Vector3 operator + (Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator - (Vector3 a, Vector3 b) => a + b * -1f;
	public static Vector3 operator * (Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
	public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	public static float Distance (Vector3 a, Vector3 b) => MathF.Sqrt(Dot(a - b, a - b));
	public override string ToString () => $"({x:F1}, {y:F1}, {z:F1})";
}

public struct Color {
	public float r, g, b, a;
	public Color (float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static readonly Color white = new(1, 1, 1), black = new(0, 0, 0), red = new(1, 0, 0), yellow = new(1, 0.92f, 0.016f), green = new(0, 1, 0);
	public static Color Lerp (Color x, Color y, float t) => new(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
	public override string ToString () => $"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})";
}

public struct Rect { public Rect (float x, float y, float width, float height) { } }

public struct RaycastHit { public Transform transform; public float distance; }

public static class Mathf {
	public static int Clamp (int value, int min, int max) => Math.Clamp(value, min, max);
	public static float PingPong (float t, float length) => length - Math.Abs(t % (length * 2f) - length);
}

public static class Random {
	static System.Random random = new();
	public static float Range (float min, float max) => min + (float)random.NextDouble() * (max - min);
	public static int Range (int min, int max) => random.Next(min, max);
	public static Vector3 insideUnitSphere { get { Vector3 v; do v = new(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (Vector3.Dot(v, v) > 1f); return v; } }
}

public static class Time { public static float deltaTime, time, timeScale = 1f; public static int frameCount; }

public static class Screen { public static int width = 1024, height = 768; }

public enum KeyCode { None, Alpha0 }

public static class Input {
	internal static KeyCode[] down = { };
	public static bool GetKeyDown (KeyCode key) => down.Contains(key);
}

public enum TextAnchor { UpperLeft, UpperRight }

public class Texture2D : Object { }

public class Font : Object { }

public class SpriteRenderer : Component { public Color color = Color.white; }

public class GUIText : Component { public string text = ""; public Color color = Color.white; public Font font; public int fontSize; public TextAnchor anchor; }

public static class GUI {
	public static Color color = Color.white;
	public static int depth;
	public static List<(Texture2D texture, Color color)> drawn = new();
	public static void DrawTexture (Rect position, Texture2D image) => drawn.Add((image, color));
}

public class AudioSource : Component { public bool played; public void Play () => played = true; }

public class Collider : Component { public float radius = 0.5f; }

public class Rigidbody : Component {
	// This body's sphere swept along direction to the nearest enabled collider.
	public bool SweepTest (Vector3 direction, out RaycastHit hitInfo, float distance) {
		hitInfo = new() { distance = distance };
		foreach (GameObject g in GameObject.scene) {
			Collider c = g.GetComponent<Collider>();
			if (g == gameObject || !g.activeSelf || !c || !c.enabled) continue;
			Vector3 m = transform.position - g.transform.position;
			// Both colliders are treated as spheres of their radius here; Unity sweeps the body's
			// real collider shapes.
			float b = Vector3.Dot(m, direction), r = collider.radius + c.radius, s = -b - MathF.Sqrt(b * b - Vector3.Dot(m, m) + r * r);
			if (s >= 0f && s <= hitInfo.distance) hitInfo = new() { transform = g.transform, distance = s };
		}
		return hitInfo.transform;
	}
}

public static class Application {
	public static bool isWebPlayer;
	public static string srcValue = "", absoluteURL = "";
	public static List<string> asked = new();
	public static void OpenURL (string url) => Ask("OpenURL " + url);
	public static void LoadLevel (int index) => Ask("LoadLevel " + index);
	static void Ask (string what) { Console.WriteLine(what); asked.Add(what); }
}
