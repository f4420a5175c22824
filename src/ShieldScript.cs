using UnityEngine;

/// <summary>
/// Marks a shield pickup, so that the enemy AI can find it.
/// </summary>
public class ShieldScript : MonoBehaviour {
}
