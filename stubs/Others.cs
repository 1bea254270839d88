// Stand-ins for the other outside packages: TOD_Sky (a sky asset: its values are kept),
// CameraFilterPack_TV_Distorted (an image effect: only its enabled flag), hoMove (a waypoint mover:
// the type only), the Standard Assets' CrossPlatformInputManager (the engine's axes) and
// SocialNetworks (the device's share sheet: prints what would be shared).
using UnityEngine;

public class TOD_CycleParameters
{
	public float Hour;
}

public class TOD_WorldParameters
{
	public float Longitude, Latitude, UTC;
}

public class TOD_Sky : MonoBehaviour
{
	public TOD_CycleParameters Cycle = new TOD_CycleParameters();
	public TOD_WorldParameters World = new TOD_WorldParameters();
}

public class CameraFilterPack_TV_Distorted : MonoBehaviour { }

public class hoMove : MonoBehaviour
{
	public enum LoopType { }
}

public static class SocialNetworks
{
	public static void ShareURL(string title, string url) { Host.Print("Share: " + title + " " + url); }
}

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		public static float GetAxis(string name) { return Input.GetAxis(name); }
	}
}
