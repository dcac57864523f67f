/*
 * Drives the in-game HUD and pause flow for one gameplay scene. When TCS_GameplayHandler raises
 * its player-spawned event, the player handler and any car controller are cached. The LateDisplay
 * loop then reads them about 25 times a second to fill the energy, boost, coin, enemy-count and
 * overspeed widgets. The player-died event swaps the gameplay canvas for the game-over canvas.
 * Sound state lives in the PlayerVolume preference, where 0 means on, and pausing ties
 * Time.timeScale and AudioListener.pause together.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using UnityEngine.SceneManagement;

public class TCS_MenuHandlerGameplay : MonoBehaviour {

	private static TCS_MenuHandlerGameplay _Instance;
	internal TCS_PlayerHandler playerHandler;
	private RCC_CarControllerV3 playerCar;

	[Header("UI Sliders")]
	public Slider totalEnergyBar;
	public Text totalPointsLabel;
	public Slider nosBar;
	public Text enemiesLeftLabel;
	public Animator overSpeedBarAnimator;
	public Text overSpeedBarText;

	public GameObject gameplayCanvas;
	public GameObject gameoverCanvas;
	public GameObject optionsMenu;
	public Image soundSprite;
	public Sprite soundsONSprite;
	public Sprite soundsOFFSprite;
	public bool optionsMenuOn;
	public bool soundsOn;
	public GameObject tiltInfo;

	public static TCS_MenuHandlerGameplay Instance
	{
		get
		{
			// Finds the scene's instance on first access and caches it; the getter returns null
			// when the scene has none.
			if (_Instance == null)
			{
				_Instance = FindObjectOfType<TCS_MenuHandlerGameplay>();
			}

			return _Instance;
		}

	}

	void Start()
	{
		// PlayerVolume holds 0 for sound on and 1 for off, so a missing key is treated the same as
		// 0.
		if (!PlayerPrefs.HasKey("PlayerVolume"))
		{
			AudioListener.volume = 1;
			soundSprite.sprite = soundsONSprite;
			soundsOn = true;
		}
		else if (PlayerPrefs.GetInt("PlayerVolume") == 0)
		{
			AudioListener.volume = 1;
			soundSprite.sprite = soundsONSprite;
			soundsOn = true;
		}
		else
		{
			AudioListener.volume = 0;
			soundSprite.sprite = soundsOFFSprite;
			soundsOn = false;
		}

		// Clears any pause state, since AudioListener.pause is global and the pause menu sets it.
		AudioListener.pause = false;

		StartCoroutine("LateDisplay");
	}

	/// <summary>
	/// The static gameplay events are subscribed here and unsubscribed in OnDisable, so a disabled
	/// or destroyed menu is not called back. The refresh loop is restarted after stopping any
	/// coroutines already on this component.
	/// </summary>
	void OnEnable()
	{
		TCS_GameplayHandler.OnPlayerSpawned += GameplayHandler_OnPlayerSpawned;
		TCS_GameplayHandler.OnPlayerDied += GameplayHandler_OnPlayerDied;
		StopAllCoroutines();
		StartCoroutine("LateDisplay");
	}

	void GameplayHandler_OnPlayerSpawned(TCS_PlayerHandler player)
	{
		// Caches the spawned player and, if it has one, its car controller for the boost readout.
		playerHandler = player;

		if (player.GetComponent<RCC_CarControllerV3>())
		{
			playerCar = player.GetComponent<RCC_CarControllerV3>();
		}

		//显示直升机倾斜方向坐标指示
		if (player.GetComponent<ChopperController>())
		{
			//判断预制体是否存在
			if (tiltInfo)
			{
				tiltInfo.SetActive(true);
			}
			//禁用新手教学步骤2的平台
			if (GameObject.Find("platform02"))
			{
				// GameObject.Find only returns active objects, so once hidden the platform is not
				// found again.
				GameObject.Find("platform02").SetActive(false);
			}
		}
	}
	//播放命绝视频
	void GameplayHandler_OnPlayerDied()
	{
		// Calls the ShowCpVideo method on the current Android activity through the Unity player
		// bridge, then switches to the game-over canvas.
		using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				currentActivity.Call("ShowCpVideo");
			}
		}
		print("SuccessOrFail");
		gameplayCanvas.SetActive(false);
		gameoverCanvas.SetActive(true);
	}

	IEnumerator LateDisplay() // This function allows displays to update after 0.04 seconds, which results on a better performance overall.
	{
		while (true)
		{
			// WaitForSeconds uses scaled time, so while the pause menu holds Time.timeScale at 0
			// the loop stalls and the HUD stops refreshing.
			yield return new WaitForSeconds(0.04f);

			// Nothing is drawn until the spawn event has supplied playerHandler.
			if (playerHandler)
			{
				// Energy and boost are divided by 100, so a value of 100 fills the slider to 1.
				totalEnergyBar.value = playerHandler.totalEnergy / 100;

				if (playerCar)
				{
					nosBar.value = playerCar.NoS / 100;
				}
				else
				{
					nosBar.value = 0;
				}

				totalPointsLabel.text = playerHandler.totalCoins.ToString();

				if (TCS_ArenaHandler.Instance)
				{
					// Shows destroyed AI cars over the current level's AI car total, e.g. 3 of 5
					// gives "3/5"; it needs TCS_GameplayHandler.Instance and a valid CurrentLevel
					// index.
					enemiesLeftLabel.text = TCS_ArenaHandler.Instance.diedAICars + "/" + TCS_ArenaHandler.Instance.Levels[TCS_GameplayHandler.Instance.CurrentLevel].AiCars.Length;
				}

				// Below the threshold only the animator flag is cleared, so the last coin text
				// stays in place.
				if (playerHandler.speed >= TCS_Properties.Instance.minimumSpeedForOverSpeed)
				{
					overSpeedBarAnimator.SetBool("BarEnabled", true);
					overSpeedBarText.text = playerHandler.overSpeedCoins.ToString();
				}
				else
				{
					overSpeedBarAnimator.SetBool("BarEnabled", false);
				}
			}
		}
	}

	// MENU BUTTONS METHODS

	// Enable/disable menus, usually used by anything like buttons.
	public void EnableMenu(GameObject activeMenu)
	{
		// Both branches hide the options menu first, so passing optionsMenu itself still ends with
		// it visible.
		if (activeMenu == null)
		{
			optionsMenu.SetActive(false);
		}
		else
		{
			optionsMenu.SetActive(false);
			activeMenu.SetActive(true );
		}
	}
	//暂停游戏原函数
	public void OptionsMenu()
	{
		print("暂停");
		// Opening freezes game time and global audio; closing restores the time scale from
		// TCS_Properties rather than 1. optionsMenuOn is the only record of which state the toggle
		// is in.
		if (!optionsMenuOn)
		{
			
				//open Ad when opening pause menu
				using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						currentActivity.Call("ShowCpVideo");
					}
				}
				EnableMenu(optionsMenu);
				Time.timeScale = 0;
				optionsMenuOn = true;
			AudioListener.pause = true;
		}
		else
		{
			EnableMenu(null);
			Time.timeScale = TCS_Properties.Instance.timeScale;
			optionsMenu.SetActive(false);
			optionsMenuOn = false;
			AudioListener.pause = false;
		}
	}
	//开启声音
	public void EnableSound()
	{
		// Flips the stored flag and applies it at once: a stored 0 (on) becomes 1, volume 0 and
		// the off sprite, and the reverse.
		if (PlayerPrefs.GetInt("PlayerVolume") == 0)
		{
			PlayerPrefs.SetInt("PlayerVolume", 1);
			AudioListener.volume = 0;
			soundSprite.sprite = soundsOFFSprite;
			soundsOn = false;

		}
		else
		{
			PlayerPrefs.SetInt("PlayerVolume", 0);
			AudioListener.volume = 1;
			soundSprite.sprite = soundsONSprite;
			soundsOn = true;
		}
	}
	//重置车辆
	public void ResetCar()
	{
		// Moves the first TCS_PlayerHandler found to the spawn point and clears its linear and
		// angular velocity so it keeps no momentum; the player needs a Rigidbody.
		FindObjectOfType<TCS_PlayerHandler>().transform.position = TCS_GameplayHandler.Instance.spawnPoint.transform.position;
		FindObjectOfType<TCS_PlayerHandler>().transform.rotation = TCS_GameplayHandler.Instance.spawnPoint.transform.rotation;
		FindObjectOfType<TCS_PlayerHandler>().GetComponent<Rigidbody>().velocity = Vector3.zero;
		FindObjectOfType<TCS_PlayerHandler>().GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
	}
	//重新开始游戏
	public void RestartScene()
	{
		// Reloading by build index resets all scene state.
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}
	//返回主菜单
	public void MainMenu()
	{
		// Build index 0 is loaded as the main menu.
		SceneManager.LoadScene(0);
	}

	void OnDisable()
	{
		TCS_GameplayHandler.OnPlayerSpawned -= GameplayHandler_OnPlayerSpawned;
		TCS_GameplayHandler.OnPlayerDied -= GameplayHandler_OnPlayerDied;
	}
}
