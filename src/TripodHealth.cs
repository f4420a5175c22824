using UnityEngine;

public class TripodHealth : MonoBehaviour {

	public float m_StartingHealth = 100f;
	private float m_CurrentHealth;

	void Start()
	{
		m_CurrentHealth = m_StartingHealth;
	}

	// At zero or below the tripod is knocked out.
	public void TakeDamage(float amount)
	{
		m_CurrentHealth -= amount;
		if (m_CurrentHealth <= 0f)
			gameObject.SetActive(false);
	}
}
