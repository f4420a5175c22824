// Stand-in for the Unity engine's player loop and its services (UnityEngine): time, input,
// platform, log and PlayerPrefs. FrameLoop is the host's side, which Unity itself does not have.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class FrameLoop
{
	static int frame;
	static List<(IEnumerator routine, int frame, float due)> routines = new();
	static HashSet<(Collider, Collider)> touching = new();

	public static void Reset()
	{
		GameObject.all.Clear();
		routines.Clear();
		touching.Clear();
		Input.axes.Clear();
		Input.pressed.Clear();
		Time.time = frame = 0;
	}

	public static void SetAxis(string name, float value) => Input.axes[name] = value;
	public static void Press(string button) => Input.pressed.Add(button);

	// One frame: Start, Update, coroutines whose wait is over, trigger messages.
	public static void Step(float deltaTime)
	{
		frame++;
		Time.deltaTime = deltaTime;
		Time.time += deltaTime;
		Component[] live = Object.FindObjectsOfType<Component>();
		foreach (Component c in live.Where(c => Alive(c) && !c.started))
		{
			c.started = true;
			Send(c, "Start");
		}
		foreach (Component c in live.Where(Alive))
			Send(c, "Update");
		foreach (var r in routines.ToArray())
			if (r.frame < frame && Time.time >= r.due - 1e-3f)
			{
				routines.Remove(r);
				Run(r.routine);
			}
		Collider[] colliders = Object.FindObjectsOfType<Collider>();
		HashSet<(Collider, Collider)> now = new();
		for (int i = 0; i < colliders.Length; i++)
			for (int j = i + 1; j < colliders.Length; j++)
			{
				Collider a = colliders[i], b = colliders[j];
				// Unlike Unity, a trigger message here needs no Rigidbody on either collider, and
				// it arrives after Update and coroutines rather than before them.
				if ((a.isTrigger || b.isTrigger) && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy &&
					(a.transform.position - b.transform.position).magnitude < a.radius + b.radius && now.Add((a, b)) && !touching.Contains((a, b)))
				{
					Message(a.gameObject, b);
					Message(b.gameObject, a);
				}
			}
		touching = now;
		Input.pressed.Clear();
	}

	// Runs a coroutine up to its next yield; null waits one frame, WaitForSeconds game time.
	internal static void Run(IEnumerator routine)
	{
		if (routine.MoveNext())
			routines.Add((routine, frame, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
	}

	static bool Alive(Component c) => c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);

	static void Message(GameObject target, Collider other)
	{
		foreach (Component c in target.components.ToArray())
			Send(c, "OnTriggerEnter", other);
	}

	static void Send(Component c, string message, params object[] args) =>
		c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
}

public static class Time
{
	public static float deltaTime { get; internal set; }
	public static float time { get; internal set; }
}

public static class Input
{
	internal static Dictionary<string, float> axes = new();
	internal static HashSet<string> pressed = new();
	/// <summary>
	/// An axis never set gives 0 here; Unity throws for an axis not set up in its Input Manager.
	/// </summary>
	public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
	public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
}

public static class Application
{
	/// <summary>
	/// Always false here; Unity reports the platform the game runs on.
	/// </summary>
	public static bool isMobilePlatform => false;
}

public static class Debug
{
	public static void Log(object message) => Console.Error.WriteLine(message);
}

// Kept in PlayerPrefs.txt in the working folder, one key=value a line.
public static class PlayerPrefs
{
	const string FileName = "PlayerPrefs.txt";
	static Dictionary<string, int> values;

	static Dictionary<string, int> Values => values ??= File.Exists(FileName)
		? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
		: new();

	public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;
	public static void SetInt(string key, int value) => Values[key] = value;
	public static void Save() => File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));
}
