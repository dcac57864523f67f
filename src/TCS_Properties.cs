using UnityEngine;

/// <summary>
/// The game's settings, made once and shared by every scene.
/// </summary>
public class TCS_Properties : ScriptableObject {

	private static TCS_Properties _Instance;

	[Header("Time")]
	public float timeScale = 1f;

	[Header("Testing")]
	public bool _1MMoneyForTesting = false;

	[Header("Over Speed")]
	// Speed in km/h from which the overspeed bar shows.
	public float minimumSpeedForOverSpeed = 100f;

	public static TCS_Properties Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = CreateInstance<TCS_Properties>();
			}

			return _Instance;
		}
	}
}
