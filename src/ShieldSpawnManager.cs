/*
 * Copies the shield prefab to this object's position and rotation.
 */
using UnityEngine;

public class ShieldSpawnManager : MonoBehaviour {

	public GameObject shieldPrefab;

	public void SpawnShield()
	{
		Instantiate(shieldPrefab, transform.position, transform.rotation);
	}
}
