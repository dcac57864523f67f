/*
 * Keeps one persistent receiver for payment results and turns each result code into saved
 * PlayerPrefs flags. Awake enforces the single instance and sets GetNum to 1. GetNumCall and
 * PaySuccess take string arguments, the form the Android side reports back in. Each PaySuccess
 * case writes ownership or unlock keys plus PaySuccessN markers, which GameInitScript and
 * MenuInitScript read on start. It also updates whichever menu or gameplay objects exist at the
 * time, so the change shows without a reload.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GiftManager : MonoBehaviour {
	public static GiftManager Instance = null;
	private static Dictionary<string,int> bu;
	void Awake()
	{
		//第一次加载，如果为空
		if(Instance==null)
		{
			Instance=this;
			// Kept across scene loads so the result receiver stays reachable from both the menu
			// and gameplay scenes.
			DontDestroyOnLoad(gameObject);
		}
		//如果这个不是第一次加载，认为这是一个副本，要销毁
		else
		{
			// Destroy takes effect at the end of the frame, so the GetNumCall below still runs on
			// the duplicate.
			Destroy(gameObject);
		}

		// Every launch starts with GetNum 1, which GameInitScript and MenuInitScript treat as
		// permission to show purchase boards, unless GetNumCall("0") arrives later.
		this.GetNumCall("1");
	}

	/// <summary>
	/// android 检测是否可以购买
	/// 0不可以
	/// 其他的都可以
	/// </summary>
	public void GetNumCall(string num){

		// Only the exact string "0" stores 0; any other value stores 1.
		if (num == "0") {
						PlayerPrefs.SetInt ("GetNum", 0);
				} else {
						PlayerPrefs.SetInt ("GetNum" , 1);
				}

	}
	/// <summary>
	/// android 支付成功
	/// </summary>
	/// <param name="index">支付成功返回的值.</param>
	public void PaySuccess(string index){
		// Unknown codes fall to default and change nothing beyond this log line.
		Debug.Log("PaySuccess" + index);
		switch (index) {
		case "1":
		case "2":
		case "3":
		case "4":
		case "5":
						// Cars 1 to 5 share one case; the code is appended to the key, e.g. "3"
						// sets OwnedCarIndex3 and PaySuccess3.
						PlayerPrefs.SetInt ("OwnedCarIndex" + index, 1);
						// The menu handler exists only while the menu is loaded; elsewhere
						// ownership is saved and SpawnCar is skipped.
						if(TCS_MenuHandlerMainMenu.Instance != null){
							TCS_MenuHandlerMainMenu.Instance.SpawnCar();
						}

						PlayerPrefs.SetInt ("PaySuccess" + index, 1);
				break;
		// Grants all five cars and marks codes 1 to 6 as paid.
		case "6":
						PlayerPrefs.SetInt ("OwnedCarIndex1", 1);
						PlayerPrefs.SetInt ("OwnedCarIndex2", 1);
						PlayerPrefs.SetInt ("OwnedCarIndex3", 1);
						PlayerPrefs.SetInt ("OwnedCarIndex4", 1);
						PlayerPrefs.SetInt ("OwnedCarIndex5", 1);
						if(TCS_MenuHandlerMainMenu.Instance != null){
							TCS_MenuHandlerMainMenu.Instance.SpawnCar();
						}


						PlayerPrefs.SetInt ("PaySuccess1", 1);
						PlayerPrefs.SetInt ("PaySuccess2", 1);
						PlayerPrefs.SetInt ("PaySuccess3", 1);
						PlayerPrefs.SetInt ("PaySuccess4", 1);
						PlayerPrefs.SetInt ("PaySuccess5", 1);
						PlayerPrefs.SetInt ("PaySuccess6", 1);
				break;
		case "7":
						// Saves the second arena's unlock and enables its button if the menu is
						// loaded; MenuInitScript repeats this from PaySuccess7 on later starts.
						PlayerPrefs.SetInt ("Levels2_Unlocked", 1);
						PlayerPrefs.SetInt ("PaySuccess7", 1);
						if(TCS_MenuHandlerMainMenu.Instance != null){
								TCS_MenuHandlerMainMenu.Instance.arena2Button.GetComponent<Button>().enabled = true;
								TCS_MenuHandlerMainMenu.Instance.arena2ButtonLock.SetActive(false);
							}
				break;
		case "8":
						PlayerPrefs.SetInt ("Levels3_Unlocked", 1);
						PlayerPrefs.SetInt ("PaySuccess8", 1);
						if(TCS_MenuHandlerMainMenu.Instance != null){
							TCS_MenuHandlerMainMenu.Instance.arena3Button.GetComponent<Button>().enabled = true;
							TCS_MenuHandlerMainMenu.Instance.arena3ButtonLock.SetActive(false);
						}
				break;
		// Unlocks both arenas and sets each game's unlocked level count to 10. It also marks 7 and
		// 8, so MenuInit takes its combined branch.
		case "9":
						PlayerPrefs.SetInt ("Levels2_Unlocked", 1);
						PlayerPrefs.SetInt ("Levels3_Unlocked", 1);
						PlayerPrefs.SetInt ("Game_LevelsUnlocked", 10);
						PlayerPrefs.SetInt ("Game2_LevelsUnlocked", 10);
						PlayerPrefs.SetInt ("Game3_LevelsUnlocked", 10);
						PlayerPrefs.SetInt ("PaySuccess7", 1);
						PlayerPrefs.SetInt ("PaySuccess8", 1);
						PlayerPrefs.SetInt ("PaySuccess9", 1);
						if(TCS_MenuHandlerMainMenu.Instance != null){
							TCS_MenuHandlerMainMenu.Instance.arena2Button.GetComponent<Button>().enabled = true;
							TCS_MenuHandlerMainMenu.Instance.arena2ButtonLock.SetActive(false);
							TCS_MenuHandlerMainMenu.Instance.arena3Button.GetComponent<Button>().enabled = true;
							TCS_MenuHandlerMainMenu.Instance.arena3ButtonLock.SetActive(false);
						}
				break;
		case "10":
						// GameInitScript.ShowAddSpeedBoard stops showing its board once
						// PaySuccess10 is 1.
						PlayerPrefs.SetInt ("AddSpeed", 1);
						PlayerPrefs.SetInt ("PaySuccess10", 1);
				break;
		case "11":
						// Read back by GameInitScript.GameInit, which then enables one
						// resurrection on the next start.
						PlayerPrefs.SetInt ("Resurrection", 1);
						PlayerPrefs.SetInt ("PaySuccess11", 1);
				break;
		case "12":
						PlayerPrefs.SetInt ("DoubleTime", 1);
						PlayerPrefs.SetInt ("PaySuccess12", 1);
				// Mid-game the timer grows at once, and GameInitScript.Instance must be set then.
				// E.g. 45 seconds left becomes 345 and is shown as 5:45.
				if (TCS_GameplayHandler.Instance != null&&TCS_GameplayHandler.Instance.isStartGame) {
						GameInitScript.Instance.f_LastTime += 300.0f;
						GameInitScript.Instance.LastTime.text = Mathf.FloorToInt (GameInitScript.Instance.f_LastTime) / 60 + ":" + (Mathf.FloorToInt (GameInitScript.Instance.f_LastTime) % 60).ToString ("00");
						
				}
				break;
		// Combines the effects of codes 6, 9, 10, 11, 12 and 14, hides the VIP and big-gift
		// buttons, and marks codes 1 to 14 as paid. No time is added to a running game here.
		case "13":
						PlayerPrefs.SetInt ("OwnedCarIndex1", 1);
						PlayerPrefs.SetInt ("OwnedCarIndex2", 1);
						PlayerPrefs.SetInt ("OwnedCarIndex3", 1);
						PlayerPrefs.SetInt ("OwnedCarIndex4", 1);
						PlayerPrefs.SetInt ("OwnedCarIndex5", 1);
						if(TCS_MenuHandlerMainMenu.Instance != null){
							TCS_MenuHandlerMainMenu.Instance.SpawnCar();
						}
						PlayerPrefs.SetInt ("Levels2_Unlocked", 1);
						PlayerPrefs.SetInt ("Levels3_Unlocked", 1);
						PlayerPrefs.SetInt ("Game_LevelsUnlocked", 10);
						PlayerPrefs.SetInt ("Game2_LevelsUnlocked", 10);
						PlayerPrefs.SetInt ("Game3_LevelsUnlocked", 10);
						if(TCS_MenuHandlerMainMenu.Instance != null){
							TCS_MenuHandlerMainMenu.Instance.arena2Button.GetComponent<Button>().enabled = true;
							TCS_MenuHandlerMainMenu.Instance.arena2ButtonLock.SetActive(false);
							TCS_MenuHandlerMainMenu.Instance.arena3Button.GetComponent<Button>().enabled = true;
							TCS_MenuHandlerMainMenu.Instance.arena3ButtonLock.SetActive(false);
						}
						PlayerPrefs.SetInt ("AddSpeed", 1);
						PlayerPrefs.SetInt ("Resurrection", 1);
						PlayerPrefs.SetInt ("DoubleTime", 1);
						if(GameInitScript.Instance != null){
							GameInitScript.Instance.VipButton.SetActive(false);
						}
						if(MenuInitScript.Instance != null){
							MenuInitScript.Instance.VipButton.SetActive(false);
							MenuInitScript.Instance.SuperBigGift.SetActive(false);
						}

						PlayerPrefs.SetInt ("PaySuccess1", 1);
						PlayerPrefs.SetInt ("PaySuccess2", 1);
						PlayerPrefs.SetInt ("PaySuccess3", 1);
						PlayerPrefs.SetInt ("PaySuccess4", 1);
						PlayerPrefs.SetInt ("PaySuccess5", 1);
						PlayerPrefs.SetInt ("PaySuccess6", 1);

						PlayerPrefs.SetInt ("PaySuccess7", 1);
						PlayerPrefs.SetInt ("PaySuccess8", 1);
						PlayerPrefs.SetInt ("PaySuccess9", 1);
						PlayerPrefs.SetInt ("PaySuccess10", 1);
						PlayerPrefs.SetInt ("PaySuccess11", 1);
						PlayerPrefs.SetInt ("PaySuccess12", 1);
						PlayerPrefs.SetInt ("PaySuccess13", 1);
						PlayerPrefs.SetInt ("PaySuccess14", 1);
				break;
		// Grants the three boosts and marks 10, 11, 12 and 14, which GameInit turns into 600
		// seconds plus resurrection on the next start.
		case "14":
						PlayerPrefs.SetInt ("AddSpeed", 1);
						PlayerPrefs.SetInt ("Resurrection", 1);
						PlayerPrefs.SetInt ("DoubleTime", 1);
						PlayerPrefs.SetInt ("PaySuccess10", 1);
						PlayerPrefs.SetInt ("PaySuccess11", 1);
						PlayerPrefs.SetInt ("PaySuccess12", 1);
						PlayerPrefs.SetInt ("PaySuccess14", 1);

						if(GameInitScript.Instance != null){
							GameInitScript.Instance.VipButton.SetActive(false);
						}
						if(MenuInitScript.Instance != null){
							MenuInitScript.Instance.VipButton.SetActive(false);
						}
				break;
		// Applies code 14's effects plus everything from codes 6, 7 and 9. PaySuccess13 stays
		// unset, so MenuInit still decides SuperBigGift from GetNum.
		case "15":
						PlayerPrefs.SetInt ("AddSpeed", 1);
						PlayerPrefs.SetInt ("Resurrection", 1);
						PlayerPrefs.SetInt ("DoubleTime", 1);
						PlayerPrefs.SetInt ("PaySuccess10", 1);
						PlayerPrefs.SetInt ("PaySuccess11", 1);
						PlayerPrefs.SetInt ("PaySuccess12", 1);
						PlayerPrefs.SetInt ("PaySuccess14", 1);
						
						if(GameInitScript.Instance != null){
							GameInitScript.Instance.VipButton.SetActive(false);
						}
						if(MenuInitScript.Instance != null){
							MenuInitScript.Instance.VipButton.SetActive(false);
						}
						PlayerPrefs.SetInt ("Levels2_Unlocked", 1);
						PlayerPrefs.SetInt ("PaySuccess7", 1);
						if(TCS_MenuHandlerMainMenu.Instance != null){
								TCS_MenuHandlerMainMenu.Instance.arena2Button.GetComponent<Button>().enabled = true;
								TCS_MenuHandlerMainMenu.Instance.arena2ButtonLock.SetActive(false);
							}
	
						PlayerPrefs.SetInt ("OwnedCarIndex1", 1);
						PlayerPrefs.SetInt ("OwnedCarIndex2", 1);
						PlayerPrefs.SetInt ("OwnedCarIndex3", 1);
						PlayerPrefs.SetInt ("OwnedCarIndex4", 1);
						PlayerPrefs.SetInt ("OwnedCarIndex5", 1);
						if(TCS_MenuHandlerMainMenu.Instance != null){
							TCS_MenuHandlerMainMenu.Instance.SpawnCar();
						}

						PlayerPrefs.SetInt ("PaySuccess1", 1);
						PlayerPrefs.SetInt ("PaySuccess2", 1);
						PlayerPrefs.SetInt ("PaySuccess3", 1);
						PlayerPrefs.SetInt ("PaySuccess4", 1);
						PlayerPrefs.SetInt ("PaySuccess5", 1);
						PlayerPrefs.SetInt ("PaySuccess6", 1);
						
						PlayerPrefs.SetInt ("Levels2_Unlocked", 1);
						PlayerPrefs.SetInt ("Levels3_Unlocked", 1);
						PlayerPrefs.SetInt ("Game_LevelsUnlocked", 10);
						PlayerPrefs.SetInt ("Game2_LevelsUnlocked", 10);
						PlayerPrefs.SetInt ("Game3_LevelsUnlocked", 10);
						PlayerPrefs.SetInt ("PaySuccess7", 1);
						PlayerPrefs.SetInt ("PaySuccess8", 1);
						PlayerPrefs.SetInt ("PaySuccess9", 1);
						if(TCS_MenuHandlerMainMenu.Instance != null){
							TCS_MenuHandlerMainMenu.Instance.arena2Button.GetComponent<Button>().enabled = true;
							TCS_MenuHandlerMainMenu.Instance.arena2ButtonLock.SetActive(false);
							TCS_MenuHandlerMainMenu.Instance.arena3Button.GetComponent<Button>().enabled = true;
							TCS_MenuHandlerMainMenu.Instance.arena3ButtonLock.SetActive(false);
						}
				break;
		default:
			break;
		}
	}
}
