// Stand-in for the CnControls input package: hands button presses on to the stand-in Input.
namespace CnControls;

public static class CnInputManager
{
	public static bool GetButtonDown(string buttonName) => UnityEngine.Input.GetButtonDown(buttonName);
}
