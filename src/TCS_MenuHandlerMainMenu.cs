/*
 * Runs the main menu: panel switching, sound and graphics options, mode and scene choice, and a
 * showroom for browsing, buying and selecting vehicles. Start pre-spawns every vehicle prefab from
 * TCS_PlayerVehicles as an inactive object, so spawnedPlayerVehicles shares its indices with that
 * list and vehicleIndex addresses both. SpawnCar reads vehicleIndex, the ownership preferences and
 * _gameType, which SelectMode sets, to decide which of the buy, select and can't-select controls
 * appear. Choices reach the gameplay scene through PlayerPrefs keys, and several actions call
 * named methods on the current Android activity.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class TCS_MenuHandlerMainMenu : MonoBehaviour {

	private static TCS_MenuHandlerMainMenu _Instance;

	/// <summary>
	/// Stays freeRoamMode until SelectMode assigns another value; SpawnCar reads it for per-mode
	/// vehicle restrictions.
	/// </summary>
	GameType _gameType;

	public enum GameType
	{
		freeRoamMode,
		highwayMode,
		arenaMode
	}

	[Header("UI Texts")]
	public Text coinsText;
	public Text priceText;

	[Header("UI Menus")]
	public GameObject backgroundMenu;
	public GameObject entranceMenu;
	public GameObject optionsMenu;
	public GameObject graphicsMenu;
	public GameObject gameTypeMenu;
	public GameObject selectVehicleMenu;
	public GameObject showroom;
	public GameObject freeRideStagesMenu;
	public GameObject parkingStagesMenu;
	public GameObject getCoinsMenu;
	public GameObject loadingMenu;
	public GameObject levelSelectMenu;
    [Header("UI Buttons")]
	public GameObject selectButton;
	public GameObject cantSelectThisVehicle;
	public GameObject buyThisVehicle;
    public GameObject arena2Button;
    public GameObject arena2ButtonLock;
    public GameObject arena3Button;
    public GameObject arena3ButtonLock;
    public GameObject noAdsButtonMainMenu;
    [Header("UI Bools")]
	public bool optionsMenuOn;
	public bool graphicsMenuOn;
	public bool showroomMenuOn;
	public bool soundsOn;
	[Header("UI Sprites")]
	public Image soundSprite;
	public Sprite soundsONSprite;
	public Sprite soundsOFFSprite;

	public GameObject showroomCamera;
	public Transform spawnTransform;

	/// <summary>
	/// Showroom index into both vehicle lists; only SelectCar writes it to SelectedVehicleIndex.
	/// </summary>
	internal int vehicleIndex;
	List<GameObject> spawnedPlayerVehicles = new List<GameObject>();

	public static TCS_MenuHandlerMainMenu Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = FindObjectOfType<TCS_MenuHandlerMainMenu>();
			}

			return _Instance;
		}
	}

	/// <summary>
	/// Reads PlayerPrefs on every access, so writes made anywhere show up; a missing key reads as
	/// 0.
	/// </summary>
	public int playerCoins
	{
		get
		{
			return PlayerPrefs.GetInt("PlayerCoins");
		}
	}

	void Start()
	{
		// Time.timeScale is global, and the gameplay pause sets it to 0, so it is reset here from
		// TCS_Properties.
		Time.timeScale = TCS_Properties.Instance.timeScale;
		Application.targetFrameRate = 50;
		vehicleIndex = PlayerPrefs.GetInt("SelectedVehicleIndex");

		// With the testing flag set, the balance is overwritten with 100000 on every start, not
		// only the first.
		if (TCS_Properties.Instance._1MMoneyForTesting)
		{
			PlayerPrefs.SetInt("PlayerCoins", 100000);
		}

		if (!PlayerPrefs.HasKey("PlayerCoins"))
		{
			PlayerPrefs.SetInt("PlayerCoins", 0);
		}

		// A first run stores 0 (sound on) but leaves the volume and sprite as they are; later runs
		// apply the stored flag, where 1 means muted.
		if (!PlayerPrefs.HasKey("PlayerVolume"))
		{
			PlayerPrefs.SetInt("PlayerVolume", 0);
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

		// Each vehicle is spawned once at spawnTransform and kept inactive. DisableController is
		// sent without requiring a receiver, so prefabs lacking that method raise no error.
		for (int i = 0; i < TCS_PlayerVehicles.Instance.vehicles.Length; i++)
		{
			GameObject vehicle = Instantiate(TCS_PlayerVehicles.Instance.vehicles[i].vehicle.gameObject, spawnTransform.position, spawnTransform.rotation);
			vehicle.SendMessage("DisableController",SendMessageOptions.DontRequireReceiver);
			vehicle.SetActive(false);
			spawnedPlayerVehicles.Add(vehicle);
		}
	}

	void Update()
	{
		// Polls every frame, so coin changes made by any caller, such as EarnVirtualItem, appear
		// on the next frame.
		DisplayingUI();
	}

	// MENU BUTTONS METHODS

	// Enable/disable menus, usually used by anything like buttons.
	public void EnableMenu(GameObject activeMenu)
	{
		// Hides the ten listed panels and shows only the given one; backgroundMenu and showroom
		// are left alone, and activeMenu must not be null. Each call also invokes ShowCpMenuAd on
		// the Android activity.
		entranceMenu.SetActive(false);
		optionsMenu.SetActive(false);
		graphicsMenu.SetActive(false);
		gameTypeMenu.SetActive(false);
		selectVehicleMenu.SetActive(false);
		freeRideStagesMenu.SetActive(false);
		parkingStagesMenu.SetActive(false);
		getCoinsMenu.SetActive(false);
		loadingMenu.SetActive(false);
		levelSelectMenu.SetActive(false);

		activeMenu.SetActive(true);
		Debug.Log("ShowCpMenuAd");//Notice to buttle menu ad management，点击一次换一个广告图片
		using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				currentActivity.Call("ShowCpMenuAd");
			}
		}
	}

	public void OptionsMenu()
	{
		// The options and graphics panels exclude each other: opening one closes the other, and
		// only opening calls ShowCpAd.
		if (!optionsMenuOn)
		{
			optionsMenu.SetActive(true);
			optionsMenuOn = true;
			graphicsMenu.SetActive(false);
			graphicsMenuOn = false;
			Debug.Log("ShowCpAd");//Notice to buttle menu ad management，点击一次换一个广告图片
			using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					currentActivity.Call("ShowCpAd");
				}
			}
		}
		else
		{
			optionsMenu.SetActive(false);
			optionsMenuOn = false;
		}
	}

    public void showMoreGames() 
    {
    }

	public void GraphicsMenu()
	{
		if (!graphicsMenuOn)
		{
			graphicsMenu.SetActive(true);
			graphicsMenuOn = true;
			optionsMenu.SetActive(false);
			optionsMenuOn = false;
			Debug.Log("ShowCpAd");//Notice to buttle menu ad management，点击一次换一个广告图片
			using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					currentActivity.Call("ShowCpAd");
				}
			}
		}
		else
		{
			graphicsMenu.SetActive(false);
			graphicsMenuOn = false;
		}
	}

	public void EnableSound()
	{
		// Same toggle as in gameplay: a stored 0 means sound on, and each call flips the flag and
		// applies the volume and sprite.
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

	public void EnableBackground() // Gets enabled on the First App Open
	{
		backgroundMenu.SetActive(true);
	}

	public void DisableBackground() // Disables when any Main Game Menu is selected
	{
		backgroundMenu.SetActive(false);
	}

	public void ShowroomMenu()
	{
		// Opening shows the showroom and its camera and displays the current vehicle; closing
		// hides both but leaves that vehicle active.
		if (!showroomMenuOn)
		{
			showroom.SetActive(true);
			showroomMenuOn = true;
			showroomCamera.SetActive(true);
			
			
			SpawnCar();
		}
		else
		{
			showroom.SetActive(false);
			showroomMenuOn = false;
			showroomCamera.SetActive(false);
		}
	}

	public void SelectCar()
	{
		// Saves the index without checking ownership; SpawnCar decides whether the select button
		// is visible.
		PlayerPrefs.SetInt("SelectedVehicleIndex", vehicleIndex);
	}
	//选择场景
	public void SelectScene(string selectedSceneName)
	{
		// Stores the scene name that StartScene later loads, so this must be called first.
		PlayerPrefs.SetString("SceneIndex", selectedSceneName);
		using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				currentActivity.Call("ShowCpAd");
			}
		}
	}

	//选择模式
	public void SelectMode(int selectedModeIndex)
	{
		PlayerPrefs.SetInt("ModeIndex", selectedModeIndex);

		// Values other than 0, 1 and 2 are still stored under ModeIndex but leave _gameType
		// unchanged.
		switch (selectedModeIndex)
		{
			case 0:
				_gameType = GameType.freeRoamMode;
				break;
			case 1:
				_gameType = GameType.highwayMode;
				break;
			case 2:
				_gameType = GameType.arenaMode;
				break;
		}
	}
	//开始游戏
	public void StartScene()
	{
		// Loads by the name saved under SceneIndex, so that scene must be in the build settings.
		string scene = PlayerPrefs.GetString("SceneIndex");

		SceneManager.LoadScene(scene);
	}

	//界面刷新显示
	public void DisplayingUI()
	{
		// Compares first, so the label is assigned only when the balance changes.
		if (coinsText.text != playerCoins.ToString())
		{
			coinsText.text = playerCoins.ToString();
		}
	}
	//游戏品质
	public void LowGraphics()
	{
		// Indices 0, 1 and 2 are entries in the project's Quality Settings list, in order.
		QualitySettings.SetQualityLevel(0);
	}

	public void MedGraphics()
	{
		QualitySettings.SetQualityLevel(1);
	}

	public void HighGraphics()
	{
		QualitySettings.SetQualityLevel(2);
	}
	//赠送货币
	public void EarnVirtualItem(bool successful)
	{
		if (successful)
		{
			// Success adds 1500, e.g. a balance of 200 becomes 1700; failure changes nothing.
			PlayerPrefs.SetInt("PlayerCoins", playerCoins + 1500);
		}
	}

	public void SpawnCar()
	{
		for (int i = 0; i < spawnedPlayerVehicles.Count; i++)
		{
			// Hides every pre-spawned vehicle, then shows the chosen one and resets the buttons to
			// select-only before the checks below.
			spawnedPlayerVehicles[i].SetActive(false);
		}

		spawnedPlayerVehicles[vehicleIndex].SetActive(true);
		buyThisVehicle.SetActive(false);
		selectButton.SetActive(true);
		cantSelectThisVehicle.SetActive(false);
		// A vehicle counts as owned if its OwnedCarIndex key exists with any value or it is
		// unlocked by default. E.g. an owned index 2 in arena mode with selectableForArena false
		// shows the can't-select marker and hides select. Unowned vehicles show the buy button and
		// price.
		if (PlayerPrefs.HasKey("OwnedCarIndex" + vehicleIndex.ToString())||TCS_PlayerVehicles.Instance.vehicles[vehicleIndex].unlocked)
		{
			if (_gameType == GameType.arenaMode && !TCS_PlayerVehicles.Instance.vehicles[vehicleIndex].selectableForArena)
			{
				cantSelectThisVehicle.SetActive(true);
				selectButton.SetActive(false);
			}

			if (_gameType == GameType.highwayMode && !TCS_PlayerVehicles.Instance.vehicles[vehicleIndex].selectableForHighway)
			{
				cantSelectThisVehicle.SetActive(true);
				selectButton.SetActive(false);
			}

			buyThisVehicle.SetActive(false);
		}
		else
		{
			buyThisVehicle.SetActive(true);
			selectButton.SetActive(false);
			cantSelectThisVehicle.SetActive(false);
			priceText.text = TCS_PlayerVehicles.Instance.vehicles[vehicleIndex].price.ToString();
		}
	}
	//展厅里车的选择加一
	public void positiveCarIndex()
	{
		// Wraps past the last vehicle, e.g. with 4 vehicles index 3 goes to 0.
		if (vehicleIndex < spawnedPlayerVehicles.Count - 1)
		{
			vehicleIndex++;
		}
		else
		{
			vehicleIndex = 0;
		}
		//赠送
		if (PlayerPrefs.GetInt ("PaySuccess6") != 1 && PlayerPrefs.GetInt ("GetNum") == 1) {
			MenuInitScript.Instance.CarGiftBoard.SetActive (true);
		}
	
		//金车 直接判定是否购买，减少点击次数
		if (PlayerPrefs.GetInt ("GetNum") == 1 && PlayerPrefs.GetInt ("PaySuccess6") != 1) {
			using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					//判断后已经购买车辆发出的消息
					currentActivity.Call("AndroidPay","6");
				}
			}
		}
			SpawnCar();
		
	}
	//展厅里车的选择减一
	public void negativeCarIndex()
	{
		// Wraps below zero to the last vehicle, e.g. index 0 becomes 3 with 4 vehicles.
		if (vehicleIndex > 0)
		{
			vehicleIndex--;
		}
		else
		{
			vehicleIndex = spawnedPlayerVehicles.Count - 1;
		}

		SpawnCar();
	}

	public void GetFreeCoinsRewVid()
	{
		// Only records the reward type, 2 here and 1 in BuyVehicleWithVideo; this class never
		// reads RewardVideoReward.
		PlayerPrefs.SetInt("RewardVideoReward", 2);
	}

	public void BuyVehicleWithVideo()
	{
		PlayerPrefs.SetInt("RewardVideoReward", 1);
		Debug.Log ("UNLOCK CAR VID");
	}
	#region 按钮事件
	public void BuyArena(string index)
	{
		Debug.Log ("index" + index);
		using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				// The index string is passed unchanged as the AndroidPay argument.
				currentActivity.Call("AndroidPay",index);
			}
		}
	}
		
	//解锁车辆
	public void UnlockVehicleNow()
	{
		// Marks the current vehicle owned and refreshes the showroom so the buy button gives way
		// to select.
		PlayerPrefs.SetInt("OwnedCarIndex" + vehicleIndex.ToString(), 1);
		SpawnCar();
	}

	public void BuyVehicle()
	{
		Debug.Log("Pay"+vehicleIndex);
		using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				// Sends the showroom index as the AndroidPay argument; ownership is recorded
				// separately by UnlockVehicleNow.
				currentActivity.Call("AndroidPay",vehicleIndex.ToString());
			}
		}
	}
	//退出游戏界面
	public void Exit()
	{
		using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				// Exiting is left to the Android activity's U3DToAndroidExit method.
				currentActivity.Call("U3DToAndroidExit");
			}
		}
	}
	#endregion
}
