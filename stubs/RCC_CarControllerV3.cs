// Stand-in for the car physics plug-in's controller, not the plug-in: only the nitro amount that
// the HUD reads.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour {

	// Nitro left, 0 to 100.
	public float NoS = 100;
}
