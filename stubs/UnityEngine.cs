// Stand-in for the Unity engine, not the engine itself: objects, components and their life cycle,
// kept in memory, with only what the game's scripts call. EngineHost (EngineHost.cs) runs it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		/// <summary>Copies the original's GameObject with its components and children into the current scene.</summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			GameObject copy = source.Clone(null);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			EngineHost.RefreshTree(copy);
			return original is GameObject ? (T)(Object)copy : (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)];
		}

		/// <summary>
		/// The object is marked destroyed and detached at once, so it compares equal to null
		/// immediately; Unity defers destruction to the end of the current frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject;
			if (go is null)
			{
				Component c = (Component)obj;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				EngineHost.Refresh(c);
				return;
			}
			foreach (Transform child in go.transform.children.ToList()) Destroy(child.gameObject);
			go.destroyed = true;
			EngineHost.objects.Remove(go);
			foreach (Component c in go.components) { c.destroyed = true; EngineHost.Refresh(c); }
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.scene = EngineHost.Kept;
			foreach (Transform child in go.transform.children) DontDestroyOnLoad(child.gameObject);
		}

		/// <summary>The first active object of that type in the scene or kept across loads; never a prefab.</summary>
		public static Object FindObjectOfType(Type type)
		{
			return EngineHost.objects.Where(g => g.activeInHierarchy && !g.prefab).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

		internal virtual Component CloneTo(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; EngineHost.Refresh(this); } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return StartCoroutine((IEnumerator)method.Invoke(this, null));
		}

		public void StopAllCoroutines() { EngineHost.coroutines.RemoveAll(c => c.owner == this); }

		public static void print(object message) { Debug.Log(message); }

		internal override Component CloneTo(GameObject owner)
		{
			MonoBehaviour copy = (MonoBehaviour)base.CloneTo(owner);
			copy.awoken = copy.started = copy.live = false;
			return copy;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double resumeAt;
		internal int resumeFrame;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal int scene;
		internal bool prefab;
		bool active = true;

		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			scene = EngineHost.sceneIndex;
			EngineHost.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			active = value;
			EngineHost.RefreshTree(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			EngineHost.Refresh(component);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		/// <summary>The object itself first, then its active children, depth first.</summary>
		public T GetComponentInChildren<T>()
		{
			// This returns the object's own component even when the object is inactive, whereas
			// Unity returns a component only from an active GameObject unless includeInactive is
			// passed.
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
			{
				if (found != null) break;
				if (child.gameObject.activeSelf) found = child.gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
			{
				received |= EngineHost.Send(b, methodName);
			}
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			return EngineHost.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy && !g.prefab);
		}

		internal GameObject Clone(Transform parent)
		{
			GameObject copy = new GameObject(name);
			copy.active = active;
			copy.transform.parent = parent;
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			foreach (Component c in components.Skip(1)) copy.components.Add(c.CloneTo(copy));
			foreach (Transform child in transform.children) child.gameObject.Clone(copy.transform);
			return copy;
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		/// <summary>
		/// A plain world position: moving a parent leaves its children in place, unlike Unity,
		/// where children follow their parent's transform.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform is object) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value is object) value.children.Add(this);
			}
		}
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Plain values with no physics step: velocity never moves the object here, while Unity's
		/// physics integrates it on each fixed update.
		/// </summary>
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool freezeRotation;
	}

	public class Animator : Behaviour
	{
		internal Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool value; return bools.TryGetValue(name, out value) && value; }
	}

	public class Sprite : Object { }

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T { name = typeof(T).Name }; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Writable here and set by EngineHost.Frame; in Unity it is read-only.
		/// </summary>
		public static float deltaTime;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class PlayerPrefs
	{
		internal static SortedDictionary<string, object> values = new SortedDictionary<string, object>();

		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class AudioListener
	{
		public static float volume = 1;
		public static bool pause;
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
	}

	public static class QualitySettings
	{
		static int level;
		public static void SetQualityLevel(int index) { level = index; }
		public static int GetQualityLevel() { return level; }
	}
}
