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
	private bool switchPosition;
	private int positionCounter;
	private int totalPositionCounter;

	void Start()
	{
		switchPosition = true;
		positionCounter = 0;
		totalPositionCounter = fleePositions.Length;  
		AlocateNewPosition();
	}

	void Update()
	{
		AlocateNewPosition();
	}

	IEnumerator ChangePosition()
	{
		transform.position = fleePositions[positionCounter].position;
		positionCounter +=1;
		// After the last position the index wraps back to the first.
		if(positionCounter >= totalPositionCounter)
		{
			positionCounter = 0;
		}
		//Set gap time when new postion must be selected
		yield return new WaitForSeconds(positionSwitchGap);
		//Change position
		switchPosition = true;
	}

	public void AlocateNewPosition()
	{
		// The flag keeps only one ChangePosition running even though Update calls this every
		// frame.
		if(switchPosition)
		{
			//Change position to false
			switchPosition = false;
			StartCoroutine(ChangePosition());

		}

	}
}
