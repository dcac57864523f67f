/*
 * Plays arenas and FreeRoam through the GameTest helpers, runs frames and checks the HUD, the
 * clock, the purchase boards and the pause state by object name. Paid items are given by setting
 * PaySuccess keys before the scene loads or by calling GiftManager directly. Clock, Game and Hud
 * resolve afresh on each use, so they follow a scene reload.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : GameTest
{
	static GameInitScript Clock { get { return GameInitScript.Instance; } }
	static TCS_GameplayHandler Game { get { return TCS_GameplayHandler.Instance; } }
	static TCS_MenuHandlerGameplay Hud { get { return TCS_MenuHandlerGameplay.Instance; } }

	[Fact]
	public void G1_GameplayHandler_spawns_the_selected_chopper_and_starts()
	{
		PlayerPrefs.SetInt("SelectedVehicleIndex", 5);
		Play("FreeRoam");
		Assert.Equal("Chopper5(Clone)", ShownCar);
		// The copy is expected at the scene's spawn point, (10, 0, 20).
		Assert.Equal("(10.00, 0.00, 20.00)", Player.transform.position.ToString());
		Assert.True(Game.isStartGame);
		Assert.True(On("tiltInfo"));
		Assert.False(On("platform02"));
	}

	[Fact]
	public void G2_HUD_shows_energy_nitro_coins_enemies_and_overspeed()
	{
		Play("Arena1");
		Player.totalEnergy = 75;
		Player.totalCoins = 30;
		Player.overSpeedCoins = 7;
		Player.GetComponent<RCC_CarControllerV3>().NoS = 40;
		// 30 m/s × 3.6 = 108 km/h, which is above the default minimumSpeedForOverSpeed of 100
		// km/h, so the overspeed bar is expected on.
		Player.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 30);
		TCS_ArenaHandler.Instance.diedAICars = 1;
		Wait(0.04f);
		// Energy and nitro are expected as fractions of 100: 75 gives 0.75 and 40 gives 0.4.
		Assert.Equal(0.75f, Obj("totalEnergyBar").GetComponent<Slider>().value);
		Assert.Equal(0.4f, Obj("nosBar").GetComponent<Slider>().value);
		Assert.Equal("30", Label("totalPointsLabel"));
		Assert.Equal("1/3", Label("enemiesLeftLabel"));
		Assert.True(Obj("overSpeedBarAnimator").GetComponent<Animator>().GetBool("BarEnabled"));
		Assert.Equal("7", Label("overSpeedBarText"));
		// 27 m/s × 3.6 = 97.2 km/h, which is below 100, so the bar is expected to switch off.
		Player.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 27);
		Wait(0.04f);
		Assert.False(Obj("overSpeedBarAnimator").GetComponent<Animator>().GetBool("BarEnabled"));
	}

	[Fact]
	public void HUD_without_an_arena_or_a_car_controller()
	{
		PlayerPrefs.SetInt("SelectedVehicleIndex", 5);
		Play("FreeRoam");
		Wait(0.04f);
		// With no RCC_CarControllerV3 on the chopper and no arena in FreeRoam, the nitro bar stays
		// at 0 and the enemies label stays empty.
		Assert.Equal(0, Obj("nosBar").GetComponent<Slider>().value);
		Assert.Equal("", Label("enemiesLeftLabel"));
		Assert.Equal("0", Label("totalPointsLabel"));
	}

	[Fact]
	public void G3_Clock_counts_down_from_5_00_and_blinks()
	{
		Play("Arena1");
		Wait(0.5f);
		// The clock starts at 300 s; after 0.5 s (25 frames) it holds 299.5, which is shown as
		// "4:59".
		Assert.Equal("4:59", Label("LastTime"));
		Color vip = Obj("VipButtonLabel").GetComponent<Text>().color;
		Wait(0.42f);
		Assert.NotEqual(vip, Obj("VipButtonLabel").GetComponent<Text>().color);
		// From 59.5, 0.02 + 0.22 s later the clock holds 59.26, which is shown as "0:59", and the
		// label colour is expected to have changed in between.
		Clock.f_LastTime = 59.5f;
		Wait(0.02f);
		Color shown = Obj("LastTime").GetComponent<Text>().color;
		Wait(0.22f);
		Assert.Equal("0:59", Label("LastTime"));
		Assert.NotEqual(shown, Obj("LastTime").GetComponent<Text>().color);
	}

	[Theory]
	[InlineData(null, 300, false)]
	[InlineData("PaySuccess11", 300, true)]
	[InlineData("PaySuccess12", 600, false)]
	[InlineData("PaySuccess14", 600, true)]
	public void Clock_start_value_and_resurrection_follow_the_items(string item, float start, bool resurrection)
	{
		if (item != null) PlayerPrefs.SetInt(item, 1);
		Play("Arena2");
		// Precision 1 tolerates the single frame that Play has already run: 299.98 rounds to
		// 300.0.
		Assert.Equal(start, Clock.f_LastTime, 1);
		Assert.Equal(resurrection, Clock.canResurrection);
		Assert.Equal(item != "PaySuccess14", On("VipButton"));
	}

	[Fact]
	public void Clock_end_resurrects_once_then_ends_the_game()
	{
		PlayerPrefs.SetInt("PaySuccess11", 1);
		Play("Arena1");
		// 0.01 s runs out within one 0.02 s frame. The first expiry spends the resurrection and
		// resets the clock to 300; the second ends the game.
		Clock.f_LastTime = 0.01f;
		Wait(0.02f);
		Assert.Equal(300, Clock.f_LastTime, 1);
		Clock.f_LastTime = 0.01f;
		Wait(0.02f);
		Assert.False(Game.isStartGame);
		Assert.True(On("gameoverCanvas"));
	}

	[Fact]
	public void Clock_end_shows_the_resurrection_board_while_item_11_is_unpaid()
	{
		Play("Arena1");
		Clock.f_LastTime = 0.01f;
		Wait(0.02f);
		Assert.True(On("ResurrectionBoard"));
		// While the resurrection board is up, time is frozen but the game still counts as started.
		Assert.Equal(0, Time.timeScale);
		Assert.True(Game.isStartGame);
	}

	[Fact]
	public void G4_GameOver_swaps_to_the_gameover_canvas()
	{
		Play("Arena1");
		Game.GameOver(TCS_GameplayHandler.GameOverState.GameOver);
		Assert.False(Game.isStartGame);
		// Single also proves nothing else reached the activity, since the constructor's reset
		// cleared Calls.
		Assert.Equal("ShowCpVideo()", Calls.Single());
		Assert.False(On("gameplayCanvas"));
		Assert.True(On("gameoverCanvas"));
	}

	[Fact]
	public void G5_Purchase_boards_pause_and_continue()
	{
		Play("Arena1");
		Clock.ShowDoubleBoard();
		Assert.True(On("DoubleTimeBoard"));
		Assert.Equal(0, Time.timeScale);
		Clock.CloseBoardContinue();
		Assert.Equal(1, Time.timeScale);
		Clock.ShowGroundBoard();
		Assert.True(On("GroundBoard"));
		// ShowAddSpeedBoard reports true while PaySuccess10 is unset. GetNumCall("0") sets that
		// key to 1, after which it reports false.
		Assert.True(Clock.ShowAddSpeedBoard());
		Assert.True(On("AddSpeedBoard"));
		Assert.Equal(0, PlayerPrefs.GetInt("PaySuccess10"));
		GiftManager.Instance.GetNumCall("0");
		Assert.False(Clock.ShowAddSpeedBoard());
		Assert.Equal(1, PlayerPrefs.GetInt("PaySuccess10"));
	}

	[Fact]
	public void G6_OptionsMenu_pauses_and_resumes()
	{
		Play("Arena1");
		Hud.OptionsMenu();
		Assert.Equal("ShowCpVideo()", Calls.Single());
		Assert.True(On("optionsMenu"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		// A second call toggles back, restoring time scale 1 and unpausing audio.
		Hud.OptionsMenu();
		Assert.False(On("optionsMenu"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void EnableMenu_null_only_closes_the_options()
	{
		Play("Arena1");
		Hud.OptionsMenu();
		Hud.EnableMenu(null);
		Assert.False(On("optionsMenu"));
		Assert.True(On("gameplayCanvas"));
		Hud.EnableMenu(Obj("tiltInfo"));
		Assert.True(On("tiltInfo"));
	}

	[Fact]
	public void G7_ResetCar_puts_the_player_back_at_the_spawn_point()
	{
		Play("Arena1");
		Player.transform.position = new Vector3(1, 2, 3);
		// (0, 90, 0) is turned into a quaternion by the stub's Euler; after ResetCar, the rotation
		// read back is expected to be the spawn rotation, (0, 0, 0).
		Player.transform.eulerAngles = new Vector3(0, 90, 0);
		Player.GetComponent<Rigidbody>().velocity = new Vector3(5, 0, 0);
		Player.GetComponent<Rigidbody>().angularVelocity = new Vector3(0, 1, 0);
		Hud.ResetCar();
		Assert.Equal("(10.00, 0.00, 20.00)", Player.transform.position.ToString());
		Assert.Equal("(0.00, 0.00, 0.00)", Player.transform.eulerAngles.ToString());
		Assert.Equal(Vector3.zero, Player.GetComponent<Rigidbody>().velocity);
		Assert.Equal(Vector3.zero, Player.GetComponent<Rigidbody>().angularVelocity);
	}

	[Fact]
	public void G8_RestartScene_reloads_and_MainMenu_loads_scene_0()
	{
		Play("Arena3");
		Wait(1);
		Hud.RestartScene();
		Wait(0.02f);
		Assert.Equal("Arena3", SceneManager.GetActiveScene().name);
		// Precision 0 tolerates the frame run after the reload: 299.98 rounds to 300, so the
		// elapsed second was discarded.
		Assert.Equal(300, Clock.f_LastTime, 0);
		Hud.MainMenu();
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Assert.NotNull(Menu);
	}

	[Fact]
	public void M12_item_12_adds_5_00_to_a_running_clock()
	{
		Play("Arena1");
		Wait(0.5f);
		GiftManager.Instance.PaySuccess("12");
		// 299.5 + 300 = 599.5 s, which is shown as "9:59".
		Assert.Equal("9:59", Label("LastTime"));
	}
}
