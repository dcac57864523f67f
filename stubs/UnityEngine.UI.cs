// Stand-in for the Unity engine's UI components and scene manager, not the engine itself: plain
// values that the scripts set and the host reads.
using UnityEngine;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Button : Behaviour { }

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Slider : Behaviour
	{
		float sliderValue;
		public float value { get { return sliderValue; } set { sliderValue = Mathf.Clamp(value, 0, 1); } }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
		public string name;
	}

	public static class SceneManager
	{
		/// <summary>Destroys every object not kept by DontDestroyOnLoad, then builds that scene.</summary>
		public static void LoadScene(int sceneBuildIndex) { EngineHost.LoadScene(sceneBuildIndex); }

		public static void LoadScene(string sceneName)
		{
			int index = EngineHost.scenes.FindIndex(s => s.Key == sceneName);
			if (index < 0) Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: it is not in the build settings");
			else EngineHost.LoadScene(index);
		}

		public static Scene GetActiveScene()
		{
			int index = EngineHost.sceneIndex;
			return new Scene { buildIndex = index, name = index >= 0 ? EngineHost.scenes[index].Key : "" };
		}
	}
}
