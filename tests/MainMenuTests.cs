/*
 * Drives the main menu, and parts of gameplay, through the GameTest host: each test seeds
 * PlayerPrefs, advances simulated time with Wait so start-up code runs, calls menu or payment
 * handlers, then checks which objects are active, label text, stored prefs and the ordered list of
 * outbound platform calls in Calls. Prefs written before the first Wait are the ones start-up
 * reads, so the order of seeding and waiting matters. Vehicle indices run 0 to 5, and several
 * tests trace navigation across that range.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : GameTest
{
	[Fact]
	public void M1_Start_sets_up_the_main_menu()
	{
		// Seeded before the first Wait so start-up reads it; ShowroomMenu at the end then shows
		// Car3, matching index 3.
		PlayerPrefs.SetInt("SelectedVehicleIndex", 3);
		Wait(0.02f);
		Assert.Equal(50, Application.targetFrameRate);
		Assert.Equal("0", Label("coinsText"));
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerVolume"));
		// Start-up is expected to leave exactly six inactive clones at z = 5, one per vehicle
		// index 0 to 5.
		Assert.Equal(6, EngineHost.SceneObjects.Count(g => g.name.EndsWith("(Clone)") && !g.activeSelf && g.transform.position.z == 5));
		Assert.False(Obj("arena2Button").GetComponent<Button>().enabled);
		Assert.False(On("SuperBigGift"));
		Color before = Obj("VipButtonLabel").GetComponent<Text>().color;
		// After 0.62 s of simulated time the VIP label colour must differ from its value at
		// start-up.
		Wait(0.62f);
		Assert.NotEqual(before, Obj("VipButtonLabel").GetComponent<Text>().color);
		// Coins written after start-up must still reach the label, so the label is refreshed from
		// prefs while the scene runs.
		PlayerPrefs.SetInt("PlayerCoins", 250);
		Wait(0.02f);
		Assert.Equal("250", Label("coinsText"));
		Menu.ShowroomMenu();
		Assert.Equal("Car3(Clone)", ShownCar);
	}

	[Fact]
	public void M1_testing_flag_gives_100000_coins()
	{
		TCS_Properties.Instance._1MMoneyForTesting = true;
		try
		{
			Wait(0.02f);
		}
		finally
		{
			// Reset in finally because the properties instance is shared, and a failure must not
			// leave the flag on for later tests; the coins assertion runs after the reset and
			// reads what start-up already stored.
			TCS_Properties.Instance._1MMoneyForTesting = false;
		}
		Assert.Equal(100000, PlayerPrefs.GetInt("PlayerCoins"));
	}

	[Theory]
	[InlineData("PaySuccess9", true, true)]
	[InlineData("PaySuccess7", true, false)]
	[InlineData("PaySuccess8", false, true)]
	public void MenuInit_unlocks_the_arenas_that_were_paid(string item, bool arena2, bool arena3)
	{
		PlayerPrefs.SetInt(item, 1);
		// Set in every case, so the VIP button is expected hidden whichever arena key is paid.
		PlayerPrefs.SetInt("PaySuccess14", 1);
		Wait(0.02f);
		Assert.Equal(arena2, Obj("arena2Button").GetComponent<Button>().enabled);
		Assert.Equal(!arena2, On("arena2ButtonLock"));
		Assert.Equal(arena3, Obj("arena3Button").GetComponent<Button>().enabled);
		Assert.Equal(!arena3, On("arena3ButtonLock"));
		Assert.False(On("VipButton"));
	}

	[Fact]
	public void M2_EnableMenu_OptionsMenu_GraphicsMenu_and_background()
	{
		Wait(0.02f);
		Menu.EnableMenu(Obj("gameTypeMenu"));
		Assert.True(On("gameTypeMenu"));
		Assert.False(On("entranceMenu"));
		Assert.Equal("ShowCpMenuAd()", Calls.Last());
		Menu.OptionsMenu();
		Assert.True(On("optionsMenu"));
		Assert.Equal("ShowCpAd()", Calls.Last());
		Menu.GraphicsMenu();
		Assert.True(On("graphicsMenu"));
		Assert.False(On("optionsMenu"));
		Assert.Equal(3, Calls.Count);
		// A second GraphicsMenu call closes the panel the first one opened.
		Menu.GraphicsMenu();
		Assert.False(On("graphicsMenu"));
		Menu.DisableBackground();
		Assert.False(On("backgroundMenu"));
		Menu.EnableBackground();
		Assert.True(On("backgroundMenu"));
	}

	[Fact]
	public void M3_EnableSound_flips_the_volume_in_the_menu_and_in_gameplay()
	{
		Wait(0.02f);
		// PlayerVolume works inverted: 1 means muted, so the listener drops to 0 and the OFF
		// sprite shows.
		Menu.EnableSound();
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerVolume"));
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("soundsOFFSprite", Obj("soundSprite").GetComponent<Image>().sprite.name);
		// Volume is forced back to 1 before loading gameplay, so the 0 afterwards shows the
		// gameplay scene reapplying the stored mute on load.
		AudioListener.volume = 1;
		Play("FreeRoam");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("soundsOFFSprite", Obj("soundSprite").GetComponent<Image>().sprite.name);
		TCS_MenuHandlerGameplay.Instance.EnableSound();
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerVolume"));
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal("soundsONSprite", Obj("soundSprite").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void M4_Graphics_buttons_set_quality_levels()
	{
		Menu.HighGraphics();
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		Menu.MedGraphics();
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Menu.LowGraphics();
		Assert.Equal(0, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void M5_Showroom_steps_through_the_cars_with_wrap_around()
	{
		Wait(0.02f);
		// Stores GetNum 0, which keeps the car gift board from appearing while stepping through
		// the showroom.
		GiftManager.Instance.GetNumCall("0");
		Obj("showroomCamera").transform.eulerAngles = new Vector3(-5, 0, 0);
		Menu.ShowroomMenu();
		Assert.True(On("showroom"));
		Assert.Equal("Car0(Clone)", ShownCar);
		Assert.True(On("selectButton"));
		// Stepping back from index 0 wraps to index 5; two steps forward from there give 5 → 0 →
		// 1.
		Menu.negativeCarIndex();
		Assert.Equal("Chopper5(Clone)", ShownCar);
		Menu.positiveCarIndex();
		Menu.positiveCarIndex();
		Assert.Equal("Car1(Clone)", ShownCar);
		Assert.True(On("buyThisVehicle"));
		Assert.False(On("selectButton"));
		Assert.Equal("5000", Label("priceText"));
		// After 1 s the camera is expected about 10 units from the spawn point, compared after
		// rounding to three decimals.
		Wait(1);
		Vector3 camera = Obj("showroomCamera").transform.position, spawn = Menu.spawnTransform.position;
		Assert.Equal(10, new Vector3(camera.x - spawn.x, camera.y - spawn.y, camera.z - spawn.z).magnitude, 3);
		Assert.True(camera.y < spawn.y, "a camera pitched slightly up stays below the car");
	}

	[Fact]
	public void M6_positiveCarIndex_offers_the_car_gift_while_unpaid()
	{
		Wait(0.02f);
		// With no GetNum or PaySuccess6 stored, moving to the next car opens the gift board and
		// requests payment item 6.
		Menu.positiveCarIndex();
		Assert.True(On("CarGiftBoard"));
		Assert.Equal("AndroidPay(6)", Calls.Single());
	}

	[Theory]
	[InlineData("PaySuccess6", 1)]
	[InlineData("GetNum", 0)]
	public void Car_gift_is_not_offered_once_paid_or_without_payment(string key, int value)
	{
		Wait(0.02f);
		PlayerPrefs.SetInt(key, value);
		Menu.positiveCarIndex();
		Assert.False(On("CarGiftBoard"));
		Assert.Empty(Calls);
	}

	[Fact]
	public void M7_SelectCar_spawns_that_car_in_the_next_game()
	{
		Wait(0.02f);
		// Two steps back go 0 → 5 → 4; SelectCar stores 4, and the next arena spawns Car4.
		Menu.negativeCarIndex();
		Menu.negativeCarIndex();
		Menu.SelectCar();
		Assert.Equal(4, PlayerPrefs.GetInt("SelectedVehicleIndex"));
		Play("Arena1");
		Assert.Equal("Car4(Clone)", ShownCar);
	}

	[Fact]
	public void M8_SelectMode_saves_the_mode_that_the_showroom_checks()
	{
		Wait(0.02f);
		Menu.SelectMode(2);
		Assert.Equal(2, PlayerPrefs.GetInt("ModeIndex"));
		GiftManager.Instance.GetNumCall("0");
		// In mode 2, index 2 stays unselectable even after UnlockVehicleNow.
		Menu.positiveCarIndex();
		Menu.positiveCarIndex();
		Menu.UnlockVehicleNow();
		Assert.True(On("cantSelectThisVehicle"));
		Assert.False(On("selectButton"));
	}

	[Fact]
	public void SpawnCar_blocks_an_owned_car_that_the_highway_forbids()
	{
		Wait(0.02f);
		Menu.SelectMode(1);
		// In mode 1, index 5 is owned, since the buy button stays hidden, yet blocked; index 4 is
		// accepted.
		Menu.negativeCarIndex();
		Menu.UnlockVehicleNow();
		Assert.True(On("cantSelectThisVehicle"));
		Assert.False(On("buyThisVehicle"));
		Menu.negativeCarIndex();
		Menu.UnlockVehicleNow();
		Assert.False(On("cantSelectThisVehicle"));
		Assert.True(On("selectButton"));
	}

	[Fact]
	public void M9_SelectScene_then_StartScene_loads_that_scene()
	{
		Wait(0.02f);
		Menu.SelectScene("Arena2");
		Assert.Equal("Arena2", PlayerPrefs.GetString("SceneIndex"));
		Assert.Equal("ShowCpAd()", Calls.Single());
		Menu.StartScene();
		Assert.Equal("Arena2", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void M10_EarnVirtualItem_rewards_and_UnlockVehicleNow()
	{
		Wait(0.02f);
		// One rewarded and one unrewarded call together take the coins from 0 to 1500.
		Menu.EarnVirtualItem(true);
		Menu.EarnVirtualItem(false);
		Wait(0.02f);
		Assert.Equal("1500", Label("coinsText"));
		// GetFreeCoinsRewVid stores reward kind 2 and BuyVehicleWithVideo stores 1.
		Menu.GetFreeCoinsRewVid();
		Assert.Equal(2, PlayerPrefs.GetInt("RewardVideoReward"));
		Menu.BuyVehicleWithVideo();
		Assert.Equal(1, PlayerPrefs.GetInt("RewardVideoReward"));
		GiftManager.Instance.GetNumCall("0");
		Menu.positiveCarIndex();
		Menu.UnlockVehicleNow();
		Assert.Equal(1, PlayerPrefs.GetInt("OwnedCarIndex1"));
		Assert.True(On("selectButton"));
	}

	[Fact]
	public void M11_Purchase_requests_send_AndroidPay_and_unlock_nothing()
	{
		Wait(0.02f);
		// From index 0 this lands on 5, which is why BuyVehicle requests item 5.
		Menu.negativeCarIndex();
		Menu.BuyVehicle();
		Menu.BuyArena("7");
		MenuInitScript.Instance.Shipin();
		MenuInitScript.Instance.BuyGroundGift();
		MenuInitScript.Instance.BuyCarGift();
		Play("Arena1");
		GameInitScript.Instance.Shipin();
		GameInitScript.Instance.BuyGroundGift();
		GameInitScript.Instance.BuySpeedUp();
		GameInitScript.Instance.BuyResurrection();
		GameInitScript.Instance.BuyDoubleTime();
		GameInitScript.Instance.BuyVip();
		// Expected order: vehicle 5, arena 7, then menu Shipin 15, ground gift 9, car gift 6, then
		// gameplay Shipin 15, ground gift 9, speed-up 10, resurrection 11, double time 12, VIP 14.
		Assert.Equal(new[] { "5", "7", "15", "9", "6", "15", "9", "10", "11", "12", "14" }.Select(i => "AndroidPay(" + i + ")"), Calls);
		// Requests only record calls; unlocks are stored only when PaySuccess arrives.
		Assert.DoesNotContain(EngineHost.Prefs, p => p.Key.StartsWith("PaySuccess") || p.Key.StartsWith("Owned"));
	}

	[Fact]
	public void M12_PaySuccess_stores_the_unlocks_and_updates_the_screen()
	{
		Wait(0.02f);
		GiftManager.Instance.GetNumCall("0");
		Assert.Equal(0, PlayerPrefs.GetInt("GetNum"));
		Menu.ShowroomMenu();
		Menu.positiveCarIndex();
		// Paying item 1 makes the shown Car1 selectable at once.
		GiftManager.Instance.PaySuccess("1");
		Assert.True(On("selectButton"));
		GiftManager.Instance.PaySuccess("7");
		Assert.True(Obj("arena2Button").GetComponent<Button>().enabled);
		Assert.False(On("arena2ButtonLock"));
		Assert.True(On("arena3ButtonLock"));
		Obj("SuperBigGift").SetActive(true);
		// Item 13 also unlocks arena 3 and hides the VIP and SuperBigGift offers; together with
		// items 1 and 7 it leaves all fourteen PaySuccess keys set to 1.
		GiftManager.Instance.PaySuccess("13");
		Assert.False(On("VipButton"));
		Assert.False(On("SuperBigGift"));
		Assert.False(On("arena3ButtonLock"));
		Assert.All(Enumerable.Range(1, 14), i => Assert.Equal(1, PlayerPrefs.GetInt("PaySuccess" + i)));
	}

	[Fact]
	public void PaySuccess_of_an_unknown_item_changes_nothing()
	{
		Wait(0.02f);
		int before = EngineHost.Prefs.Count();
		// An unknown item number adds no pref entries.
		GiftManager.Instance.PaySuccess("16");
		Assert.Equal(before, EngineHost.Prefs.Count());
	}

	[Fact]
	public void One_GiftManager_lives_across_scene_loads()
	{
		GiftManager first = GiftManager.Instance;
		Play("FreeRoam");
		// Returning to scene 0 must keep the original GiftManager and leave only one in the scene.
		SceneManager.LoadScene(0);
		Assert.Same(first, GiftManager.Instance);
		Assert.Single(EngineHost.SceneObjects, g => g.GetComponent<GiftManager>());
	}

	[Fact]
	public void M13_Exit_asks_the_activity_to_exit()
	{
		Menu.Exit();
		Assert.Equal("U3DToAndroidExit()", Calls.Single());
	}

	[Fact]
	public void M14_ExitPrompt_shows_Exit_4_seconds_after_it_starts()
	{
		// Exit must still be hidden at 3.9 s and shown by 4.1 s.
		Wait(3.9f);
		Assert.False(On("Exit"));
		Wait(0.2f);
		Assert.True(On("Exit"));
	}
}
