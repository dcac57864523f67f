using UnityEngine;

/// <summary>
/// On each player vehicle: its energy, coins and speed.
/// </summary>
public class TCS_PlayerHandler : MonoBehaviour {

	public float totalEnergy = 100f;
	public int totalCoins;
	public int overSpeedCoins;

	// Speed in km/h, from the Rigidbody's velocity in m/s.
	public float speed
	{
		get
		{
			return GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
		}
	}
}
