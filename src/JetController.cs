using UnityEngine;

/// <summary>
/// Flies the jet forward while enabled. AirStrikeAttack enables it and resets it.
/// </summary>
public class JetController : MonoBehaviour {

	public float speed = 50f;

	void Update()
	{
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
	}
}
