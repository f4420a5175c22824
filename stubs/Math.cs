// Stand-in for the Unity engine's math types (UnityEngine): only what this game calls.
// Unity's conventions: left-handed, y up, +z forward; a yaw of 90 turns +z to +x.
using System;

namespace UnityEngine;

public enum Space { World, Self }

public struct Vector3
{
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero => new Vector3(0, 0, 0);
	public static Vector3 up => new Vector3(0, 1, 0);
	public static Vector3 forward => new Vector3(0, 0, 1);
	public float sqrMagnitude => Dot(this, this);
	public float magnitude => (float)Math.Sqrt(sqrMagnitude);
	/// <summary>
	/// Only an exact zero length gives zero here; Unity gives zero for lengths up to 1e-5.
	/// </summary>
	public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;
	public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
	public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
	public override bool Equals(object o) => o is Vector3 v && this == v;
	/// <summary>
	/// Every vector hashes to 0 here; Unity hashes the components.
	/// </summary>
	public override int GetHashCode() => 0;
}

public struct Quaternion
{
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity => new Quaternion(0, 0, 0, 1);
	internal Quaternion inverse => new Quaternion(-x, -y, -z, w);

	public static Quaternion AngleAxis(float angle, Vector3 axis)
	{
		Vector3 a = axis.normalized * (float)Math.Sin(angle * Math.PI / 360);
		return new Quaternion(a.x, a.y, a.z, (float)Math.Cos(angle * Math.PI / 360));
	}

	// Unity's order: z first, then x, then y.
	public static Quaternion Euler(Vector3 e) =>
		AngleAxis(e.y, Vector3.up) * AngleAxis(e.x, new Vector3(1, 0, 0)) * AngleAxis(e.z, Vector3.forward);

	// Yaw toward the direction, then pitch (positive x tips forward down), with y up.
	public static Quaternion LookRotation(Vector3 d) => Euler(new Vector3(
		(float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI),
		(float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0));

	public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
		a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
		a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

	public static Vector3 operator *(Quaternion q, Vector3 v)
	{
		Vector3 u = new Vector3(q.x, q.y, q.z), t = Vector3.Cross(u, v) * 2;
		return v + t * q.w + Vector3.Cross(u, t);
	}
}

public struct Color
{
	public float r, g, b, a;
}

public struct LayerMask
{
	public int value;
	public static implicit operator int(LayerMask mask) => mask.value;
	public static implicit operator LayerMask(int value) => new LayerMask { value = value };
}
