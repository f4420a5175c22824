/*
 * Sets this object's Text to say whether a power grid was destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class PilotMsg : MonoBehaviour {

	public void OnePowerGridDestroyed(bool powerGridDestroyed)
	{
		GetComponent<Text>().text = powerGridDestroyed ? "Power grid destroyed!" : "No power grid left to destroy.";
	}
}
