using UnityEngine;

public class Rotator : MonoBehaviour {
	
	public float rotationSpeed;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		rotate(rotationSpeed);
	}

	public void rotate(float rotationSpeed)
    {
		// rotationSpeed is degrees per second about the local up axis. 90 gives a quarter turn
		// each second.
		transform.Rotate(Vector3.up * rotationSpeed * Time.deltaTime);
    }
}
