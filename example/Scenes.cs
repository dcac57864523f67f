// The engine's part that its editor would hold: the vehicle asset and the scenes in build order,
// each built of blank placeholders with the components that the scripts' fields ask for.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>The gameplay scenes that the main menu's SelectScene names; only Arena ones hold an arena.</summary>
	public static readonly string[] Gameplay = { "Arena1", "Arena2", "Arena3", "FreeRoam" };

	/// <summary>Fills the vehicle asset, then adds the main menu (index 0) and the gameplay scenes.</summary>
	public static void Add()
	{
		// Only a price of 0 unlocks a vehicle, so Car0 is the one owned from the start; Car2 is
		// the one car kept out of arenas, and the chopper is the one vehicle kept off the highway.
		TCS_PlayerVehicles.Instance.vehicles = new[]
		{
			Vehicle("Car0", 0, true, true, false),
			Vehicle("Car1", 5000, true, true, false),
			Vehicle("Car2", 10000, false, true, false),
			Vehicle("Car3", 15000, true, true, false),
			Vehicle("Car4", 20000, true, true, false),
			Vehicle("Chopper5", 30000, true, false, true),
		};
		// Added first so that it takes build index 0; the four gameplay scenes then take indices 1
		// to 4 in array order.
		EngineHost.AddScene("MainMenu", MainMenu);
		// Each lambda captures its own iteration's name, so Arena1 to Arena3 build with an arena
		// and FreeRoam without one.
		foreach (string name in Gameplay) EngineHost.AddScene(name, () => GameplayScene(name.StartsWith("Arena")));
	}

	static TCS_PlayerVehicles.PlayerVehicle Vehicle(string name, int price, bool arena, bool highway, bool chopper)
	{
		// Prefabs are skipped when a scene loads, so these vehicles outlive scene changes.
		GameObject prefab = EngineHost.Prefab(name);
		// The Rigidbody comes first because TCS_PlayerHandler.speed reads it.
		prefab.AddComponent<Rigidbody>();
		if (chopper) prefab.AddComponent<ChopperController>();
		else prefab.AddComponent<RCC_CarControllerV3>();
		return new TCS_PlayerVehicles.PlayerVehicle { vehicle = prefab.AddComponent<TCS_PlayerHandler>(), price = price, unlocked = price == 0, selectableForArena = arena, selectableForHighway = highway };
	}

	static void MainMenu()
	{
		new GameObject("GiftManager").AddComponent<GiftManager>();
		// Builders run inside EngineHost.LoadScene while building is set, so Awake and OnEnable
		// come only after this method returns, by which time these fields are filled.
		TCS_MenuHandlerMainMenu menu = Fill(new GameObject("MenuHandlerMainMenu").AddComponent<TCS_MenuHandlerMainMenu>());
		Fill(new GameObject("MenuInit").AddComponent<MenuInitScript>());
		Fill(new GameObject("ExitPrompt").AddComponent<ExitPrompt>());
		// spawnTransform and showroomCamera exist only because Fill made them above, so this must
		// follow Fill.
		menu.spawnTransform.position = new Vector3(0, 0, 5);
		menu.showroomCamera.AddComponent<TCS_OrbitCamera>().target = menu.spawnTransform;
		// Fill gave every field ending in Button a Button component, which is what GetComponent
		// finds here.
		menu.arena2Button.GetComponent<Button>().enabled = false;
		menu.arena3Button.GetComponent<Button>().enabled = false;
		// Each name must match a placeholder made above; Exit is the ExitPrompt field that its
		// Wait coroutine shows again after 4 seconds.
		Hide("optionsMenu", "graphicsMenu", "gameTypeMenu", "selectVehicleMenu", "showroom", "freeRideStagesMenu", "parkingStagesMenu",
			"getCoinsMenu", "loadingMenu", "levelSelectMenu", "selectButton", "cantSelectThisVehicle", "buyThisVehicle", "showroomCamera", "CarGiftBoard", "Exit");
	}

	static void GameplayScene(bool arena)
	{
		Fill(new GameObject("GameplayHandler").AddComponent<TCS_GameplayHandler>()).spawnPoint.position = new Vector3(10, 0, 20);
		if (arena)
		{
			GameObject[] aiCars = { new GameObject("AiCar1"), new GameObject("AiCar2"), new GameObject("AiCar3") };
			new GameObject("ArenaHandler").AddComponent<TCS_ArenaHandler>().Levels = new[] { new TCS_ArenaHandler.Level { AiCars = aiCars } };
		}
		Fill(new GameObject("GameInit").AddComponent<GameInitScript>());
		Fill(new GameObject("MenuHandlerGameplay").AddComponent<TCS_MenuHandlerGameplay>());
		new GameObject("platform02");
		Hide("DoubleTimeBoard", "ResurrectionBoard", "AddSpeedBoard", "GroundBoard", "gameoverCanvas", "optionsMenu", "tiltInfo");
	}

	/// <summary>Gives each empty public field of the script a placeholder named after it; a button gets a Button and a label.</summary>
	static T Fill<T>(T script) where T : MonoBehaviour
	{
		// DeclaredOnly leaves inherited public fields untouched.
		foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
		{
			// Boxed value-type fields are never null, so they are skipped here, as are fields
			// already set.
			if (field.GetValue(script) != null) continue;
			if (field.FieldType == typeof(Sprite))
			{
				field.SetValue(script, new Sprite { name = field.Name });
				continue;
			}
			// Any remaining field that is not a Unity Object gets nothing.
			if (!typeof(Object).IsAssignableFrom(field.FieldType)) continue;
			GameObject placeholder = new GameObject(field.Name);
			if (field.Name.EndsWith("Button"))
			{
				placeholder.AddComponent<Button>();
				GameObject label = new GameObject(field.Name + "Label");
				label.AddComponent<Text>();
				label.transform.parent = placeholder.transform;
			}
			if (field.FieldType == typeof(GameObject)) field.SetValue(script, placeholder);
			else if (field.FieldType == typeof(Transform)) field.SetValue(script, placeholder.transform);
			else field.SetValue(script, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(field.FieldType).Invoke(placeholder, null));
		}
		return script;
	}

	static void Hide(params string[] names)
	{
		// Find also returns inactive objects, so a name already hidden is found again.
		foreach (string name in names) EngineHost.Find(name).SetActive(false);
	}
}
