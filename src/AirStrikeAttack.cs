/*
 * Spends one stored air-strike charge when the "AirStrike" button is pressed and then runs a timed
 * sequence. About 3.5 s in, the jet sound plays; at 8 s the pilot message has played and the jet
 * controller is switched on; 3 s later one power grid is knocked out; 4 s after that the jet is
 * reset. The charge count is kept in PlayerPrefs under "AirStrike", and SetStatus reloads it into
 * the field and the label. While airStrikeCalled is true, further presses do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CnControls;

public class AirStrikeAttack : MonoBehaviour {

	//Public Variables
	public Transform airStrikeParticleSystem;
	public GameObject airStrikeNumberText;
	public GameObject jetPlane;
	public AudioClip jetPassBySound;
	public AudioSource audioSource;

	//Private Variables
	public bool airStrikeCalled = false;
	private Vector3 jetPlaneInitialPosition;
	private GameObject pilotMsgPanel;
	private GameObject airStrikeMsg;
	private int airStrikeLeft;
	private GameObject gridManager;


	void Start()
	{
		jetPlane = GameObject.FindGameObjectWithTag("Stealth");
		// The local position is saved so the jet can be put back at the end of each strike.
		jetPlaneInitialPosition = jetPlane.transform.localPosition;
		pilotMsgPanel = GameObject.Find("Pilot Msg Panel");
		gridManager = GameObject.FindGameObjectWithTag("PowerGrid");
		airStrikeMsg = GameObject.Find("After Strike Msg");
		airStrikeNumberText = GameObject.Find("airStrikeNumberText");
		SetStatus();
	}

	void Update()
	{
		if(Application.isMobilePlatform)
		{
			MobileInput();
		}
		else
		{
			DesktopInput();
		}
	}

	public void DesktopInput()
	{
		if(CnInputManager.GetButtonDown("AirStrike"))
		{
			StartCoroutine(AirAttack());
		}
	}

	public void MobileInput()
	{
		if(CnInputManager.GetButtonDown("AirStrike"))
		{
			StartCoroutine(AirAttack());
		}
	}

	//Call Airstrike
	IEnumerator AirAttack()
	{
		// A press with no charges left, or during a running strike, starts a coroutine that only
		// yields once.
		if(airStrikeLeft > 0 && airStrikeCalled == false)
		{
			StartCoroutine(AirAttackSound());
			airStrikeCalled = true;
			airStrikeLeft -= 1;
			PlayerPrefs.SetInt("AirStrike", airStrikeLeft);
			PlayerPrefs.Save();
			SetStatus();
			// This replaces the "x" count that SetStatus just wrote, and it stays until the final
			// SetStatus call.
			airStrikeNumberText.GetComponent<Text>().text = "wait" ;
			pilotMsgPanel.GetComponent<Animation>().Play("PilotMsg");
			yield return new WaitForSeconds(8f);
			jetPlane.GetComponent<JetController>().enabled = true;
			yield return new WaitForSeconds(3f);
			DestroyPowerGrid();
			//Time Until Jet Reaches the Position to Destroy the Grid.
			yield return new WaitForSeconds(4f);
			//Reset Jet Postion
			jetPlane.transform.localPosition = jetPlaneInitialPosition;
			jetPlane.GetComponent<JetController>().enabled = false;
			airStrikeCalled = false;
			SetStatus();
		}
		else
		yield return null;
	}

	//Airstrike Sound
	IEnumerator AirAttackSound()
	{
		yield return new WaitForSeconds(3.5f);
		audioSource.clip = jetPassBySound;
		audioSource.Play();
	}


	//Set Status
	public void SetStatus()
	{
		// A missing key reads as 0, so strikes stay locked.
		airStrikeLeft = PlayerPrefs.GetInt("AirStrike");
		airStrikeNumberText.GetComponent<Text>().text = "x" + airStrikeLeft;
	}

	//Destroy Enemy powergrid here.
	public void DestroyPowerGrid()
	{
		Transform[] totalGrids =  gridManager.GetComponentsInChildren<Transform>();
		bool powerGridDestroyed = false;
		// The loop starts at 1 because GetComponentsInChildren returns the manager's own Transform
		// first.
		for(int i=1; i < totalGrids.Length; i++)
		{
			if(totalGrids[i].gameObject.activeInHierarchy)
			{
				totalGrids[i].gameObject.SetActive(false);
				Debug.Log("Power Grid Name: " + totalGrids[i].gameObject.name);
				Instantiate(airStrikeParticleSystem, totalGrids[i].position,
					totalGrids[i].rotation);
				powerGridDestroyed = true;
				// Only the first active child is destroyed. For example, if A is inactive and B
				// and C are active, only B goes. If none is active, false is reported.
				break;
			}
		}
		airStrikeMsg.GetComponent<PilotMsg>().OnePowerGridDestroyed(powerGridDestroyed);
	}

}
