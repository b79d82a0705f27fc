// Stand-in for the Unity engine (UnityEngine.dll). Unity is the host and is not rebuilt here: this
// holds only the members that src/ uses, with plain meanings, so that the scripts build and run.
// Engine plays the frames that Unity's player would play; nothing is drawn, animated or heard.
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

		/// <summary>
		/// As in Unity, a destroyed object counts as null.
		/// </summary>
		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }
		public static bool operator == (Object a, Object b) { bool x = a, y = b; return x || y ? ReferenceEquals (a, b) : true; }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return base.Equals (o); }
		public override int GetHashCode () { return base.GetHashCode (); }

		/// <summary>
		/// Clones the original's GameObject with copies of its components and returns the clone's
		/// counterpart of the original.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var copy = new GameObject (source.name + "(Clone)") { tag = source.tag };
			copy.SetActive (source.activeSelf);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			for (int k = 1; k < source.components.Count; k++) {
				copy.components.Add (source.components [k].Clone (copy));
			}
			return original is GameObject ? copy : copy.components [source.components.IndexOf ((Component)original)];
		}

		public static void Destroy (Object obj, float t = 0) { Engine.Destroy (obj, t); }

		/// <summary>
		/// The first component of that type on an active object, or null.
		/// </summary>
		public static Object FindObjectOfType (Type type)
		{
			return Engine.objects.Where (o => o.activeSelf).SelectMany (o => o.components).FirstOrDefault (type.IsInstanceOfType);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf { get; private set; }
		public GameObject gameObject { get { return this; } }
		public void SetActive (bool value) { activeSelf = value; }

		public T AddComponent<T> () where T : Component, new ()
		{
			var c = new T { gameObject = this, name = name };
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		/// <summary>
		/// The first active object with that tag, else null.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Engine.objects.FirstOrDefault (o => o.activeSelf && o.tag == tag);
		}

		/// <summary>
		/// Calls the named method, private too, on each script of this object.
		/// </summary>
		public void SendMessage (string methodName, object value)
		{
			foreach (var script in components.OfType<MonoBehaviour> ().ToList ()) {
				Engine.Call (script, methodName, value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }

		internal Component Clone (GameObject owner)
		{
			var c = (Component)MemberwiseClone ();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component { public bool enabled = true; }
	public class Collider : Component { public bool enabled = true; }
	public class BoxCollider : Collider { }
	public class Renderer : Component { }

	/// <summary>
	/// No hierarchy: local and world values are the same.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localPosition { get { return position; } set { position = value; } }
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Quaternion { public float x, y, z, w; }
	public struct Color { }
	public class Sprite : Object { }

	/// <summary>
	/// Keeps the state it was asked to play; nothing animates.
	/// </summary>
	public class Animator : Behaviour
	{
		public string state;
		public void Play (string stateName) { state = stateName; }
	}

	/// <summary>
	/// Counts the times it was played; nothing is heard.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public int plays;
		public void Play () { plays++; }
	}

	public static class AudioListener { public static float volume = 1; }

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine (IEnumerator routine) { Engine.StartCoroutine (routine); }

		/// <summary>
		/// Starts this script's own IEnumerator method of that name, private too.
		/// </summary>
		public void StartCoroutine (string methodName)
		{
			StartCoroutine ((IEnumerator)GetType ().GetMethod (methodName, Engine.anyMethod).Invoke (this, null));
		}

		public static void print (object message) { Debug.Log (message); }
	}

	/// <summary>
	/// Waits in scaled game time.
	/// </summary>
	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		internal static double time;
		internal static int frameCount;
	}

	/// <summary>
	/// Kept in memory for the process.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key) { int value; ints.TryGetValue (key, out value); return value; }
		public static void SetInt (string key, int value) { ints [key] = value; }
		public static void DeleteAll () { ints.Clear (); }
	}

	public static class Application
	{
		/// <summary>
		/// The scene last asked for, a build index or a name, until the host opens it; else null.
		/// </summary>
		public static object requestedLevel;
		/// <summary>
		/// Set by the host when it opens a scene by build index.
		/// </summary>
		public static int loadedLevel;
		public static string openedURL;
		public static bool hasQuit;

		public static void LoadLevel (int index) { requestedLevel = index; }
		public static void LoadLevel (string name) { requestedLevel = name; }
		public static void OpenURL (string url) { Debug.Log ("OpenURL " + url); openedURL = url; }
		public static void Quit () { Debug.Log ("Quit"); hasQuit = true; }
	}

	/// <summary>
	/// Finds PNG files in the Resources folder beside the build output.
	/// </summary>
	public static class Resources
	{
		public static T Load<T> (string path) where T : Object, new ()
		{
			return File.Exists (Path.Combine (AppContext.BaseDirectory, "Resources", path + ".png")) ? new T { name = path } : null;
		}
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class Mathf
	{
		public static int FloorToInt (float f) { return (int)Math.Floor (f); }
	}

	public class HideInInspector : Attribute { }

	/// <summary>
	/// Unity's player loop, played by the host: it builds a scene's objects with new GameObject and
	/// AddComponent, then calls Frame. An exception thrown by a script is printed and the frame goes on.
	/// </summary>
	public static class Engine
	{
		internal const BindingFlags anyMethod = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		/// <summary>
		/// The objects of the open scene.
		/// </summary>
		public static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>> ();

		class Routine
		{
			public IEnumerator steps;
			public int frame;
			public double time;
		}

		/// <summary>
		/// Plays one frame of that many seconds: Start for scripts not yet started, Update, due
		/// coroutines, due Destroys, then the end of the scene if a script asked for another.
		/// </summary>
		public static void Frame (float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			var scripts = objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (var script in scripts) {
				if (Live (script) && started.Add (script)) {
					Call (script, "Start");
				}
			}
			foreach (var script in scripts) {
				if (Live (script) && started.Contains (script)) {
					Call (script, "Update");
				}
			}
			foreach (var routine in routines.ToList ()) {
				if (routine.frame <= Time.frameCount && routine.time <= Time.time) {
					Step (routine);
				}
			}
			foreach (var due in doomed.ToList ()) {
				if (due.Value <= Time.time) {
					doomed.Remove (due);
					Kill (due.Key);
				}
			}
			if (Application.requestedLevel != null) {
				EndScene ();
			}
		}

		/// <summary>
		/// Destroys every object of the open scene, with its coroutines and pending Destroys.
		/// </summary>
		public static void EndScene ()
		{
			foreach (var o in objects.ToList ()) {
				Kill (o);
			}
			started.Clear ();
			routines.Clear ();
			doomed.Clear ();
		}

		static bool Live (MonoBehaviour script) { return script && script.enabled && script.gameObject.activeSelf; }

		internal static void Call (MonoBehaviour script, string methodName, params object[] args)
		{
			MethodInfo method = script.GetType ().GetMethod (methodName, anyMethod);
			if (method == null) {
				return;
			}
			try {
				method.Invoke (script, method.GetParameters ().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Report (e.InnerException);
			}
		}

		static void Report (Exception e) { Console.WriteLine (e.GetType ().Name + ": " + e.Message); }

		internal static void StartCoroutine (IEnumerator steps)
		{
			var routine = new Routine { steps = steps };
			routines.Add (routine);
			Step (routine);
		}

		/// <summary>
		/// Runs a coroutine to its next yield: WaitForSeconds waits in scaled time, anything else a frame.
		/// </summary>
		static void Step (Routine routine)
		{
			try {
				if (!routine.steps.MoveNext ()) {
					routines.Remove (routine);
					return;
				}
			} catch (Exception e) {
				Report (e);
				routines.Remove (routine);
				return;
			}
			var wait = routine.steps.Current as WaitForSeconds;
			routine.frame = Time.frameCount + 1;
			routine.time = Time.time + (wait == null ? 0 : wait.seconds);
		}

		internal static void Destroy (Object obj, float t)
		{
			doomed.Add (new KeyValuePair<Object, double> (obj, Time.time + t));
		}

		static void Kill (Object obj)
		{
			var o = obj as GameObject;
			if (o != null) {
				objects.Remove (o);
				o.components.ForEach (c => c.destroyed = true);
			}
			obj.destroyed = true;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text = ""; }
	public class Button : Behaviour { }
	public class Image : Behaviour { public Sprite sprite; }
}

// poison.cs names these two namespaces and calls nothing in them.
namespace UnityEngine.SceneManagement { internal class Named { } }
namespace UnityEngine.SocialPlatforms { internal class Named { } }
