// The host's part that Unity plays in the game: builds the scene, runs the frame loop on typed
// input and prints the state after each line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Example
{
	/// <summary>
	/// Game seconds per frame, so Run takes 20 frames for each second and each Step adds this to
	/// Time.time.
	/// </summary>
	public const float FrameTime = 0.05f;

	public static void Main()
	{
		// Lets float.Parse take "0.5" and State print dots whatever the machine's regional
		// settings.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		BuildScene();
		// ReadLine gives null at the end of input, which ends the loop; an empty line still prints
		// a State.
		for (string line; (line = Console.ReadLine()) != null; Console.WriteLine(State()))
			foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
			{
				// "Horizontal=-1" sets an axis and throws if the value is not a number; a bare
				// number runs that many seconds; any other word is pressed for the next frame
				// only, as Step clears presses at its end.
				string[] axis = word.Split('=');
				if (axis.Length == 2)
					FrameLoop.SetAxis(axis[0], float.Parse(axis[1]));
				else if (float.TryParse(word, out float seconds))
					Run(seconds);
				else
					FrameLoop.Press(word);
			}
	}

	public static void Run(float seconds)
	{
		// Rounds to whole frames: 1.5 s gives 30, 9.9 s gives 198, and zero or less gives none.
		for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
			FrameLoop.Step(FrameTime);
	}

	// The scene as a scene file would hold it: objects, tags, layers and inspector values.
	public static void BuildScene()
	{
		GameObject player = Make("Player", Vector3.zero, "Player", 2);
		player.AddComponent<PlayerTankMovement>();
		player.AddComponent<TankHealth>();
		AddShieldTracker(player);
		AirStrikeAttack airStrike = player.AddComponent<AirStrikeAttack>();
		// Prefabs are inactive, so the Find calls and the frame loop skip them; only their copies
		// act or are counted.
		airStrike.airStrikeParticleSystem = Prefab("Air Strike Particles").transform;
		airStrike.jetPassBySound = new AudioClip { name = "JetPassBy" };
		airStrike.audioSource = player.AddComponent<AudioSource>();
		SoundBlast soundBlast = player.AddComponent<SoundBlast>();
		soundBlast.soundBombParticleSystem = Prefab("Sound Bomb Particles").transform;
		soundBlast.m_TripodMask = 1 << 8;

		GameObject enemy = Make("Enemy", new Vector3(0, 0, 40), "Enemy", 2);
		// Yawed 180 degrees so that, 40 units out on +z, it faces back toward the player at the
		// origin.
		enemy.transform.rotation = Quaternion.AngleAxis(180, Vector3.up);
		enemy.AddComponent<NavMeshAgent>();
		EnemyTankAI ai = enemy.AddComponent<EnemyTankAI>();
		ai.raycastPosition = enemy.transform;
		ai.targetPlayer = player.transform;
		ai.shouldChase = true;
		ai.isTargetShield = true;
		TankShooting shooting = enemy.AddComponent<TankShooting>();
		// State counts only active Rigidbodies, so fired shells count and this inactive prefab
		// does not.
		shooting.m_Shell = Prefab("Shell").AddComponent<Rigidbody>();
		shooting.m_FireTransform = enemy.transform;
		enemy.AddComponent<TankHealth>();
		AddShieldTracker(enemy);

		Transform grids = Make("Power Grids", Vector3.zero, "PowerGrid").transform;
		for (int i = -1; i <= 1; i++)
			Make("Power Grid " + (i + 2), new Vector3(30 * i, 0, 60)).transform.parent = grids;
		// Disabled, so the frame loop skips its Update and it holds at z = -100.
		Make("Jet", new Vector3(0, 50, -100), "Stealth").AddComponent<JetController>().enabled = false;
		Make("Pilot Msg Panel", Vector3.zero).AddComponent<Animation>();
		GameObject afterStrikeMsg = Make("After Strike Msg", Vector3.zero);
		afterStrikeMsg.AddComponent<Text>();
		afterStrikeMsg.AddComponent<PilotMsg>();
		Make("airStrikeNumberText", Vector3.zero).AddComponent<Text>();
		Make("soundStrikeNumberText", Vector3.zero).AddComponent<Text>();

		foreach (Vector3 position in new[] { new Vector3(10, 0, 5), new Vector3(60, 0, 0) })
		{
			GameObject tripod = Make("Tripod", position, "Tripods", 2);
			tripod.layer = 8;
			tripod.AddComponent<TripodHealth>();
		}

		ShieldSpawnManager spawnManager = Make("Shield Spawn Manager", new Vector3(-10, 0, 0)).AddComponent<ShieldSpawnManager>();
		spawnManager.shieldPrefab = Prefab("Shield", "Shield", 1);
		// A trigger, so the frame loop reports a tank whose centre comes within 2 + 1 units of a
		// copy.
		spawnManager.shieldPrefab.GetComponent<Collider>().isTrigger = true;
		spawnManager.shieldPrefab.AddComponent<ShieldScript>();
		spawnManager.shieldPrefab.AddComponent<Rotator>().rotationSpeed = 90;
		spawnManager.SpawnShield();

		FleeTarget fleeTarget = Make("Flee Target", Vector3.zero).AddComponent<FleeTarget>();
		fleeTarget.fleePositions = new[] { new Vector3(-20, 0, -20), new Vector3(20, 0, -20), new Vector3(0, 0, -40) }
			.Select(position => Make("Flee Position", position).transform).ToArray();
		fleeTarget.positionSwitchGap = 3;
	}

	/// <summary>
	/// The constructor registers every object in GameObject.all; a radius of zero or less adds no
	/// collider.
	/// </summary>
	static GameObject Make(string name, Vector3 position, string tag = "Untagged", float radius = 0)
	{
		GameObject gameObject = new GameObject(name) { tag = tag };
		gameObject.transform.position = position;
		if (radius > 0)
			gameObject.AddComponent<Collider>().radius = radius;
		return gameObject;
	}

	static GameObject Prefab(string name, string tag = "Untagged", float radius = 0)
	{
		GameObject prefab = Make(name, Vector3.zero, tag, radius);
		prefab.SetActive(false);
		return prefab;
	}

	static void AddShieldTracker(GameObject tank)
	{
		ShieldTracker tracker = tank.AddComponent<ShieldTracker>();
		tracker.shieldIcon = Make(tank.name + " Shield Icon", Vector3.zero).AddComponent<SpriteRenderer>();
		tracker.shieldActivationTime = 5;
		tracker.shieldRegenerationGap = 5;
	}

	/// <summary>
	/// Throws if the player, an active EnemyTankAI, the grid parent, the jet, an AudioSource, the
	/// flee target or a labelled Text is missing. Mode takes the first true flag of chase, shield,
	/// flee. The grid count drops one because GetComponentsInChildren lists the parent's own
	/// Transform too: with one grid inactive, 3 - 1 = 2.
	/// </summary>
	public static string State()
	{
		EnemyTankAI ai = GameObject.FindObjectOfType<EnemyTankAI>();
		ShieldTracker[] trackers = GameObject.FindObjectsOfType<ShieldTracker>();
		ShieldScript[] pickups = GameObject.FindObjectsOfType<ShieldScript>();
		AudioSource audio = GameObject.FindObjectOfType<AudioSource>();
		return $"t={Time.time:0.##} player={Place(GameObject.Find("Player").transform)} enemy={Place(ai.transform)}"
			+ $" mode={(ai.isTargetPlayer ? "chase" : ai.isTargetShield ? "shield" : ai.isFleeing ? "flee" : "idle")}"
			+ $" shells={GameObject.FindObjectsOfType<Rigidbody>().Length}"
			+ $" shield={string.Join("/", trackers.Select(t => t.shieldIcon.color.a > 0 ? "on" : "off"))} pickups={pickups.Length}"
			+ $" spin={(pickups.Length > 0 ? Heading(pickups[0].transform) : "-")} strikes={Label("airStrikeNumberText")}"
			+ $" grids={GameObject.FindGameObjectWithTag("PowerGrid").GetComponentsInChildren<Transform>().Count(t => t.gameObject.activeInHierarchy) - 1}"
			+ $" jet={Round(GameObject.FindWithTag("Stealth").transform.position.z)} sound={(audio.isPlaying ? audio.clip.name : "-")}"
			+ $" bombs={Label("soundStrikeNumberText")} tripods={GameObject.FindObjectsOfType<TripodHealth>().Length}"
			+ $" marker={Point(GameObject.FindObjectOfType<FleeTarget>().transform)} msg=\"{Label("After Strike Msg")}\"";
	}

	static string Label(string name) => GameObject.Find(name).GetComponent<Text>().text;
	/// <summary>
	/// Adding 0 turns negative zero into positive, so -0.04 prints "0.0", not "-0.0".
	/// </summary>
	static string Round(float value) => (Math.Round(value, 1) + 0).ToString("0.0");
	/// <summary>
	/// Angle of forward from +z toward +x; adding 360 before % 360 maps atan2's -180 for facing -z
	/// to 180, and a rounded 360 wraps to 0.
	/// </summary>
	static string Heading(Transform t) => ((int)Math.Round(Math.Atan2(t.forward.x, t.forward.z) * 180 / Math.PI + 360) % 360).ToString();
	static string Point(Transform t) => Round(t.position.x) + "," + Round(t.position.z);
	/// <summary>
	/// As "5.0,0.0@90".
	/// </summary>
	static string Place(Transform t) => Point(t) + "@" + Heading(t);
}
