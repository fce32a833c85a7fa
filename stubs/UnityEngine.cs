// Stand-in for the Unity engine, which these machines lack: only the members that src/ and example/
// call, enough to run the game's scripts in a console. Engine plays the host: scenes, frames, messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
#pragma warning disable 660, 661

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || Dead(a) && Dead(b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static void Destroy(Object o)
		{
			// Destruction takes effect at once here, whereas Unity delays it until the end of the
			// current frame.
			o.destroyed = true;
			if (o is GameObject g) { Engine.objects.Remove(g); g.components.ForEach(c => c.destroyed = true); }
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new();
		public Transform transform;
		public bool activeInHierarchy { get; private set; } = true;

		public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); Engine.objects.Add(this); }
		public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this, name = name }; components.Add(c); return c; }
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public void SetActive(bool value) => activeInHierarchy = value;
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public override string ToString() => GetType().Name;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public static void print(object message) => Console.WriteLine(message);
		public void Invoke(string method, float time) => InvokeRepeating(method, time, 0);
		public void InvokeRepeating(string method, float time, float repeatRate) => Engine.invokes.Add((this, method, Engine.time + time, repeatRate));
		public void CancelInvoke(string method) => Engine.invokes.RemoveAll(i => i.b == this && i.method == method);
		/// <summary>
		/// Each later step of the routine runs once per frame whatever it yields, whereas Unity
		/// waits on yield instructions such as WaitForSeconds; Unity's StartCoroutine also returns
		/// a Coroutine, and this one returns nothing.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { if (routine.MoveNext()) Engine.coroutines.Add((this, routine)); }
	}

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 up => new(0, 1, 0);
		public static Vector3 operator *(Vector3 v, float f) => new(v.x * f, v.y * f, v.z * f);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public record struct Rect(float x, float y, float width, float height)
	{
		public override string ToString() => $"({x}, {y}, {width}, {height})";
	}

	public class Transform : Component
	{
		public Vector3 position, eulerAngles;

		public void Rotate(Vector3 angles) => eulerAngles = new(eulerAngles.x + angles.x, eulerAngles.y + angles.y, eulerAngles.z + angles.z);

		public void LookAt(Transform target)
		{
			float x = target.position.x - position.x, y = target.position.y - position.y, z = target.position.z - position.z;
			// Angles stay signed here, such as -45, while Unity's eulerAngles reports them between
			// 0 and 360, where the same pitch reads 315.
			eulerAngles = new((float)(-Math.Atan2(y, Math.Sqrt(x * x + z * z)) * 180 / Math.PI), (float)(Math.Atan2(x, z) * 180 / Math.PI), 0);
		}

		public override string ToString() => "rotation " + eulerAngles;
	}

	public class Camera : Component
	{
		public Rect rect = new(0, 0, 1, 1);
		public override string ToString() => "Camera viewport " + rect;
	}

	public class GUIText : Component { }

	public class AudioClip : Object { }

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip) => Console.WriteLine($"plays {clip.name} at volume {AudioListener.volume}");
		public void Stop() => Console.WriteLine("audio stopped");
	}

	public static class Random
	{
		static readonly System.Random random = new();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Time
	{
		/// <summary>
		/// A fixed step of 0.125 seconds per frame, unlike Unity, where deltaTime varies from frame
		/// to frame.
		/// </summary>
		public const float deltaTime = 0.125f;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static string key;
		internal static Vector3? touch;
		public static bool GetKeyUp(string name) => key == name;
		public static bool GetKeyDown(KeyCode code) => key == code.ToString().ToLowerInvariant();
	}

	public static class GUI
	{
		/// <summary>
		/// The label is ignored and nothing is drawn: the result is true on any frame whose typed
		/// touch lies inside the rectangle, edges included, whereas Unity's button draws itself and
		/// reacts to real pointer events.
		/// </summary>
		public static bool Button(Rect r, string text) => Input.touch is Vector3 p && p.x >= r.x && p.x <= r.x + r.width && p.y >= r.y && p.y <= r.y + r.height;
	}

	public static class PlayerPrefs
	{
		public static string path = "PlayerPrefs.txt";

		static Dictionary<string, string> Read() => File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new();
		static string Get(string key) => Read().GetValueOrDefault(key);
		static void Set(string key, IFormattable value)
		{
			var prefs = Read();
			prefs[key] = value.ToString(null, CultureInfo.InvariantCulture);
			File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
		}

		public static int GetInt(string key, int defaultValue = 0) => Get(key) is string v ? int.Parse(v) : defaultValue;
		public static float GetFloat(string key, float defaultValue) => Get(key) is string v ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum ScreenOrientation { LandscapeLeft }

	public static class Screen
	{
		public static int sleepTimeout;
		public static ScreenOrientation? orientation;
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public class AsyncOperation
	{
		public float progress;
		public bool isDone;
	}

	public static class Application
	{
		public static RuntimePlatform platform;
		public static string identifier;
		public static int loadedLevel => Engine.scene;

		public static void LoadLevel(int index) => Engine.Schedule(index, null);
		public static AsyncOperation LoadLevelAsync(int index) => Engine.Schedule(index, new AsyncOperation());
		public static void OpenURL(string url) => Console.WriteLine("opens " + url);
		public static void Quit() { Console.WriteLine("game quit"); Engine.quit = true; }
	}

	/// <summary>
	/// The host: scenes in build order, the loaded scene's objects, and one Frame() at a time.
	/// </summary>
	public static class Engine
	{
		static Action[] scenes;
		static int next;
		static AsyncOperation loading;
		internal static int scene;
		internal static float time;
		internal static bool quit;
		internal static List<GameObject> objects = new();
		internal static List<(MonoBehaviour b, string method, float due, float repeat)> invokes = new();
		internal static List<(MonoBehaviour b, IEnumerator routine)> coroutines = new();

		public static void Launch(params Action[] buildOrder) { scenes = buildOrder; quit = false; Load(0); }

		internal static AsyncOperation Schedule(int index, AsyncOperation operation) { next = index; return loading = operation; }

		internal static IEnumerable<MonoBehaviour> Behaviours() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		static void Call(MonoBehaviour b, string method) => b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null);

		static void Load(int index)
		{
			objects.ToList().ForEach(Object.Destroy);
			invokes.Clear();
			coroutines.Clear();
			next = -1;
			scene = index;
			scenes[index]();
			foreach (var b in Behaviours()) Call(b, "Awake");
		}

		public static void Frame()
		{
			time += Time.deltaTime;
			if (next >= 0 && loading?.progress < 0.9f)
				loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
			else if (next >= 0)
			{
				if (loading != null) loading.isDone = true;
				Load(next);
			}
			var running = coroutines.ToList();
			foreach (var b in Behaviours()) if (b != null && !b.started) { b.started = true; Call(b, "Start"); }
			foreach (var b in Behaviours()) if (b != null) Call(b, "Update");
			foreach (var b in Behaviours()) if (b != null) Call(b, "OnGUI");
			foreach (var i in invokes.ToList().Where(i => i.due <= time && invokes.Remove(i)))
			{
				if (i.repeat > 0) invokes.Add(i with { due = i.due + i.repeat });
				if (i.b != null) Call(i.b, i.method);
			}
			foreach (var c in running) if (c.b != null && coroutines.Contains(c) && !c.routine.MoveNext()) coroutines.Remove(c);
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public float fillAmount;
		public override string ToString() => "Image fill " + fillAmount;
	}

	public class Text : Component
	{
		public string text;
		public override string ToString() => $"Text \"{text}\"";
	}
}
