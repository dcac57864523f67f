/*
 * Test classes derive from GameTest. Its constructor clears the engine's static state, registers
 * the scenes and loads the main menu without running a frame. The helpers then look objects up by
 * name and read the shared statics. The tests run one at a time because they all share that static
 * state.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh from the example's scenes, at the main menu before its first frame.</summary>
public abstract class GameTest
{
	protected GameTest()
	{
		EngineHost.Reset();
		Scenes.Add();
		SceneManager.LoadScene(0);
	}

	protected static void Wait(float seconds)
	{
		// The frame count is rounded to the nearest whole frame: 0.5 s gives floor(25 + 0.5) = 25
		// frames, and 0.02 s gives floor(1.5) = 1.
		for (int i = 0; i < Mathf.FloorToInt(seconds / 0.02f + 0.5f); i++) EngineHost.Frame();
	}

	protected static void Play(string scene)
	{
		SceneManager.LoadScene(scene);
		// This runs one frame so that Start methods have run, which is when TCS_GameplayHandler
		// spawns the player's vehicle.
		Wait(0.02f);
	}

	protected static GameObject Obj(string name) { return EngineHost.Find(name); }
	protected static bool On(string name) { return Obj(name).activeInHierarchy; }
	protected static string Label(string name) { return Obj(name).GetComponent<Text>().text; }
	protected static List<string> Calls { get { return UnityPlayerActivity.Calls; } }
	protected static TCS_MenuHandlerMainMenu Menu { get { return TCS_MenuHandlerMainMenu.Instance; } }
	protected static TCS_PlayerHandler Player { get { return Object.FindObjectOfType<TCS_PlayerHandler>(); } }
	/// <summary>
	/// Throws unless exactly one active scene object has a TCS_PlayerHandler.
	/// </summary>
	protected static string ShownCar { get { return EngineHost.SceneObjects.Single(g => g.activeInHierarchy && g.GetComponent<TCS_PlayerHandler>()).name; } }
}
