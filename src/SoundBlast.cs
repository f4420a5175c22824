using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CnControls;

/// <summary>
/// Sound bomb that damages tripods within m_SoundExplosionRadius. The count is kept in PlayerPrefs
/// under "SoundWave".
/// </summary>
public class SoundBlast : MonoBehaviour
{

    //Public Variables
    public float m_SoundExplosionRadius = 20f;
    public LayerMask m_TripodMask;
    public Transform soundBombParticleSystem;
    public GameObject soundStrikeNumberText;

    //Private Variables
    private int soundStrikeLeft;


    void Start()
    {
        soundStrikeNumberText = GameObject.Find("soundStrikeNumberText");
        SetStatus();
    }

    void Update()
    {
        if (Application.isMobilePlatform)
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
        if (CnInputManager.GetButtonDown("SoundBomb"))
        {
            StartCoroutine(SoundBombAttack());
        }
    }

    public void MobileInput()
    {
        if (CnInputManager.GetButtonDown("SoundBomb"))
        {
            StartCoroutine(SoundBombAttack());
        }
    }

    //Call A Sound Bomb
    IEnumerator SoundBombAttack()
    {
        // There is no cooldown. Each press with bombs left spends one, and blasts can overlap.
        if (soundStrikeLeft > 0)
        {
            Instantiate(soundBombParticleSystem, transform.position, transform.rotation);
            soundStrikeLeft -= 1;
            PlayerPrefs.SetInt("SoundWave", soundStrikeLeft);
            PlayerPrefs.Save();
            SetStatus();
            //Wait for the particle effect of soundwave to be completed before attacking.

			//Sync this blast to the ending of particle animation.
            yield return new WaitForSeconds(0.5f);

            //Check For Sphere Colliders within the blast radius
            Collider[] colliders = Physics.OverlapSphere(transform.position, m_SoundExplosionRadius, m_TripodMask);

            // Each matching collider takes 100 damage, so a tripod with two colliders on the mask
            // is hit twice.
            for (int i = 0; i < colliders.Length; i++)
            {
                //player health and enemy set inside of health script
                if (colliders[i].gameObject.CompareTag("Tripods"))
                {
                    colliders[i].gameObject.GetComponent<TripodHealth>().TakeDamage(100);
                }
            }
        }
    }

    //Set Status
    public void SetStatus()
    {
        // A key that was never set reads as 0, so no bombs are available.
        soundStrikeLeft = PlayerPrefs.GetInt("SoundWave");
        soundStrikeNumberText.GetComponent<Text>().text = "x" + soundStrikeLeft;
    }
}
