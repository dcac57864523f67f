/*
 * Applies saved purchases to the main menu once at Start: arena buttons are enabled and unlocked
 * from PaySuccess7, 8 or 9, and the super big gift and VIP buttons are hidden according to their
 * flags. Update blinks the VIP label while it is visible. The purchase methods send codes to the
 * Android activity's AndroidPay, and the results come back through GiftManager.PaySuccess.
 */
using UnityEngine;
using UnityEngine.UI;


public class MenuInitScript :MonoBehaviour   {
	/// <summary>
	/// Last-awoken instance; GiftManager hides VipButton and SuperBigGift through it.
	/// </summary>
	public static MenuInitScript Instance;
	public GameObject VipButton;
	public GameObject SuperBigGift;
	public GameObject CarGiftBoard;
	bool isBlingVip;
	int TimeCountVip ;
	void Awake()
	{
		Instance = this;
	}
	// Use this for initialization
	void Start () {
		MenuInit ();

	}

	/// <summary>
	/// TCS_MenuHandlerMainMenu.Instance must be set before this runs; Start comes after every Awake
	/// in the scene.
	/// </summary>
	void MenuInit(){
		if (PlayerPrefs.GetInt ("PaySuccess9") == 1) {
			TCS_MenuHandlerMainMenu.Instance.arena2Button.GetComponent<Button>().enabled = true;
			TCS_MenuHandlerMainMenu.Instance.arena2ButtonLock.SetActive(false);
			TCS_MenuHandlerMainMenu.Instance.arena3Button.GetComponent<Button>().enabled = true;
			TCS_MenuHandlerMainMenu.Instance.arena3ButtonLock.SetActive(false);
		} else {
			if(PlayerPrefs.GetInt ("PaySuccess7") == 1){
				TCS_MenuHandlerMainMenu.Instance.arena2Button.GetComponent<Button>().enabled = true;
				TCS_MenuHandlerMainMenu.Instance.arena2ButtonLock.SetActive(false);
			}
			if(PlayerPrefs.GetInt ("PaySuccess8") == 1){
				TCS_MenuHandlerMainMenu.Instance.arena3Button.GetComponent<Button>().enabled = true;
				TCS_MenuHandlerMainMenu.Instance.arena3ButtonLock.SetActive(false);
			}

		}
		// The gift stays visible only when code 13 is unpaid and GetNum is not 1.
		if (PlayerPrefs.GetInt ("PaySuccess13") == 1) {
			SuperBigGift.SetActive(false);
				}else {
						if (PlayerPrefs.GetInt ("GetNum") == 1) {
								SuperBigGift.SetActive (false);
						}
				}
		if (PlayerPrefs.GetInt ("PaySuccess14") == 1) {
			VipButton.SetActive(false);
				}
	}
	
	
	// Update is called once per frame
	void  Update () {
		if (VipButton.activeSelf) {
						TimeCountVip++ ;
						// Blinks every 31 frames, slower than the 21-frame blink in gameplay.
						if(TimeCountVip > 30){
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
	}

	public void BuyVip(){

	}



	/// <summary>
	/// Sends the same code 15 as GameInitScript.Shipin, but leaves Time.timeScale unchanged.
	/// </summary>
	public void Shipin(){
		using (AndroidJavaClass infoClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject info = infoClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				info.Call("AndroidPay",new object[]{ "15" });
			}
		}
	}

	public void BuySuperBigGift(){

	}

	public void BuyGroundGift(){
		using (AndroidJavaClass infoClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject info = infoClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				info.Call("AndroidPay",new object[]{ "9" });
			}
		}
	}

	public void BuyCarGift(){
		using (AndroidJavaClass infoClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject info = infoClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				info.Call("AndroidPay",new object[]{ "6" });
			}
		}
	}
}
