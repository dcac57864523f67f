// Stand-in for the helicopter plug-in's controller, not the plug-in: the HUD only looks for it on
// the player's vehicle.
using UnityEngine;

public class ChopperController : MonoBehaviour {
}
