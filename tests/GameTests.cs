/*
 * Plays the game headless through Example: each test resets the static engine, sets the strike and
 * bomb counts, builds the scene, runs whole frames and checks substrings of the State line. An
 * axis stays set until changed; a button counts only in the first frame of the next Play.
 */
using UnityEngine;
using Xunit;

// The engine state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// Reset leaves PlayerPrefs alone, so both counts are set on every new game.
	/// </summary>
	static void NewGame(int airStrikes = 0, int soundBombs = 0)
	{
		FrameLoop.Reset();
		PlayerPrefs.SetInt("AirStrike", airStrikes);
		PlayerPrefs.SetInt("SoundWave", soundBombs);
		Example.BuildScene();
	}

	static void Play(float seconds, string button = null)
	{
		if (button != null)
			FrameLoop.Press(button);
		Example.Run(seconds);
	}

	static void Sees(params string[] parts)
	{
		string state = Example.State();
		foreach (string part in parts)
			Assert.Contains(part, state);
	}

	static EnemyTankAI Enemy => GameObject.FindObjectOfType<EnemyTankAI>();

	[Fact]
	public void PlayerMovesFiveUnitsASecondTowardTheInputAndKeepsItsHeadingAtRest()
	{
		NewGame();
		FrameLoop.SetAxis("Horizontal", 1);
		// Twenty frames at five units a second end at x = 5, facing +x, heading 90.
		Play(1);
		Sees("player=5.0,0.0@90");
		FrameLoop.SetAxis("Horizontal", 0);
		Play(1);
		Sees("player=5.0,0.0@90");
	}

	[Fact]
	public void RotatorTurnsAQuarterEachSecondAtNinety()
	{
		NewGame();
		Play(1);
		Sees("spin=90");
	}

	[Fact]
	public void FleeTargetStepsEveryGapFromTheFirstPositionAndWrapsBackToIt()
	{
		NewGame();
		Play(1);
		Sees("marker=-20.0,-20.0");
		Play(3);
		Sees("marker=20.0,-20.0");
		Play(3);
		Sees("marker=0.0,-40.0");
		Play(3);
		Sees("marker=-20.0,-20.0");
	}

	[Theory]
	[InlineData(false, "shells=3")]
	[InlineData(true, "shells=0")]
	public void EnemyChasesToFifteenAndFiresOncePerWaitUnlessSomethingBlocksTheRay(bool blocked, string shells)
	{
		NewGame();
		Enemy.SetEnemyStatus(true, false, false);
		if (blocked)
			GameObject.FindObjectOfType<TripodHealth>().transform.position = new Vector3(0, 0, 8);
		Play(10);
		Sees("enemy=0.0,15.0@180 mode=chase", shells);
	}

	[Fact]
	public void EnemyGoesForTheShieldAndChasesWhenNoneIsLeft()
	{
		NewGame();
		Play(1);
		// From (0, 0, 40) toward the shield the direction is (-10, -40): atan2 gives about -166
		// degrees, and +360 makes 194.
		Sees("@194 mode=shield");
		Object.Destroy(GameObject.FindObjectOfType<ShieldScript>().gameObject);
		Play(Example.FrameTime);
		Sees("mode=chase");
	}

	[Fact]
	public void EnemyFleesToSeventyAheadOfThePlayerThenFacesIt()
	{
		NewGame();
		Enemy.SetEnemyStatus(false, false, true);
		Play(10);
		Sees("enemy=0.0,70.0@180 mode=flee");
	}

	[Fact]
	public void PlayerPickupMakesTheEnemyFleeUntilTheShieldEndsThenANewShieldSpawns()
	{
		NewGame();
		FrameLoop.SetAxis("Horizontal", -1);
		// The player's centre comes within 2 + 1 of the shield at x = -10 near x = -7, about 1.4
		// seconds in.
		Play(1.5f);
		Sees("mode=flee", "shield=on/off pickups=0");
		Assert.True(GameObject.Find("Player").GetComponent<TankHealth>().shieldActivated);
		FrameLoop.SetAxis("Horizontal", 1);
		Play(1);
		FrameLoop.SetAxis("Horizontal", 0);
		Play(4);
		Sees("mode=chase", "shield=off/off pickups=0");
		Assert.False(GameObject.Find("Player").GetComponent<TankHealth>().shieldActivated);
		Play(5);
		Sees("pickups=1");
	}

	[Fact]
	public void EnemyPickupSendsTheEnemyBackToChasing()
	{
		NewGame();
		// The shield starts about 41.2 units from the enemy, and the pickup needs the centres
		// within 2 + 1.
		Play(11);
		Sees("mode=chase", "shield=off/on pickups=0");
	}

	[Fact]
	public void AirStrikeSpendsOneCountAndKnocksOutOneGridOnItsTimeline()
	{
		NewGame(airStrikes: 2);
		Play(1, "AirStrike");
		Sees("strikes=wait", "sound=-");
		Play(9.9f, "AirStrike");
		Assert.Equal(1, PlayerPrefs.GetInt("AirStrike"));
		// z = 42.5 is 142.5 units past the jet's start at -100: 2.85 seconds at its speed of 50.
		Sees("grids=3", "sound=JetPassBy", "jet=42.5");
		Play(0.2f);
		Sees("grids=2", "msg=\"Power grid destroyed!\"");
		Play(4);
		Sees("strikes=x1", "jet=-100.0");
		Assert.False(GameObject.FindObjectOfType<JetController>().enabled);
	}

	[Fact]
	public void AirStrikeWithNoCountDoesNothing()
	{
		NewGame();
		Play(12, "AirStrike");
		Sees("strikes=x0", "grids=3", "msg=\"\"");
	}

	[Fact]
	public void AirStrikeWithNoGridLeftSaysSo()
	{
		NewGame(airStrikes: 1);
		// [1..] skips the parent's own Transform, which GetComponentsInChildren lists first.
		foreach (Transform grid in GameObject.FindGameObjectWithTag("PowerGrid").GetComponentsInChildren<Transform>()[1..])
			grid.gameObject.SetActive(false);
		Play(12, "AirStrike");
		Sees("msg=\"No power grid left to destroy.\"");
	}

	[Theory]
	[InlineData(1, "bombs=x0 tripods=1")]
	[InlineData(0, "bombs=x0 tripods=2")]
	public void SoundBombKnocksOutTripodsWithinItsRadiusAfterHalfASecond(int bombs, string after)
	{
		NewGame(soundBombs: bombs);
		// 0.4 seconds is 8 frames, short of the half second; 0.2 more passes it.
		Play(0.4f, "SoundBomb");
		Sees("tripods=2");
		Play(0.2f);
		Sees(after);
		Assert.Contains(GameObject.FindObjectsOfType<TripodHealth>(), t => t.transform.position.x == 60);
	}
}
