// Stand-in for the Unity engine (UnityEngine), which is not on these machines: objects,
// components, their lifecycle messages, frames, time, PlayerPrefs and the few value types the
// scripts use. No rendering, physics or sound device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute {}

	[AttributeUsage(AttributeTargets.Method)]
	public class ContextMenu : Attribute {
		public ContextMenu (string itemName) {}
	}

	public class Object {
		public string name;
		internal bool destroyed;

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator == (Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public override bool Equals (object other) { return this == other as Object; }

		public override int GetHashCode () { return base.GetHashCode(); }

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject copy = Copy(original as GameObject, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return Wake(copy) as T;
		}

		public static T Instantiate<T> (T original, Transform parent) where T : Object
		{
			return Wake(Copy(original as GameObject, parent)) as T;
		}

		static GameObject Copy (GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, active = original.active };
			copy.transform.parent = parent;
			copy.transform.position = original.transform.position;
			copy.transform.rotation = original.transform.rotation;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Skip(1))
			{
				// Fields are copied as they stand, so references to objects of the original keep
				// pointing there, unlike Unity, which points references inside the copied
				// hierarchy at the copies.
				Component clone = (Component)c.MemberwiseClone();
				if (clone is Behaviour b)
				{
					b.awoken = b.started = false;
				}
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach (Transform child in original.transform.children)
			{
				Copy(child.gameObject, copy.transform);
			}
			return copy;
		}

		static GameObject Wake (GameObject g)
		{
			if (g.activeInHierarchy)
			{
				Engine.Enable(g);
			}
			return g;
		}

		public static void DestroyImmediate (Object obj)
		{
			// Only a GameObject is accepted, since a component fails the cast, and neither
			// OnDisable nor OnDestroy runs, unlike Unity, which removes a component passed to it
			// and sends both messages.
			GameObject g = (GameObject)obj;
			g.transform.parent = null;
			Engine.Destroy(g);
		}

		public static void DontDestroyOnLoad (Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public sealed class GameObject : Object {
		internal static readonly List<GameObject> live = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, kept;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			live.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>On an active object, Awake and OnEnable run at once; else when it is first activated.</summary>
		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			if (activeInHierarchy)
			{
				Engine.Enable(this, c);
			}
			return c;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>Runs OnEnable or OnDisable on this object and the children whose active state changes.</summary>
		public void SetActive (bool value)
		{
			if (active == value || destroyed)
			{
				return;
			}
			bool parentActive = transform.parent == null || transform.parent.gameObject.activeInHierarchy;
			if (!value && parentActive)
			{
				Engine.Disable(this);
			}
			active = value;
			if (value && parentActive)
			{
				Engine.Enable(this);
			}
		}

		public static GameObject Find (string name)
		{
			// The name is matched exactly, unlike Unity, which reads a name containing a slash as
			// a path through the hierarchy.
			return live.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			return live.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}

		/// <summary>Calls the named method on each component that has one, with the value where it takes one.</summary>
		public void SendMessage (string methodName, object value = null)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				received |= Engine.Call(c, methodName, value);
			}
			if (!received)
			{
				// A plain line on the console, where Unity logs this as an error under its default
				// RequireReceiver option.
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		/// <summary>
		/// Position and localPosition are separate fields that nothing keeps in step, and changing
		/// parent moves neither, unlike Unity, which derives one from the other through the parent.
		/// </summary>
		public Vector3 position, localPosition, localScale = Vector3.one;
		public Quaternion rotation;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children[index];
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
		internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour {
		public static void print (object message)
		{
			Debug.Log(message);
		}
	}

	public class Collider : Component {}

	public class Renderer : Component {
		public Material material;
	}

	public class Camera : Behaviour {}

	public class Material : Object {}

	public class Sprite : Object {}

	public class AudioClip : Object {}

	/// <summary>No sound device here: it prints what is played.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;

		public void Play ()
		{
			Debug.Log("Sound: " + clip.name + (loop ? " (loop)" : ""));
		}

		public void PlayOneShot (AudioClip oneShot)
		{
			Debug.Log("Sound: " + oneShot.name);
		}
	}

	/// <summary>
	/// The engine's main loop and scene loading, for the start and the tests. Lifecycle messages
	/// reach private methods by name, as the engine sends them.
	/// </summary>
	public static class Engine {
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		internal static string scene, pendingScene;

		/// <summary>Starts the program afresh: every object is gone and the scene loads at the next frame.</summary>
		public static void Boot (string firstScene)
		{
			foreach (GameObject g in GameObject.live.ToArray())
			{
				Destroy(g);
			}
			Time.timeScale = 1f;
			pendingScene = firstScene;
		}

		/// <summary>One frame of the given length: a pending scene load, then Start and Update.</summary>
		public static void RunFrame (float seconds)
		{
			if (pendingScene != null)
			{
				// Old roots go without OnDisable or OnDestroy, unlike a Unity scene load, which
				// sends both.
				foreach (GameObject g in GameObject.live.Where(g => g.transform.parent == null && !g.kept).ToArray())
				{
					Destroy(g);
				}
				scene = pendingScene;
				pendingScene = null;
				Scenes[scene]();
			}
			Time.deltaTime = seconds * Time.timeScale;
			foreach (Behaviour b in Running())
			{
				if (!b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (Behaviour b in Running())
			{
				if (b.started && b.enabled && b.gameObject.activeInHierarchy)
				{
					Call(b, "Update");
				}
			}
		}

		static Behaviour[] Running ()
		{
			return GameObject.live.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).Where(b => b.enabled && b.awoken).ToArray();
		}

		internal static void Enable (GameObject g, params Component[] only)
		{
			foreach (Behaviour b in (only.Length > 0 ? only : g.components.ToArray()).OfType<Behaviour>())
			{
				if (!b.awoken)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
				if (g.destroyed)
				{
					return;
				}
				if (b.enabled)
				{
					Call(b, "OnEnable");
				}
			}
			if (only.Length == 0)
			{
				foreach (Transform child in g.transform.children.ToArray())
				{
					if (child.gameObject.active)
					{
						Enable(child.gameObject);
					}
				}
			}
		}

		internal static void Disable (GameObject g)
		{
			foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
			{
				if (b.awoken && b.enabled)
				{
					Call(b, "OnDisable");
				}
			}
			foreach (Transform child in g.transform.children.ToArray())
			{
				if (child.gameObject.active)
				{
					Disable(child.gameObject);
				}
			}
		}

		internal static void Destroy (GameObject g)
		{
			foreach (Transform child in g.transform.children.ToArray())
			{
				Destroy(child.gameObject);
			}
			g.destroyed = true;
			g.components.ForEach(c => c.destroyed = true);
			GameObject.live.Remove(g);
		}

		/// <summary>Calls the named method, public or private, passing the value where it takes one.</summary>
		internal static bool Call (Component target, string methodName, object value = null)
		{
			MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null || target.destroyed)
			{
				return false;
			}
			object[] args = method.GetParameters().Length == 1 ? new[] { value } : null;
			method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
			return true;
		}
	}

	public static class Time {
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
	}

	/// <summary>Kept in a plain text file, key=value a line: its path from PLAYERPREFS_FILE, else PlayerPrefs.txt.</summary>
	public static class PlayerPrefs {
		static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; } }

		static Dictionary<string, int> Read ()
		{
			return File.Exists(Path) ? File.ReadAllLines(Path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			return Read().TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			// Each SetInt rewrites the whole file at once, unlike Unity, which keeps changes in
			// memory until PlayerPrefs.Save or quitting.
			File.WriteAllLines(Path, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug {
		public static void Log (object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application {
		/// <summary>No browser here: it prints the address.</summary>
		public static void OpenURL (string url)
		{
			Debug.Log("Open URL: " + url);
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		/// <summary>The upper bound is excluded.</summary>
		public static int Range (int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class Mathf {
		public static float Floor (float f)
		{
			return (float)Math.Floor(f);
		}
	}

	public struct Vector2 {}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
	}

	public struct Quaternion {}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}
}
