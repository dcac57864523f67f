/*
 * Drives the in-game countdown and the purchase prompts. Start sets the time allowance from saved
 * PaySuccess flags. Update counts it down by scaled deltaTime, writes it as m:ss to LastTime, and
 * at zero either spends the one resurrection, opens the resurrection board or ends the game
 * through TCS_GameplayHandler. Boards pause play by setting Time.timeScale to 0. The Buy methods
 * pass a code string to the Android activity's AndroidPay, and GiftManager.PaySuccess later writes
 * the flags this class reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameInitScript : MonoBehaviour {
	/// <summary>
	/// Last-awoken instance; GiftManager reaches VipButton, f_LastTime and LastTime through it.
	/// </summary>
	public static GameInitScript Instance;
	public GameObject VipButton;
	public GameObject DoubleTimeBoard;
	public GameObject ResurrectionBoard;
	public GameObject AddSpeedBoard;
	public GameObject GroundBoard;
	public Text LastTime;
	public float f_LastTime;
	/// <summary>
	/// One spare 300-second extension, used up the first time the timer drops below zero.
	/// </summary>
	public bool canResurrection;
	bool isBling;
	bool isBlingVip;
	int TimeCount ;
	int TimeCountVip ;
	
	void Awake()
	{
		Instance = this;
	}
	// Use this for initialization
	void Start () {
		GameInit ();
	}
	
	// Update is called once per frame
	void  Update () {
		if (VipButton.activeSelf) {
			TimeCountVip++ ;
			// Every 21 frames the label switches between zero and full alpha, so the blink rate
			// follows the frame rate.
			if(TimeCountVip > 20){
				TimeCountVip = 0;
				if(isBlingVip){
					VipButton.GetComponentInChildren<Text>().color = new Color(255,255,0,0);
				}
				else{
					VipButton.GetComponentInChildren<Text>().color = new Color(255,255,0,255);
				}
				isBlingVip = !isBlingVip;
			}
		}
		if (TCS_GameplayHandler.Instance != null && TCS_GameplayHandler.Instance.isStartGame) {
						f_LastTime -= Time.deltaTime;
						// Whole seconds are split into minutes and two-digit seconds, e.g. 125.7
						// floors to 125 and shows as 2:05.
						LastTime.text = Mathf.FloorToInt (f_LastTime) / 60 + ":" + (Mathf.FloorToInt (f_LastTime) % 60).ToString ("00");
			// Under one minute the label blinks red every 11 frames; otherwise it is held opaque
			// white.
			if(f_LastTime < 60.0f){
					TimeCount ++ ;
					if(TimeCount > 10){
						TimeCount = 0;
						if(isBling){
							LastTime.color = new Color(255,0,0,0);
						}
						else{
							LastTime.color = new Color(255,0,0,255);
						}
						isBling = !isBling;
					}
			}
			else{
				LastTime.color = new Color(255,255,255,255);
			}

						if (f_LastTime < 0) {
								if (canResurrection) {
										canResurrection = false;
										f_LastTime += 300.0f;
								} else {
										// The resurrection board is offered only when it is unpaid
										// and GetNum is 1. While paused, deltaTime is zero, so
										// this branch runs again each frame until the timer is
										// raised.
										if (PlayerPrefs.GetInt ("PaySuccess11") == 0 && PlayerPrefs.GetInt ("GetNum") == 1) {
												
												ShowBoardPause ();
												ResurrectionBoard.SetActive (true);
										} else {
												TCS_GameplayHandler.Instance.GameOver (TCS_GameplayHandler.GameOverState.GameOver);
												TCS_GameplayHandler.Instance.isStartGame = false;
										}
								}
						}
				}
	}

	/// <summary>
	/// Code 14 grants 600 seconds and resurrection together; otherwise 11 and 12 are checked
	/// separately, e.g. only 12 paid gives 600 seconds and no resurrection.
	/// </summary>
	void GameInit(){
		if (PlayerPrefs.GetInt ("PaySuccess14") == 1) {
			VipButton.SetActive(false);
			canResurrection = true;
			f_LastTime = 600.0f;
		} else {
				if(PlayerPrefs.GetInt("PaySuccess11") == 1){
					canResurrection = true;
				}
				if (PlayerPrefs.GetInt ("PaySuccess12") == 1) {
					f_LastTime = 600.0f;
				}else{
					f_LastTime = 300.0f;
				}

		}
	}
	public void ShowDoubleBoard(){
		if (PlayerPrefs.GetInt ("PaySuccess12") == 0&&PlayerPrefs.GetInt ("GetNum") == 1) {
			ShowBoardPause ();
			DoubleTimeBoard.SetActive(true);
		}
	}
	public void ShowGroundBoard(){
		if (PlayerPrefs.GetInt ("GetNum") == 1) {
			GroundBoard.SetActive(true);
		}
	}
	/// <summary>
	/// Returns true when the board is shown and play paused; otherwise it grants the speed-up at
	/// once through GiftManager, which must exist, and returns false.
	/// </summary>
	public bool ShowAddSpeedBoard(){
		if (PlayerPrefs.GetInt ("PaySuccess10") == 0&&PlayerPrefs.GetInt ("GetNum") == 1) {
			ShowBoardPause ();
			AddSpeedBoard.SetActive(true);
			return true;
		}
		GiftManager.Instance.PaySuccess ("10");
		return false;
	}
	/// <summary>
	/// Pausing this way also freezes the countdown, since deltaTime becomes zero.
	/// </summary>
	public void ShowBoardPause(){
		Time.timeScale = 0.0f;
	}
	public void CloseBoardContinue(){
		Time.timeScale = 1.0f;
	}



	public void Shipin(){
		using (AndroidJavaClass infoClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject info = infoClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				info.Call("AndroidPay",new object[]{ "15" });
			}
		}
		Time.timeScale = 1.0f;
	}


	/// <summary>
	/// Unlike the other purchase calls, this leaves Time.timeScale unchanged.
	/// </summary>
	public void BuyGroundGift(){
		using (AndroidJavaClass infoClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject info = infoClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				info.Call("AndroidPay",new object[]{ "9" });
			}
		}
	}

	/// <summary>
	/// Time resumes before the request; the effect arrives only when PaySuccess("10") is called
	/// back.
	/// </summary>
	public void BuySpeedUp(){
		Time.timeScale = 1.0f;
		using (AndroidJavaClass infoClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject info = infoClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				info.Call("AndroidPay",new object[]{ "10" });
			}
		}
	}
	
	public void BuyResurrection(){
		Time.timeScale = 1.0f;
		using (AndroidJavaClass infoClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject info = infoClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				info.Call("AndroidPay",new object[]{ "11" });
			}
		}
	}
	
	public void BuyDoubleTime(){
		Time.timeScale = 1.0f;
		using (AndroidJavaClass infoClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject info = infoClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				info.Call("AndroidPay",new object[]{ "12" });
			}
		}
	}

	public void BuyVip(){
		Time.timeScale = 1.0f;
		using (AndroidJavaClass infoClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject info = infoClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				info.Call("AndroidPay",new object[]{ "14" });
			}
		}
	}
}
