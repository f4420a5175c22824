using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Steps this object through fleePositions, one step every positionSwitchGap seconds.
/// </summary>
public class FleeTarget : MonoBehaviour {

	//Public Variables
	public Transform[] fleePositions;
	public float positionSwitchGap;

	//Private Variables
	private bool swithPosition;
	private int positioCounter;
	private int totalPositionCounter;

	void Start()
	{
		swithPosition = true;
		positioCounter = 0;
		totalPositionCounter = fleePositions.Length;  
		AlocateNewPosition();
	}

	void Update()
	{
		AlocateNewPosition();
	}

	IEnumerator ChangePosition()
	{
		transform.position = fleePositions[positioCounter].position;
		positioCounter +=1;
		// After the last position the index wraps back to the first.
		if(positioCounter >= totalPositionCounter)
		{
			positioCounter = 0;
		}
		//Set gap time when new postion must be selected
		yield return new WaitForSeconds(positionSwitchGap);
		//Change position
		swithPosition = true;
	}

	public void AlocateNewPosition()
	{
		// The flag keeps only one ChangePosition running even though Update calls this every
		// frame.
		if(swithPosition)
		{
			//Change position to false
			swithPosition = false;
			StartCoroutine(ChangePosition());

		}

	}
}
