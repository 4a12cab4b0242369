/*
 * Example.Load clears the engine's static lists, input axes, GUI boxes and clock before it builds
 * the scene, and xUnit makes a new instance for each test, so no test sees another's objects or
 * axis values. Tests drive the players by writing Input.axes, advance time with Example.Play,
 * deliver collisions with Example.Hit or Engine.Collide, and then assert on component fields, GUI
 * boxes and object counts. All of that state is static, so the assembly attribute turns off
 * parallel runs; otherwise one test's Load would wipe the scene of a test still running.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the match scene afresh and plays it through the stand-in's frames.
public class Jobs {
	GameObject p1, p2;

	/// <summary>
	/// Each arm object is also named Player1 or Player2, but it is added after its player, so Find,
	/// which returns the first match in Engine.objects, gives the plane.
	/// </summary>
	public Jobs () {
		Example.Load();
		p1 = GameObject.Find("Player1");
		p2 = GameObject.Find("Player2");
	}

	/// <summary>
	/// Goes through the stub's string overload by short type name: the first matching component, or
	/// null when there is none.
	/// </summary>
	static T Get<T> (GameObject g) where T : Component => (T)g.GetComponent(typeof(T).Name);

	/// <summary>
	/// Counts only objects in Engine.objects, so prefabs never count, and clones, named like
	/// "Streck(Clone)", count until their Destroy time comes due.
	/// </summary>
	static int Count (string name) => Engine.objects.Count(g => g.name == name);

	[Fact]
	public void FlightFollowsEachPlayersOwnAxes () {
		// Play(0.02f) runs exactly one frame, since Round(0.02 / 0.02) = 1. That frame first runs
		// Start on every script.
		Example.Play(0.02f);
		Assert.Equal(new Vector3(0, 0, 4), Get<Rigidbody>(p1).velocity);
		Input.axes["Pitch"] = 1;
		// 0.5 s is 25 frames.
		Example.Play(0.5f);
		Vector3 v = Get<Rigidbody>(p1).velocity;
		Assert.True(v.y > 2 && v.z > 0 && v.z < 3.5f);
		Assert.True(p1.transform.position.y > 100);
		Input.axes["Roll"] = 1;
		Input.axes["Yaw"] = 1;
		// Player2 must keep its starting velocity with Pitch, Roll and Yaw all set, so these
		// unnumbered axes must reach Player1 alone.
		Example.Play(0.1f);
		Assert.Equal(new Vector3(0, 0, 4), Get<Rigidbody>(p2).velocity);
	}

	[Fact]
	public void BrakeAndBoostChangeSpeedUntilEnergyIsSpent () {
		FlightScript f = Get<FlightScript>(p1);
		Input.axes["Decelerate1"] = 1;
		Example.Play(0.02f);
		Assert.Equal(150, f.AmbientSpeed);
		Assert.Equal(3, Get<Rigidbody>(p1).velocity.z, 3);
		Input.axes["Decelerate1"] = 0;
		Input.axes["Accelerate1"] = 0.5f;
		// One second is 50 frames.
		Example.Play(1);
		Assert.Equal(150, f.AmbientSpeed);
		Input.axes["Accelerate1"] = 1;
		Example.Play(1);
		Assert.True(f.AmbientSpeed > 200);
		Example.Play(5.5f);
		Assert.Equal(200, f.AmbientSpeed);
		Input.axes["Accelerate1"] = 0;
		Example.Play(2);
		Input.axes["Accelerate1"] = 1;
		Example.Play(4);
		Assert.Equal(200, f.AmbientSpeed);
	}

	[Fact]
	public void AttackTakesTenOncePerIntervalWithinRangeAndScoresTheKill () {
		PlayerHealth h = Get<PlayerHealth>(p2);
		PlayerAttack a = Get<PlayerAttack>(p1);
		Input.axes["Attack1"] = 0.3f;
		Example.Play(0.5f);
		Assert.Equal(100, h.curHealth);
		Input.axes["Attack1"] = -1;
		Example.Play(0.5f);
		Assert.Equal(90, h.curHealth);
		Example.Play(0.5f);
		Assert.Equal(80, h.curHealth);
		Assert.Equal(0, a.myScore);
		// Moving Player2 0.6 along z must put it out of range, since health stays at 80. The move
		// is undone before the kill.
		p2.transform.position += new Vector3(0, 0, 0.6f);
		Example.Play(0.5f);
		Assert.Equal(80, h.curHealth);
		p2.transform.position -= new Vector3(0, 0, 0.6f);
		h.curHealth = 10;
		// 1.4 s is 70 frames.
		Example.Play(1.4f);
		Assert.Equal(0, h.curHealth);
		Assert.Equal(1, a.myScore);
	}

	[Fact]
	public void DropsShareTheCooldownStopAtTenAndExpire () {
		Input.axes["Drop1"] = 1;
		Example.Play(0.5f);
		// Hit collides Player1 with a new Power-up object that is not in the scene.
		Example.Hit("Player1", "Power-up");
		Input.axes["Drop1"] = 0.3f;
		Example.Play(0.5f);
		Assert.Equal(0, Count("Streck(Clone)"));
		Input.axes["Drop1"] = 1;
		Example.Play(0.02f);
		Input.axes["Drop1"] = 0;
		// FindGameObjectWithTag searches only Engine.objects, which never holds the prefab, so
		// this finds the dropped clone that copied the Streck tag.
		Assert.Equal(p1.transform.position, GameObject.FindGameObjectWithTag("Streck").transform.position);
		Input.axes["Attack1"] = 1;
		Example.Play(0.5f);
		Assert.Equal(100, Get<PlayerHealth>(p2).curHealth);
		Input.axes["Attack1"] = 0;
		Get<PlayerAttack>(p1).attackInterval = 0;
		Input.axes["Drop1"] = 1;
		Example.Play(1);
		Assert.Equal(10, Count("Streck(Clone)"));
		Example.Play(5);
		Assert.Equal(0, Count("Streck(Clone)"));
	}

	[Fact]
	public void HealthBarShowsAndStaysWithinBounds () {
		PlayerHealth h = Get<PlayerHealth>(p2);
		h.AddjustCurrentHealth(-50);
		Example.Play(0.02f);
		Assert.Contains(GUI.boxes, b => b.Item2 == "50/100" && b.Item1.y == 320 && b.Item1.width == 100);
		h.AddjustCurrentHealth(500);
		Assert.Equal(100, h.curHealth);
		h.curHealth = -5;
		Example.Play(0.02f);
		Assert.Equal(0, h.curHealth);
		Assert.Contains(GUI.boxes, b => b.Item2 == "0/100" && b.Item1.width == 0);
	}

	[Fact]
	public void CollisionsHurtAndDeathRespawns () {
		PlayerHealth h = Get<PlayerHealth>(p1);
		PlayerAttack a = Get<PlayerAttack>(p1);
		Example.Hit("Player1", "Ground");
		Assert.Equal(90, h.curHealth);
		Example.Hit("Player1", "Streck");
		Assert.Equal(60, h.curHealth);
		Example.Play(0.02f);
		// Unlike Hit, this sends the collision with the power-up already in the scene, found by
		// its tag.
		Engine.Collide(p1, GameObject.FindGameObjectWithTag("Power-up"));
		Example.Play(0.02f);
		Assert.True(a.canDrop);
		Assert.Equal(0, Count("PowerUp(Clone)"));
		a.myScore = 1;
		Example.Hit("Player1", "Water");
		Example.Hit("Player1", "Water");
		Assert.Equal(0, a.myScore);
		Example.Play(1);
		Assert.Equal(0, h.curHealth);
		Assert.Equal(1, Count("Explosion(Clone)"));
		Example.Play(1.1f);
		Assert.Equal(100, h.curHealth);
		Vector3 spawn = Get<PlayerScript>(p1).spawn.transform.position;
		Assert.True(Vector3.Distance(spawn, p1.transform.position) < 0.5f);
		Example.Hit("Player1", "Water");
		Example.Play(1);
		Assert.Equal(0, h.curHealth);
		Assert.Equal(2, Count("Explosion(Clone)"));
	}

	[Fact]
	public void MatchShowsScoreSpawnsPowerUpsAndEndsAtTen () {
		Get<PlayerAttack>(p2).myScore = 3;
		Example.Play(0.02f);
		Assert.Contains(GUI.boxes, b => b.Item2 == "P1: 0   P2: 3");
		Vector3 p = GameObject.FindGameObjectWithTag("Power-up").transform.position;
		Assert.InRange(p.x, -90, 149);
		Assert.InRange(p.y, 83, 109);
		Assert.InRange(p.z, -250, -11);
		// 9.9 s is 495 frames and 4.2 s is 210 frames.
		Example.Play(9.9f);
		Assert.Equal(1, Count("PowerUp(Clone)"));
		Example.Play(4.2f);
		Assert.Equal(2, Count("PowerUp(Clone)"));
		Get<PlayerAttack>(p2).myScore = 10;
		Example.Play(1);
		// Once quit is set, Play's loop also stops early.
		Assert.True(Engine.quit);
	}

	[Fact]
	public void ArmFollowsItsPlayersAttackAxis () {
		Input.axes["Attack2"] = -0.5f;
		Example.Play(0.02f);
		// The arms are found by the tags Arm1 and Arm2, which Example.Player takes from the last
		// character of each player's name.
		Assert.Equal(-0.5f, GameObject.FindGameObjectWithTag("Arm2").transform.position.x);
		Assert.Equal(0, GameObject.FindGameObjectWithTag("Arm1").transform.position.x);
	}

	[Fact]
	public void MouseLookTurnsAndClampsTheVerticalAngle () {
		Transform look = GameObject.Find("Look").transform;
		Input.axes["Pitch"] = 1;
		// 0.04 s is two frames.
		Example.Play(0.04f);
		Assert.Equal(30, look.localEulerAngles.y, 2);
		Input.axes["Pitch"] = 0;
		Input.axes["Yaw"] = 1;
		Example.Play(1);
		Assert.Equal(300, look.localEulerAngles.x, 2);
	}

	[Fact]
	public void CameraRollsOnlyWhenItMoves () {
		Transform camera = GameObject.Find("Camera").transform;
		Get<FlightScript>(p1).AmbientSpeed = 0;
		Example.Play(1);
		Assert.Equal(0, camera.localEulerAngles.z);
		Get<FlightScript>(p1).AmbientSpeed = 200;
		Example.Play(1);
		Assert.True(camera.localEulerAngles.z > 0.1f);
	}
}
