using UnityEngine;

/// <summary>
/// In arena scenes: the levels with their AI cars, and how many of them died.
/// </summary>
public class TCS_ArenaHandler : MonoBehaviour {

	private static TCS_ArenaHandler _Instance;

	[System.Serializable]
	public class Level
	{
		public GameObject[] AiCars;
	}

	public int diedAICars;
	public Level[] Levels;

	public static TCS_ArenaHandler Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = FindObjectOfType<TCS_ArenaHandler>();
			}

			return _Instance;
		}
	}
}
