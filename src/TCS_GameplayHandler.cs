/*
 * On its first frame, copies the vehicle whose index is saved under SelectedVehicleIndex to the
 * spawn point, notifies OnPlayerSpawned listeners and marks the game started. GameOver clears that
 * flag and raises OnPlayerDied. Instance caches the handler it finds; because the comparison uses
 * the engine's null test, a destroyed handler is looked up again after a scene reload.
 */
using UnityEngine;

/// <summary>
/// In every gameplay scene: spawns the selected vehicle, starts the game and ends it.
/// </summary>
public class TCS_GameplayHandler : MonoBehaviour {

	private static TCS_GameplayHandler _Instance;

	public enum GameOverState
	{
		GameOver
	}

	public delegate void onPlayerSpawned(TCS_PlayerHandler player);
	public static event onPlayerSpawned OnPlayerSpawned;
	public delegate void onPlayerDied();
	public static event onPlayerDied OnPlayerDied;

	public Transform spawnPoint;
	public int CurrentLevel;
	public bool isStartGame;

	public static TCS_GameplayHandler Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = FindObjectOfType<TCS_GameplayHandler>();
			}

			return _Instance;
		}
	}

	void Start()
	{
		// With no saved index this uses vehicle 0; an index beyond the list throws before any
		// listener runs.
		TCS_PlayerHandler player = Instantiate(TCS_PlayerVehicles.Instance.vehicles[PlayerPrefs.GetInt("SelectedVehicleIndex")].vehicle, spawnPoint.position, spawnPoint.rotation);

		if (OnPlayerSpawned != null)
		{
			OnPlayerSpawned(player);
		}

		isStartGame = true;
	}

	public void GameOver(GameOverState state)
	{
		isStartGame = false;

		if (OnPlayerDied != null)
		{
			OnPlayerDied();
		}
	}
}
