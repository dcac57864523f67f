// Stand-in for the Unity engine's player loop and scene list, not the engine itself: the host (the
// example program or a test) adds its scenes in build order, loads them and runs 0.02 s frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal const int Kept = -1;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static int sceneIndex = -2;
		static bool building;
		static double clock;
		static int frame;

		public static IEnumerable<GameObject> SceneObjects { get { return objects.Where(g => !g.prefab).ToList(); } }
		public static IEnumerable<KeyValuePair<string, object>> Prefs { get { return PlayerPrefs.values; } }

		/// <summary>Adds a scene at the next build index; build makes its objects.</summary>
		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		/// <summary>An object in no scene, as an asset the engine loads: copies of it come from Instantiate.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.prefab = true;
			return go;
		}

		/// <summary>A scene object by name, active or not; null when there is none.</summary>
		public static GameObject Find(string name) { return SceneObjects.FirstOrDefault(g => g.name == name); }

		/// <summary>Clears every object, scene, coroutine and saved value, as a fresh start of the game.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList()) Object.Destroy(go);
			coroutines.Clear();
			scenes.Clear();
			sceneIndex = -2;
			clock = 0;
			frame = 0;
			PlayerPrefs.DeleteAll();
			Time.timeScale = 1;
			Time.deltaTime = 0;
			AudioListener.volume = 1;
			AudioListener.pause = false;
			Application.targetFrameRate = -1;
			QualitySettings.SetQualityLevel(0);
			UnityPlayerActivity.Calls.Clear();
		}

		internal static void LoadScene(int index)
		{
			if (index < 0 || index >= scenes.Count)
			{
				Debug.LogError("Scene with build index " + index + " couldn't be loaded: it is not in the build settings");
				return;
			}
			foreach (GameObject go in objects.Where(g => g.scene != Kept && !g.prefab && g.transform.parent == null).ToList()) Object.Destroy(go);
			sceneIndex = index;
			building = true;
			scenes[index].Value();
			building = false;
			foreach (GameObject go in objects.Where(g => g.scene == index && g.transform.parent == null).ToList()) RefreshTree(go);
		}

		/// <summary>One frame of 0.02 s scaled by Time.timeScale: Start, Update, coroutines, LateUpdate.</summary>
		public static void Frame()
		{
			frame++;
			Time.deltaTime = 0.02f * Time.timeScale;
			clock += Time.deltaTime;
			List<MonoBehaviour> running = objects.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.live).ToList();
			foreach (MonoBehaviour b in running.Where(b => !b.started))
			{
				if (!b.live) continue;
				b.started = true;
				Send(b, "Start");
			}
			foreach (MonoBehaviour b in running) if (b.live && b.started) Send(b, "Update");
			foreach (Coroutine c in coroutines.ToList())
			{
				if (coroutines.Contains(c) && frame >= c.resumeFrame && clock + 1e-5 >= c.resumeAt) Step(c);
			}
			foreach (MonoBehaviour b in running) if (b.live && b.started) Send(b, "LateUpdate");
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			if (!c.routine.MoveNext())
			{
				coroutines.Remove(c);
				return;
			}
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeFrame = frame + 1;
			c.resumeAt = clock + (wait != null ? wait.seconds : 0);
		}

		/// <summary>Calls a script's message (Awake, Start, ...) by name, private ones included.</summary>
		internal static bool Send(MonoBehaviour b, string message)
		{
			MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method == null) return false;
			try
			{
				method.Invoke(b, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		internal static void RefreshTree(GameObject go)
		{
			foreach (Component c in go.components.ToList()) Refresh(c);
			foreach (Transform child in go.transform.children.ToList()) RefreshTree(child.gameObject);
		}

		/// <summary>Awake once the object is first active; OnEnable and OnDisable as it turns on and off.</summary>
		internal static void Refresh(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b is null || building || b.gameObject.prefab) return;
			bool active = !b.destroyed && b.gameObject.activeInHierarchy;
			if (active && !b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
				active = !b.destroyed && b.gameObject.activeInHierarchy;
			}
			bool on = active && b.enabled;
			if (on && !b.live)
			{
				b.live = true;
				Send(b, "OnEnable");
			}
			else if (!on && b.live)
			{
				b.live = false;
				if (!active) b.StopAllCoroutines();
				Send(b, "OnDisable");
			}
		}
	}
}
