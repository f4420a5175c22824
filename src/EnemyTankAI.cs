using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Movement modes are set through SetEnemyStatus. Update runs every mode whose flag is set, in
/// order, so the last SetPath in a frame wins.
/// </summary>
public class EnemyTankAI : MonoBehaviour
{

    public Transform targetPlayer;
    private NavMeshAgent agent;
    private NavMeshPath path = new NavMeshPath();
    private bool hasFoundPath;
    public Transform raycastPosition;
    public LayerMask m_TankMask;

    public bool alreadyFired;
    public float playerCheckDistance = 30f;
    public float waitforSecondsBeforeAttack = 2f;

    public bool shouldChase = false;
    public bool isTargetPlayer = false;
    public bool isTargetShield = false;
    public bool isFleeing = false;


    // Use this for initialization
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        alreadyFired = false;
    }

    // Update is called once per frame
    void Update()
    {

        if (isTargetPlayer)
            MoveTowardsPlayer();

		if (isTargetShield)
			MoveTowardsShield();

        if (isFleeing)
            FleeFromPlayer();

        // alreadyFired lets only one ShootPlayer run at a time. It is cleared after
        // waitforSecondsBeforeAttack, so there is at most one shot check per 2s by default.
        if(!alreadyFired){
            alreadyFired = true;
            StartCoroutine(ShootPlayer());
        }
    }

    public void MoveTowardsPlayer()
    {
        agent.acceleration = 8f;
        //Adjust Stopping Distance
        agent.stoppingDistance = 15f;
        if (targetPlayer == null)
            targetPlayer = GameObject.FindGameObjectWithTag("Player").transform;

        // A path is applied only while shouldChase is set and the path is complete or partial.
        hasFoundPath = agent.CalculatePath(targetPlayer.position, path);

        if (hasFoundPath && shouldChase)
        {
            if (path.status == NavMeshPathStatus.PathComplete ||
                path.status == NavMeshPathStatus.PathPartial)
            {
                agent.SetPath(path);
            }
        }
        //player is in front of enemy tank, turn turret manually
        if (agent.velocity.sqrMagnitude <= 0f && shouldChase == true)
        {
            LookTowardsPlayer();
        }

    }


	public void MoveTowardsShield()
	{
		agent.acceleration = 12f;
		//Adjust Stopping Distance
		agent.stoppingDistance = 0f;
		//Scan whether shield is present
		ShieldScript shield = FindObjectOfType<ShieldScript>();
		// With no shield left in the scene, the tank falls back to chasing the player.
		if(shield == null)
		{
			SetEnemyStatus(true, false, false);
			return;
		}
		Transform shieldTarget = shield.gameObject.transform;

		hasFoundPath = agent.CalculatePath(shieldTarget.position, path);

		if (hasFoundPath && shouldChase)
		{
			if (path.status == NavMeshPathStatus.PathComplete ||
				path.status == NavMeshPathStatus.PathPartial)
			{
				agent.SetPath(path);
			}
		}
		//player is in front of enemy tank, turn turret manually
		if (agent.velocity.sqrMagnitude <= 0f && shouldChase == true)
		{
			LookTowardsPlayer();
		}

	}


    public void FleeFromPlayer()
    {
        agent.acceleration = 15f;
        targetPlayer = GameObject.FindGameObjectWithTag("Player").transform;
        // Flee point is 70 units ahead of the player's facing. Player at (0,0,0) facing +z gives
        // (0,0,70).
        Vector3 fleeTarget = targetPlayer.position + targetPlayer.forward * 70f;
        hasFoundPath = agent.CalculatePath(fleeTarget, path);

        if (hasFoundPath && shouldChase)
        {
            Debug.Log("Fleeing");
            if (path.status == NavMeshPathStatus.PathComplete ||
                path.status == NavMeshPathStatus.PathPartial)
            {
                agent.SetPath(path);
            }
        }
        //player is in front of enemy tank, turn turret manually
        if (agent.velocity.sqrMagnitude <= 0f && shouldChase == true)
        {
            LookTowardsPlayer();
        }
    }

    public void SetEnemyStatus(bool targetPlayer, bool targetShield, bool flee)
    {
        isTargetPlayer = targetPlayer;
		isTargetShield = targetShield;
        isFleeing = flee;
    }

    //Shoot only if player is within the check distance
    private IEnumerator ShootPlayer()
    {
        // The ray follows the tank body's forward from raycastPosition for up to
        // playerCheckDistance. The first thing hit must be tagged Player, so anything in between
        // blocks the shot.
        Vector3 fwd = transform.TransformDirection(Vector3.forward);
        RaycastHit hit;
        // Does the ray intersect any objects which shhould be hit
        //Send Raycast from the tank muzzle only to the player
        if (Physics.Raycast(raycastPosition.position, fwd, out hit, playerCheckDistance) &&
            hit.transform.CompareTag("Player"))
        {
            Debug.Log("Player Found");
            GetComponent<TankShooting>().EnemyFire();
        }

        yield return new WaitForSeconds(waitforSecondsBeforeAttack);
        //Shoot and not allow to shoot again until the wait is over
        alreadyFired = false;
    }

    public void LookTowardsPlayer()
    {
        // LookAt turns the whole tank, not only a turret.
        transform.LookAt(targetPlayer);
    }
}
