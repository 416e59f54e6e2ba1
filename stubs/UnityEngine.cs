// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement), not Unity itself:
// only the members the game's scripts call, plus the host side (Engine, SceneManager.buildList/builder) that
// builds scenes and steps frames. No physics, rendering, input or sound: those are the host's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		public static T FindObjectOfType<T>() where T : Component { return FindObjectsOfType<T>().FirstOrDefault(); }

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public GameObject gameObject { get { return this; } }

		public void SetActive(bool value) { activeSelf = value; }

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T GetComponentInChildren<T>() where T : Component
		{
			// Looks into inactive objects too, while Unity's GetComponentInChildren without
			// includeInactive skips components on inactive objects.
			return GetComponent<T>() ?? transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>
		/// Awake here waits for Engine.Frame's pass over new behaviours, while Unity runs Awake
		/// inside AddComponent when the object is active.
		/// </summary>
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.name = name;
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b) Engine.fresh.Add(b);
			return c;
		}

		/// <summary>
		/// An undefined tag gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Timer timer = new Engine.Timer { owner = this, routine = routine };
			if (Engine.Step(timer)) Engine.timers.Add(timer);
		}

		public void StopCoroutine(IEnumerator routine) { Engine.timers.RemoveAll(t => t.routine == routine); }

		public void Invoke(string methodName, float time) { Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, wait = time }); }

		public static void print(object message) { Debug.Log(message); }
	}

	// The host side: what Unity's player loop does, for the start and the tests.
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> fresh = new List<MonoBehaviour>();
		internal static List<Timer> timers = new List<Timer>();
		static List<MonoBehaviour> live = new List<MonoBehaviour>();
		internal static float frameTime;

		internal class Timer
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public string method;
			public float wait;
		}

		// One frame of the given length: a scene load asked for, Awake and Start of new behaviours,
		// Update, coroutines and Invokes by scaled time, LateUpdate.
		public static void Frame(float seconds)
		{
			frameTime = seconds;
			if (SceneManager.requested >= 0)
			{
				objects.ForEach(g => { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); });
				objects.Clear(); fresh.Clear(); live.Clear(); timers.Clear();
				SceneManager.active = SceneManager.requested;
				SceneManager.requested = -1;
				SceneManager.builder(SceneManager.buildList[SceneManager.active]);
			}
			while (fresh.Count > 0)
			{
				List<MonoBehaviour> born = fresh.ToList();
				fresh.Clear();
				live.AddRange(born);
				born.ForEach(b => Send(b, "Awake"));
				born.ForEach(b => Send(b, "Start"));
			}
			Send("Update");
			foreach (Timer t in timers.ToList())
			{
				if (!timers.Contains(t) || !Running(t.owner)) continue;
				t.wait -= Time.deltaTime;
				if (t.wait > 0.0001f) continue;
				if (t.method != null) { timers.Remove(t); Send(t.owner, t.method); }
				else if (!Step(t)) timers.Remove(t);
			}
			Send("LateUpdate");
		}

		internal static bool Step(Timer t)
		{
			if (!t.routine.MoveNext()) return false;
			t.wait = t.routine.Current is WaitForSeconds w ? w.seconds : 0;
			return true;
		}

		static bool Running(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static void Send(string message) { foreach (MonoBehaviour b in live.ToList()) if (Running(b)) Send(b, message); }

		static void Send(MonoBehaviour b, string message)
		{
			MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			try { m?.Invoke(b, null); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion rotation;
		public Vector3 localScale = Vector3.one;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 position
		{
			// World position only adds the parent's position, while Unity also applies the
			// parent's rotation and scale.
			get { return parent ? parent.position + localPosition : localPosition; }
			set { localPosition = parent ? value - parent.position : value; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			// Keeps localPosition, so the world position moves to parent plus offset, while
			// Unity's parent setter keeps the world position instead.
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }
	}

	public class RectTransform : Component
	{
		public Vector2 anchorMin;
		public Vector2 anchorMax;
	}

	public enum RigidbodyConstraints { None, FreezePosition }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		public Vector3 velocity;
	}

	public enum CameraClearFlags { Skybox, Color }

	public class Camera : Behaviour
	{
		public CameraClearFlags clearFlags;
		public Color backgroundColor;
		/// <summary>
		/// Any Camera on an active object counts here, while Unity's Camera.main takes only an
		/// enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		/// <summary>
		/// isPlaying stays true once set here, while in Unity it turns false when playback ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class Sprite : Object { }

	public struct Color
	{
		public float r, g, b, a;
		public static Color black { get { return new Color { a = 1 }; } }
	}

	public struct Quaternion { }

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public static class Mathf
	{
		public static float Round(float f) { return (float)Math.Round(f); }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get { return Engine.frameTime * timeScale; } }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for this process, while Unity keeps PlayerPrefs on disk
		/// between runs.
		/// </summary>
		public static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Application
	{
		/// <summary>
		/// Only logs the address, while Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class HideInInspector : Attribute { }
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Slider : Behaviour
	{
		float current;
		float max = 1;
		public float minValue;
		public float value { get { return current; } set { current = Math.Clamp(value, minValue, max); } }
		public float maxValue { get { return max; } set { max = value; this.value = current; } }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static string[] buildList = new string[0];
		public static Action<string> builder;
		internal static int active;
		public static int requested = -1;

		public static Scene GetActiveScene() { return new Scene { name = buildList[active] }; }
		public static void LoadScene(int sceneBuildIndex) { requested = sceneBuildIndex; }
		public static void LoadSceneAsync(int sceneBuildIndex) { requested = sceneBuildIndex; }
	}
}
