using UnityEngine;

/// <summary>
/// Every player vehicle with its price and where it may be driven; the list is filled as the
/// engine loads the asset.
/// </summary>
public class TCS_PlayerVehicles : ScriptableObject {

	private static TCS_PlayerVehicles _Instance;

	[System.Serializable]
	public class PlayerVehicle
	{
		public TCS_PlayerHandler vehicle;
		public int price;
		public bool unlocked;
		public bool selectableForArena = true;
		public bool selectableForHighway = true;
	}

	public PlayerVehicle[] vehicles = new PlayerVehicle[0];

	public static TCS_PlayerVehicles Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = CreateInstance<TCS_PlayerVehicles>();
			}

			return _Instance;
		}
	}
}
