// Stand-in for the Unity engine's physics and navigation (UnityEngine): sphere colliders at their
// object's position, rays, overlap tests and bodies that move at their velocity; no collisions are
// solved. No obstacles either, so a nav path is the straight line to its end and always complete.
// An agent's acceleration is kept, not simulated.
using System;
using System.Linq;

namespace UnityEngine;

public class Collider : Component
{
	public float radius = 0.5f;
	public bool isTrigger;
}

public struct RaycastHit
{
	public Transform transform;
}

public class Rigidbody : Component
{
	public Vector3 velocity;
	void Update() => transform.position += velocity * Time.deltaTime;
}

public static class Physics
{
	// The nearest collider on the ray; one that holds the origin is passed over.
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
	{
		hitInfo = default;
		float nearest = maxDistance;
		foreach (Collider c in Object.FindObjectsOfType<Collider>())
		{
			Vector3 toCentre = c.transform.position - origin;
			float along = Vector3.Dot(toCentre, direction.normalized);
			float offset = toCentre.sqrMagnitude - along * along, r2 = c.radius * c.radius;
			if (toCentre.sqrMagnitude <= r2 || along < 0 || offset > r2)
				continue;
			float distance = along - (float)Math.Sqrt(r2 - offset);
			if (distance <= nearest)
			{
				nearest = distance;
				hitInfo.transform = c.transform;
			}
		}
		return hitInfo.transform != null;
	}

	public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
		Object.FindObjectsOfType<Collider>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 &&
			(c.transform.position - position).magnitude <= radius + c.radius).ToArray();
}

public enum NavMeshPathStatus { PathInvalid, PathComplete, PathPartial }

public class NavMeshPath
{
	public NavMeshPathStatus status;
	internal Vector3 end;
}

public class NavMeshAgent : Behaviour
{
	public float speed = 3.5f, acceleration = 8f, stoppingDistance;
	public Vector3 velocity;
	Vector3? destination;

	public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
	{
		path.end = targetPosition;
		path.status = NavMeshPathStatus.PathComplete;
		return true;
	}

	public bool SetPath(NavMeshPath path)
	{
		destination = path.end;
		return true;
	}

	// Moves at speed toward the path's end, facing where it goes, and stops within stoppingDistance.
	void Update()
	{
		velocity = Vector3.zero;
		if (destination == null)
			return;
		Vector3 toEnd = destination.Value - transform.position;
		float step = Math.Min(speed * Time.deltaTime, toEnd.magnitude - stoppingDistance);
		if (step <= 1e-3f)
			return;
		velocity = toEnd.normalized * (step / Time.deltaTime);
		transform.position += velocity * Time.deltaTime;
		transform.rotation = Quaternion.LookRotation(velocity);
	}
}
