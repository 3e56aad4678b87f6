// Stand-in for the Unity engine: only the members the game's scripts use, and the frame loop (Engine)
// that Unity itself runs. Nothing is drawn or heard; objects, messages, time and saved prefs are real.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// Like Unity's objects, true as a bool until destroyed.
		public static implicit operator bool (Object obj)
		{
			return (object)obj != null && !obj.destroyed;
		}

		public static void Destroy (Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject gameObject)
			{
				Engine.objects.Remove (gameObject);
				foreach (GameObject child in Engine.objects.Where (o => o.transform.parent == gameObject.transform).ToList ())
				{
					Destroy (child);
				}
			}
			else if (obj is Component component)
			{
				component.gameObject.components.Remove (component);
			}
		}

		// The components of that type on active objects.
		public static T[] FindObjectsOfType<T> () where T : Component
		{
			return Engine.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ()).ToArray ();
		}

		// Only one scene is ever loaded here, so every object already outlives a load.
		public static void DontDestroyOnLoad (Object target)
		{
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();

		public Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name)
		{
			this.name = name;
			// UI and scene objects alike get a RectTransform, so either kind can be wired.
			transform = AddComponent<RectTransform> ();
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		// Objects that turn active in the scene get Awake (the first time) and OnEnable.
		public void SetActive (bool value)
		{
			List<GameObject> wasActive = Engine.objects.Where (o => o.activeInHierarchy).ToList ();
			activeSelf = value;
			if (Engine.loaded)
			{
				Engine.Enable (Engine.objects.Where (o => o.activeInHierarchy).Except (wasActive).ToList ());
			}
		}

		// Finds an active object by name, as Unity does.
		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component component in components.ToList ())
			{
				received |= Engine.Call (component, methodName, value);
			}

			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.Log ("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public AudioSource audio
		{
			get { return GetComponent<AudioSource> (); }
		}

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		public void SendMessage (string methodName)
		{
			gameObject.SendMessage (methodName);
		}
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Resume (routine);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Transform parent;
	}

	public class RectTransform : Transform
	{
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator * (Vector3 v, float d)
		{
			return new Vector3 (v.x * d, v.y * d, v.z * d);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf
	{
		public static float Clamp01 (float value)
		{
			return Math.Clamp (value, 0f, 1f);
		}
	}

	public static class Time
	{
		public static float time;
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random ();

		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public static class Application
	{
		public static int targetFrameRate;

		// No other scene is built here: loading one is only told.
		public static void LoadLevel (string name)
		{
			Debug.Log ("Loading level " + name);
		}

		public static void LoadLevelAsync (string name)
		{
			Debug.Log ("Loading level " + name + " in the background");
		}

		public static void OpenURL (string url)
		{
			Debug.Log ("Opening " + url);
		}

		public static void Quit ()
		{
			Engine.Broadcast ("OnApplicationQuit");
		}
	}

	// Kept in a file, a key and its value a line, so progress carries over to the next run.
	public static class PlayerPrefs
	{
		private static string path = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "menus", "prefs.txt");
		private static Dictionary<string, string> prefs;

		// Setting it (again) reads the prefs from that file.
		public static string file
		{
			get { return path; }
			set { path = value; prefs = null; }
		}

		private static Dictionary<string, string> Prefs
		{
			get
			{
				return prefs ??= File.Exists (path)
					? File.ReadAllLines (path).Select (line => line.Split ('\t', 2)).ToDictionary (pair => pair [0], pair => pair [1])
					: new Dictionary<string, string> ();
			}
		}

		public static bool HasKey (string key)
		{
			return Prefs.ContainsKey (key);
		}

		public static int GetInt (string key)
		{
			return int.Parse (Prefs [key]);
		}

		public static void SetInt (string key, int value)
		{
			Prefs [key] = value.ToString ();
		}

		public static string GetString (string key)
		{
			return Prefs [key];
		}

		public static void SetString (string key, string value)
		{
			Prefs [key] = value;
		}

		public static void Save ()
		{
			Directory.CreateDirectory (Path.GetDirectoryName (path));
			File.WriteAllLines (path, Prefs.Select (pair => pair.Key + "\t" + pair.Value));
		}
	}

	public static class SystemInfo
	{
		// Megabytes. This machine has no graphics device.
		public static int graphicsMemorySize = 0;
		public static int systemMemorySize = (int)(GC.GetGCMemoryInfo ().TotalAvailableMemoryBytes >> 20);
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public void PlayOneShot (AudioClip clip, float volumeScale)
		{
			Debug.Log ("Sound " + clip.name + " plays at volume " + volumeScale);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length;
		internal readonly List<AnimationEvent> events = new List<AnimationEvent> ();

		public void AddEvent (AnimationEvent evt)
		{
			events.Add (evt);
		}
	}

	// Plays named clips; a clip's events are sent as messages to this object when their time passes.
	public class Animation : Component
	{
		public AnimationClip clip;
		private readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip> ();
		private AnimationClip playing;
		private float startTime;
		private int nextEvent;
		private string queued;

		public void AddClip (AnimationClip clip, string newName)
		{
			clips [newName] = clip;
		}

		public void Play ()
		{
			Play (clip);
		}

		public void Play (string animation)
		{
			Play (clips.GetValueOrDefault (animation));
		}

		public void PlayQueued (string animation)
		{
			if (playing == null)
			{
				Play (animation);
			}
			else
			{
				queued = animation;
			}
		}

		private void Play (AnimationClip animationClip)
		{
			playing = animationClip;
			startTime = Time.time;
			nextEvent = 0;
		}

		void Update ()
		{
			if (playing == null)
			{
				return;
			}

			AnimationClip current = playing;
			while (playing == current && nextEvent < current.events.Count && Time.time - startTime >= current.events [nextEvent].time)
			{
				gameObject.SendMessage (current.events [nextEvent++].functionName);
			}

			if (playing == current && Time.time - startTime >= current.length)
			{
				playing = null;
				if (queued != null)
				{
					Play (queued);
					queued = null;
				}
			}
		}
	}

	// The host's part, which Unity does itself: loading the scene, frames, coroutines and app messages.
	public static class Engine
	{
		public const float frameTime = 1.0f / 60;

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static bool loaded;
		private static readonly List<(IEnumerator routine, float resumeAt)> routines = new List<(IEnumerator, float)> ();
		private static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]> ();
		private static double clock;

		// Called once the scene's objects are built and their fields wired, as when Unity loads it.
		public static void Load ()
		{
			loaded = true;
			Enable (objects.Where (o => o.activeInHierarchy).ToList ());
		}

		// Drops the scene and restarts the clock, so another can be loaded as at a fresh start.
		public static void Clear ()
		{
			objects.Clear ();
			routines.Clear ();
			loaded = false;
			clock = 0;
			Time.time = 0;
		}

		public static void Run (float seconds)
		{
			int frames = (int)Math.Round (seconds / frameTime);
			for (int frame = 0; frame < frames; frame++)
			{
				Frame ();
			}
		}

		public static void Pause (bool paused)
		{
			Broadcast ("OnApplicationPause", paused);
		}

		// As in Unity, Time.time is the time at the frame's start, so the first frame runs at 0.
		private static void Frame ()
		{
			Time.time = (float)clock;
			clock += frameTime;

			foreach (GameObject gameObject in objects.ToList ())
			{
				foreach (Component component in gameObject.components.ToList ())
				{
					if (gameObject.activeInHierarchy && !component.destroyed)
					{
						if (!component.started)
						{
							component.started = true;
							Call (component, "Start");
						}

						Call (component, "Update");
					}
				}
			}

			foreach (var waiting in routines.ToList ())
			{
				if (Time.time >= waiting.resumeAt)
				{
					routines.Remove (waiting);
					Resume (waiting.routine);
				}
			}
		}

		internal static void Resume (IEnumerator routine)
		{
			if (routine.MoveNext ())
			{
				routines.Add ((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
			}
		}

		internal static void Enable (List<GameObject> enabled)
		{
			foreach (Component component in enabled.SelectMany (o => o.components).ToList ())
			{
				if (!component.awoken)
				{
					component.awoken = true;
					Call (component, "Awake");
				}

				Call (component, "OnEnable");
			}
		}

		internal static void Broadcast (string methodName, object value = null)
		{
			foreach (GameObject gameObject in objects.ToList ())
			{
				gameObject.SendMessage (methodName, value, SendMessageOptions.DontRequireReceiver);
			}
		}

		// Calls the component's method of that name, if it has one; a method with no parameter
		// ignores the value, as in Unity.
		internal static bool Call (Component component, string methodName, object value = null)
		{
			if (!methods.TryGetValue ((component.GetType (), methodName), out MethodInfo[] found))
			{
				found = component.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where (m => m.Name == methodName && m.GetParameters ().Length <= 1).ToArray ();
				methods [(component.GetType (), methodName)] = found;
			}

			MethodInfo method = found.FirstOrDefault (m => m.GetParameters ().Length == (value == null ? 0 : 1))
				?? found.FirstOrDefault (m => m.GetParameters ().Length == 0);
			if (method == null)
			{
				return false;
			}

			object[] args = method.GetParameters ().Length == 0 ? null : new[] { Convert.ChangeType (value, method.GetParameters () [0].ParameterType) };
			method.Invoke (component, BindingFlags.DoNotWrapExceptions, null, args, null);
			return true;
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Color color = new Color (1, 1, 1, 1);
	}

	public class Text : Component
	{
		public string text = string.Empty;
	}
}
