// Stand-in for the VR headset SDK: CardboardHead reads no sensor and turns nothing; Cardboard.SDK holds
// VRModeEnabled.
using UnityEngine;

public class CardboardHead : MonoBehaviour {}

public class Cardboard
{
	public static Cardboard SDK = new Cardboard();
	public bool VRModeEnabled = true;
}
