using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Used on both player and enemy tanks. The object's tag decides which way the enemy AI reacts to a
/// pickup.
/// </summary>
public class ShieldTracker : MonoBehaviour {

    //Public varaible
    public SpriteRenderer shieldIcon;
    public TankHealth tankHealth;
    public float shieldActivationTime;
    public float shieldRegenerationGap;

    //enemy
    private GameObject enemyTank;


    // Use this for initialization
    void Start () {
        tankHealth = GetComponent<TankHealth>();
        //initialy sheild shouldnt be activated
        if (tankHealth.shieldActivated == false)
        {
            Color alphaColor = shieldIcon.color;
            alphaColor.a = 0f;
            shieldIcon.color = alphaColor;
        }

    }

    // Update is called once per frame
    void Update () {
    }

    public void DeactivateShieldIcon()
    {
        Color alphaColor = shieldIcon.color;
        alphaColor.a = 0f;
        shieldIcon.color = alphaColor;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Shield"))
        {
            //Destroy Shield object
            Destroy(other.gameObject);
            //activate shield
            tankHealth.shieldActivated = true;

            //Show the shield icon
            Color alphaColor = shieldIcon.color;
            alphaColor.a = 1f;
            shieldIcon.color = alphaColor;

			// An enemy that grabs a shield goes back to chasing. A player grab makes the enemy
			// flee.
			if(gameObject.CompareTag("Enemy"))
			{
				GetComponent<EnemyTankAI>().SetEnemyStatus(true, false, false);
			}
            else
            {
                enemyTank = GameObject.FindWithTag("Enemy");
                enemyTank.GetComponent<EnemyTankAI>().SetEnemyStatus(false, false, true);
            }

            // Each pickup starts its own timer, which turns the shield off and later respawns one.
            StartCoroutine(ShieldTimeActivated());
        }
    }



    /// <summary>
    /// After shieldActivationTime the shield turns off and the enemy is set back to chasing,
    /// whoever held it. After a further shieldRegenerationGap a new shield is spawned.
    /// </summary>
    IEnumerator ShieldTimeActivated()
    {
        //Player has shield activated, after which shield will go off
        yield return new WaitForSeconds(shieldActivationTime);
        
        //Adjust alpha so shield icon disappears
        Color alphaColor = shieldIcon.color;
        alphaColor.a = 0f;
        shieldIcon.color = alphaColor;

        //Set Shield to disabled
        tankHealth.shieldActivated = false;

        //enemy
        enemyTank = GameObject.FindWithTag("Enemy");
        enemyTank.GetComponent<EnemyTankAI>().SetEnemyStatus(true,false,false);

        //Wait the required time before spawning shield again
        yield return new WaitForSeconds(shieldRegenerationGap);

        //Spawn the shield again
        ShieldSpawnManager spawnManager = FindObjectOfType<ShieldSpawnManager>();
        spawnManager.SpawnShield();
        
    }
}
