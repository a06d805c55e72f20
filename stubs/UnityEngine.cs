// Stand-in for the Unity engine: only the parts that the game's scripts and the example call.
// No rendering, physics or audio: scenes are built in code by the host, a frame runs the
// scripts' Start, Update, Invoke and coroutine steps, and what the engine would show or play is
// printed. Engine is the host's side: scene builders, frames and the loaded scene's objects.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static implicit operator bool(Object o) => o is not null;
	}

	public class GameObject : Object
	{
		public readonly Transform transform;
		internal readonly List<Component> components = new();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy)
				Broadcast(value ? "OnEnable" : "OnDisable");
		}

		// Runs the message on this object's behaviours and on those of its active children.
		internal void Broadcast(string message)
		{
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour b)
					Engine.Call(b, message);
			foreach (var child in transform.children.ToArray())
				if (child.gameObject.activeSelf)
					child.gameObject.Broadcast(message);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			if (c is MonoBehaviour b)
			{
				Engine.starting.Add(b);
				Engine.Call(b, "Awake");
				if (activeInHierarchy)
					Engine.Call(b, "OnEnable");
			}
			return c;
		}

		// Only active objects are found, as in the engine.
		public static GameObject Find(string name) =>
			Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		// The first component of that type on an active object of the loaded scene.
		public static Component FindObjectOfType(Type type) =>
			Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
	}

	public class MonoBehaviour : Component
	{
		// Calls the script's method of that name after that many seconds of scaled time.
		public void Invoke(string methodName, float time) =>
			Engine.Later(time, () => Engine.Call(this, methodName));

		public void StartCoroutine(string methodName) =>
			Engine.Step((IEnumerator)Engine.Call(this, methodName));
	}

	public class Transform : Component
	{
		public Vector3 position;
		internal readonly List<Transform> children = new();
		Transform parentTransform;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString() => $"({x}, {y}, {z})";
	}

	// Saved values live for the whole run, across scene loads.
	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, int> saved = new();

		public static int GetInt(string key, int defaultValue = 0) => saved.TryGetValue(key, out int value) ? value : defaultValue;

		public static void SetInt(string key, int value) => saved[key] = value;

		public static void DeleteAll() => saved.Clear();
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine("Log: " + message);
	}

	public static class Time
	{
		public static float timeScale = 1;
	}

	public static class Application
	{
		public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);

		public static void Quit()
		{
			Console.WriteLine("Quit");
			Engine.quit = true;
		}
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		static HashSet<KeyCode> pressed = new(), down = new();

		public static bool GetKeyDown(KeyCode key) => down.Contains(key);

		// The host presses a key; it is down during the next frame only.
		public static void Press(KeyCode key) => pressed.Add(key);

		internal static void NextFrame()
		{
			down = pressed;
			pressed = new();
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class AudioSource : Component
	{
		public void Play() => Console.WriteLine("Sound: " + gameObject.name);
	}

	public static class Engine
	{
		public static readonly Dictionary<int, Action> scenes = new();
		public static readonly List<GameObject> objects = new();
		public static bool quit;
		internal static readonly List<MonoBehaviour> starting = new();
		static readonly List<(double due, Action run)> timers = new();
		static double time;
		internal static int sceneToLoad = -1;

		internal static object Call(MonoBehaviour b, string method) =>
			b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);

		internal static void Later(float seconds, Action run) => timers.Add((time + seconds, run));

		// Runs a coroutine up to its next yield, and resumes it when its wait is over.
		internal static void Step(IEnumerator routine)
		{
			if (routine.MoveNext())
				Later(routine.Current is WaitForSeconds wait ? wait.seconds : 0, () => Step(routine));
		}

		// One frame of that many seconds: a requested scene load, due Starts, Updates, then due
		// Invoke calls and coroutine steps, counted in scaled time.
		public static void Frame(float seconds)
		{
			if (sceneToLoad >= 0)
			{
				foreach (var o in objects.ToArray())
					if (o.transform.parent == null && o.activeInHierarchy)
						o.Broadcast("OnDisable");
				objects.Clear();
				starting.Clear();
				timers.Clear();
				int index = sceneToLoad;
				sceneToLoad = -1;
				scenes[index]();
			}
			Input.NextFrame();
			foreach (var b in starting.ToArray())
				if (b.gameObject.activeInHierarchy)
				{
					starting.Remove(b);
					Call(b, "Start");
				}
			foreach (var o in objects.ToArray())
				if (o.activeInHierarchy)
					foreach (var c in o.components.ToArray())
						if (c is MonoBehaviour b && !starting.Contains(b))
							Call(b, "Update");
			time += seconds * Time.timeScale;
			foreach (var t in timers.ToArray())
				if (t.due <= time)
				{
					timers.Remove(t);
					t.run();
				}
		}
	}
}

namespace UnityEngine.UI
{
	public class Button : Component
	{
		public bool interactable = true;
	}

	public class Scrollbar : Component
	{
		public float value;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// The load happens at the start of the next frame, with the builder the host registered.
		public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
	}
}
