using UnityEngine;

public class PlayerTankMovement : MonoBehaviour
{

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		float moveX = Input.GetAxisRaw("Horizontal");
		float moveZ = Input.GetAxisRaw("Vertical");

		Vector3 movement = new Vector3(moveX, 0f, moveZ);
		// With no input, rotation is skipped so the tank keeps its last heading.
		if (movement != Vector3.zero)
			transform.rotation = Quaternion.LookRotation(movement);
		// Moves at 5 units per second in world space, so heading does not change travel direction.
		transform.Translate(movement * 5f * Time.deltaTime,Space.World);
	}
}
