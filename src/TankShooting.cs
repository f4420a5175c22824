/*
 * Copies the shell prefab at the fire point and sets its velocity to the fire point's forward
 * times m_LaunchForce.
 */
using UnityEngine;

public class TankShooting : MonoBehaviour {

	public Rigidbody m_Shell;
	public Transform m_FireTransform;
	public float m_LaunchForce = 20f;

	public void EnemyFire()
	{
		Rigidbody shellInstance = Instantiate(m_Shell, m_FireTransform.position, m_FireTransform.rotation);
		shellInstance.velocity = m_FireTransform.forward * m_LaunchForce;
	}
}
