/*
 * Holds a flag telling whether the tank's shield is on.
 */
using UnityEngine;

public class TankHealth : MonoBehaviour {

	public bool shieldActivated = false;
}
