// J20 modes, J21 camera, J25 traps, enemies and bosses: the host's Level_N with the pieces of LevelExtras,
// played with Jump as a player gives it.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;
using Mode = PlayerState.CharacterMode;
using St = PlayerState.CharacterState;

/// <summary>
/// Every test builds its level through Play, adding its pieces with LevelExtras while the scene
/// loads. It then moves the player only by HostInput taps and presses and by running the Engine. It
/// asserts on PlayerState, PlayerMotor, the camera and trap objects found by name, so a renamed
/// object fails at the lookup.
/// </summary>
public class LevelModesTests : GameTest
{
	/// <summary>
	/// The player is looked up by tag on every access, so State, Motor and Pos, which build on it,
	/// always read the player of the scene loaded last, including after a reset.
	/// </summary>
	static GameObject Player { get { return GameObject.FindGameObjectWithTag("Player"); } }
	static PlayerState State { get { return Player.GetComponent<PlayerState>(); } }
	static PlayerMotor Motor { get { return Player.GetComponent<PlayerMotor>(); } }
	static Vector3 Pos { get { return Player.transform.position; } }
	static Transform Cam { get { return GameObject.Find("CameraFollow").transform; } }
	/// <summary>
	/// GameObject.Find returns null when nothing matches the path, so taking .transform then throws
	/// NullReferenceException instead of failing an assertion.
	/// </summary>
	static Transform T(string path) { return GameObject.Find(path).transform; }
	/// <summary>
	/// Callers pass the result to Assert.True, so a false result from Engine.RunUntil fails the
	/// test; the default limit is 6 s of game time.
	/// </summary>
	static bool Until(Func<bool> done, float seconds = 6f) { return Engine.RunUntil(done, seconds); }

	// Level_n as the menu enters it, with the pieces given; after the wipe, Jump starts the run.
	static void Play(Action pieces, int n = 1)
	{
		// Unlike LevelTests.MenuWrites, which sums blueStone for Level_1 to Level_40, this writes
		// a fixed 600 under the same key before the scene loads.
		PlayerPrefs.SetInt("MaxBlueStoneCount", 600);
		// The hook ignores its int argument and adds the pieces while the scene builds; the
		// finally clears it even when loading throws, so later scene loads get no pieces from this
		// test.
		LevelExtras.Add = i => pieces();
		try { Engine.LoadScene("Level_" + n); } finally { LevelExtras.Add = null; }
		// Jump before the wipe ends does not start the run, as
		// LevelTests.J17_TheRunWaitsForTheOpeningWipe checks, so the tap waits for _wipeFinished.
		Assert.True(Until(() => GameManager.Instance._wipeFinished));
		HostInput.Tap("Jump");
		Engine.Step();
	}

	// The player dies (by the piece or a death zone) and the level resets 2 s later.
	static void DieAndReset()
	{
		// The 10 s limit covers the run up to the piece or death zone; the 3 s limit for the
		// revival leaves 1 s beyond the 2 s reset delay.
		Assert.True(Until(() => State.isDead, 10f));
		Assert.True(Until(() => !State.isDead, 3f));
	}

	// The offset CameraFollow blends toward, per axis.
	static float Offset(char axis)
	{
		object follow = UnityEngine.Object.FindObjectOfType(typeof(CameraFollow));
		// The field name is built from the axis, so 'z' reads _zOffsetTemp; GetField returns null
		// for an unknown name, and GetValue then throws, so only x, y and z are passed.
		return (float)typeof(CameraFollow).GetField("_" + axis + "OffsetTemp", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(follow);
	}

	// A death zone short of the level's checkpoint, so the reset brings the player back to the spawn point.
	static void BeforeCheckPointDeath()
	{
		// The zone is 1 wide, 4 tall and 10 deep at y = 2 and has no parent; the death it causes
		// is what DieAndReset waits for in the trap and boss tests.
		Scenes.Death(null, new Vector3(Scenes.Course.CheckPointX - 5f, 2f, 0f), new Vector3(1f, 4f, 10f), DeathTrigger.DeathType.Normal);
	}

	static T Zone<T>(float x, float y, Action<T> set = null) where T : MonoBehaviour
	{
		// Every zone made here is 1 wide, 4 tall and 6 deep at z = 0; set, when given, configures
		// the new component before the level runs.
		return LevelExtras.Zone<T>(new Vector3(x, y, 0f), new Vector3(1f, 4f, 6f), set);
	}

	// The rope drawn as a line or as a tube mesh; the tube's points follow the swing.
	[Theory]
	[InlineData(SwingingRope.RopeStyle.FakeMesh)]
	[InlineData(SwingingRope.RopeStyle.RealMesh)]
	public void J20_RopeCatchesTheJumpingPlayerAndJumpLetsGo(SwingingRope.RopeStyle style)
	{
		Play(() => LevelExtras.Rope(new Vector3(20f, 12f, 0f), 10, false, style));
		// Jump is tapped once the player is past x = 14, six short of the rope hung at x = 20, so
		// the jump carries him into it.
		Assert.True(Until(() => Pos.x > 14f));
		HostInput.Tap("Jump");
		Assert.True(Until(() => State.state == St.Swinging, 2f));
		Assert.Equal(Mode.Horizontal, State.mode);
		Assert.True(State.isSwinging);
		TubeRenderer tube = (TubeRenderer)UnityEngine.Object.FindObjectOfType(typeof(TubeRenderer));
		// With FakeMesh no TubeRenderer is expected, so end stays Vector3.zero and is only
		// compared for RealMesh; the second-last tube vertex is the one watched.
		Vector3 end = tube != null ? tube.tubeVertex[tube.tubeVertex.Length - 2].point : Vector3.zero;
		Engine.Run(0.2f);
		if (style == SwingingRope.RopeStyle.RealMesh) Assert.NotEqual(end, tube.tubeVertex[tube.tubeVertex.Length - 2].point);
		// While swinging the run speed is 0 and the player hangs above y = 2; the rope alone moves
		// him.
		Assert.Equal(0f, Motor.speed);
		Assert.True(Pos.y > 2f);
		HostInput.Tap("Jump");
		Assert.True(Until(() => State.state == St.JumpingFromRope, 1f));
		Assert.False(State.isSwinging);
		Assert.True(Motor.vSpeed > 0f);
		// The leap off the rope must go upward first (vSpeed above 0) and end back in Running
		// within 3 s.
		Assert.True(Until(() => State.state == St.Running, 3f));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void J20_SlideZoneSpeedsTheRunUpToItsEnd()
	{
		// The first zone at x = 20 starts the slide; the one at x = 40 has slideState end and
		// stops it.
		Play(() => { Zone<SlidingTrigger>(20f, 2f); Zone<SlidingTrigger>(40f, 2f, s => s.slideState = SlidingTrigger.TriggerState.end); });
		Assert.True(Until(() => Pos.x > 21f));
		Assert.Equal(St.Sliding, State.state);
		Assert.False(State.canStop);
		// The speed is compared exactly, so the slide must settle on 30 within 2 s, and on 16
		// within 2 s after the end zone.
		Assert.True(Until(() => Motor.speed == 30f, 2f));
		Assert.True(Until(() => Pos.x > 41f));
		Assert.Equal(St.Running, State.state);
		Assert.True(Until(() => Motor.speed == 16f, 2f));
	}

	// Fly and swim: the zone switches the mode, Jump held lifts (no faster than 5 in a wind zone), leaving switches back to running.
	[Theory]
	[InlineData("fly")]
	[InlineData("swim")]
	[InlineData("wind")]
	public void J20_FlyAndSwimLiftWhileJumpIsHeld(string kind)
	{
		bool swim = kind == "swim";
		Play(() =>
		{
			if (swim) LevelExtras.Swim(new Vector3(35f, 3f, 0f), new Vector3(30f, 6f, 6f), true);
			else { Zone<FlyModeTrigger>(15f, 2f, f => f.canFly = true); LevelExtras.Zone<FlyModeTrigger>(new Vector3(45f, 25f, 0f), new Vector3(1f, 40f, 6f)); }
			// The wind zone sets windSpeed 3; that case lifts for 1 s instead of 0.5 s and then
			// requires vSpeed at most 5, while plain flying and swimming must exceed 5.
			if (kind == "wind") LevelExtras.Zone<FlyModeWindSpeedChangeTrigger>(new Vector3(30f, 20f, 0f), new Vector3(28f, 40f, 6f), w => w.windSpeed = 3f);
		});
		Assert.True(Until(() => State.mode != Mode.Horizontal));
		Assert.Equal(swim ? Mode.Swim : Mode.Fly, State.mode);
		Assert.Equal(swim ? St.SwimDown : St.LiftDown, State.state);
		// Fly and swim shrink the controller to 1.75; the return to horizontal mode restores 2.
		Assert.Equal(1.75f, Motor.controller.height);
		float y = Pos.y;
		HostInput.Press("Jump");
		Engine.Run(kind == "wind" ? 1f : 0.5f);
		Assert.Equal(swim ? St.SwimUp : St.LiftUp, State.state);
		Assert.True(Pos.y > y + 1f);
		Assert.True(kind == "wind" ? Motor.vSpeed <= 5f : Motor.vSpeed > 5f);
		// The mode turns back to Horizontal while Jump is still held; the state after release is
		// Falling after flying and PadJumping after swimming.
		Assert.True(Until(() => State.mode == Mode.Horizontal, 3f));
		HostInput.Release("Jump");
		Assert.Equal(swim ? St.PadJumping : St.Falling, State.state);
		Assert.Equal(2f, Motor.controller.height);
		Assert.True(Until(() => State.state == St.Running, 4f));
	}

	// Up a climb zone onto a ledge, off its end into a down zone and down to the ground; each end turns back to running.
	[Fact]
	public void J20_ClimbZonesClimbUpAndDownAndTheirEndsTurnBackToRunning()
	{
		Play(() =>
		{
			// The up zone at x = 15 rises to y = 20, where a HorizontalModeAutoTrigger ends the
			// climb onto the ledge whose top is near y = 19.
			LevelExtras.ClimbZone(true, new Vector3(15f, 10f, 0f), new Vector3(2f, 20f, 6f));
			LevelExtras.Zone<HorizontalModeAutoTrigger>(new Vector3(15f, 20f, 0f), new Vector3(4f, 1f, 6f));
			LevelExtras.Ground(new Vector3(28f, 18.5f, 0f), new Vector3(24f, 1f, 6f));
			// The down zone at x = 42 ends at the trigger at y = 1.5, where the player is back on
			// the ground.
			LevelExtras.ClimbZone(false, new Vector3(42f, 10f, 0f), new Vector3(2f, 18f, 6f));
			LevelExtras.Zone<HorizontalModeAutoTrigger>(new Vector3(42f, 1.5f, 0f), new Vector3(4f, 1f, 6f));
		});
		Assert.True(Until(() => State.mode == Mode.Vertical));
		Assert.Equal(St.ClimbingUp, State.state);
		Assert.True(State.isClimbingUp);
		// The climb holds the player at the zone's x to one decimal: 15 here and 42 on the way
		// down.
		Assert.Equal(15f, Pos.x, 1);
		float y = Pos.y;
		Engine.Run(0.3f);
		// The climb moves 13 units per second: 0.3 s gives y + 3.9, and the precision of 0 rounds
		// both sides to whole units before comparing.
		Assert.Equal(y + 13f * 0.3f, Pos.y, 0);
		Assert.True(Until(() => State.mode == Mode.Horizontal, 3f));
		Assert.True(Until(() => State.state == St.Running && Pos.y > 19f, 3f));
		Assert.True(Until(() => State.state == St.ClimbingDown, 3f));
		Assert.True(State.isClimbingDown);
		Assert.Equal(42f, Pos.x, 1);
		y = Pos.y;
		Engine.Run(0.3f);
		Assert.Equal(y - 13f * 0.3f, Pos.y, 0);
		Assert.True(Until(() => State.mode == Mode.Horizontal && State.state == St.Running, 3f));
		Assert.True(Pos.y < 1.5f && Pos.x > 42f);
	}

	// Jump while climbing leaps sideways to the climb zone beside and climbs on there.
	[Fact]
	public void J20_JumpWhileClimbingLeapsToTheClimbBeside()
	{
		// The second zone stands 7 units to the right at x = 22 and is set 4 higher, so the leap
		// lands on it partway up.
		Play(() => { LevelExtras.ClimbZone(true, new Vector3(15f, 10f, 0f), new Vector3(1f, 20f, 6f)); LevelExtras.ClimbZone(true, new Vector3(22f, 14f, 0f), new Vector3(1f, 20f, 6f)); });
		Assert.True(Until(() => State.state == St.ClimbingUp));
		Engine.Run(0.2f);
		HostInput.Tap("Jump");
		Engine.Step();
		// A single step after the tap is enough for the state to show JumpingRight.
		Assert.Equal(St.JumpingRight, State.state);
		Assert.True(Until(() => State.state == St.ClimbingUp, 2f));
		Assert.Equal(22f, Pos.x, 1);
	}

	// Jumping pad, Z pad, pull-up and reverse: each sets its mode, state and motion.
	[Theory]
	[InlineData("pad")]
	[InlineData("zpad")]
	[InlineData("pullup")]
	[InlineData("reverse")]
	public void J20_PadsPullUpAndReverseSetModeStateAndMotion(string kind)
	{
		Play(() =>
		{
			// The pad's last argument, 20, is the run speed checked below; the ZPad carries the
			// player from z = 0 to z = 12, where the extra ground lies.
			if (kind == "pad") LevelExtras.JumpingPad(new Vector3(15f, 0.5f, 0f), 6f, 20f);
			if (kind == "zpad") { LevelExtras.ZPad(new Vector3(15f, 1f, 0f), new Vector3(27f, 1f, 12f), 6f, 20f); LevelExtras.Ground(new Vector3(50f, -0.5f, 12f), new Vector3(60f, 1f, 6f)); }
			if (kind == "pullup") LevelExtras.Zone("PullUpMode", new Vector3(15f, 2f, 0f), new Vector3(3f, 4f, 6f));
			if (kind == "reverse") Zone<ReverseDirectionTrigger>(15f, 2f, r => r.newDirection = -1);
		});
		// Readings start 0.1 s after the player passes x = 14, one short of each piece at x = 15,
		// so the piece has already acted.
		Assert.True(Until(() => Pos.x > 14f));
		Engine.Run(0.1f);
		float y = Pos.y, x = Pos.x;
		switch (kind)
		{
			case "pad":
				Assert.Equal(St.PadJumping, State.state);
				Assert.Equal(20f, Motor.speed);
				Engine.Run(0.2f);
				Assert.True(Pos.y > y + 1f);
				break;
			case "zpad":
				Assert.Equal(Mode.ZJumping, State.mode);
				Assert.True(Until(() => State.mode == Mode.Horizontal, 2f));
				Assert.Equal(12f, Pos.z, 1);
				Assert.True(Until(() => State.state == St.Running, 2f));
				break;
			case "pullup":
				Assert.Equal(Mode.PullUp, State.mode);
				Assert.Equal(St.PullingUp, State.state);
				Engine.Run(0.1f);
				Assert.True(Pos.y > y);
				Assert.True(Until(() => State.mode == Mode.Horizontal, 2f));
				Assert.True(Until(() => State.state == St.Running, 2f));
				break;
			case "reverse":
				// newDirection -1 flips rotDirection, and 0.5 s later the player is left of where
				// he stood.
				Assert.Equal(-1, Motor.rotDirection);
				Engine.Run(0.5f);
				Assert.True(Pos.x < x);
				break;
		}
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void J21_CameraFollowsAndZoomsOutAndBackToDefault()
	{
		// The zone at x = 20 zooms out to 30; the one at x = 40 takes the camera back to its
		// default distance.
		Play(() => { Zone<ZoomInOut>(20f, 2f, z => z.newZDistance = 30f); Zone<ZoomInOut>(40f, 2f, z => z.toDefault = true); });
		Assert.True(Until(() => Pos.x > 15f));
		// The default puts the camera at z = -22, two above the player and within a window from 8
		// behind to 2 ahead of him; the window is loose because the camera blends.
		Assert.Equal(-22f, Cam.position.z, 0);
		Assert.Equal(Pos.y + 2f, Cam.position.y, 0);
		Assert.True(Cam.position.x < Pos.x + 2f && Cam.position.x > Pos.x - 8f);
		Assert.True(Until(() => Pos.x > 38f));
		Assert.Equal(-30f, Cam.position.z, 0);
		Assert.True(Until(() => Pos.x > 55f));
		Assert.Equal(-22f, Cam.position.z, 0);
	}

	// The X and Y offset triggers move the camera's offset; their to-default twins bring it back.
	[Theory]
	[InlineData('x')]
	[InlineData('y')]
	public void J21_OffsetTriggerMovesTheOffsetAndItsTwinBringsItBack(char axis)
	{
		Play(() =>
		{
			if (axis == 'x') { Zone<XOffsetChangeTrigger>(20f, 2f, t => t.newXOffset = 8f); Zone<XOffsetChangeTrigger>(40f, 2f, t => t.toDefault = true); }
			else { Zone<YOffsetChangeTrigger>(20f, 2f, t => t.newYOffset = 6f); Zone<YOffsetChangeTrigger>(40f, 2f, t => t.toDefault = true); }
		});
		Assert.True(Until(() => Pos.x > 15f));
		// Both offsets start at 2; the triggers set 8 for x and 6 for y, and only the y case is
		// checked on the camera position as well.
		Assert.Equal(2f, Offset(axis), 2);
		Assert.True(Until(() => Pos.x > 38f));
		Assert.Equal(axis == 'x' ? 8f : 6f, Offset(axis), 2);
		if (axis == 'y') Assert.Equal(Pos.y + 6f, Cam.position.y, 0);
		Assert.True(Until(() => Pos.x > 55f));
		Assert.Equal(2f, Offset(axis), 2);
		if (axis == 'y') Assert.Equal(Pos.y + 2f, Cam.position.y, 0);
	}

	[Fact]
	public void J21_FlyModeWidensTheXOffsetAndRunningTakesTheDefaultBack()
	{
		Play(() => { Zone<FlyModeTrigger>(15f, 2f, f => f.canFly = true); LevelExtras.Zone<FlyModeTrigger>(new Vector3(35f, 25f, 0f), new Vector3(1f, 40f, 6f)); });
		Assert.True(Until(() => Pos.x > 12f));
		// Before flying the x offset is the default 2; flying takes it to 4, and 0.5 s of running
		// after landing brings it back to 2.
		Assert.Equal(2f, Offset('x'), 2);
		HostInput.Press("Jump");
		Assert.True(Until(() => Pos.x > 33f));
		Assert.Equal(Mode.Fly, State.mode);
		Assert.Equal(4f, Offset('x'), 2);
		HostInput.Release("Jump");
		Assert.True(Until(() => State.state == St.Running, 4f));
		Engine.Run(0.5f);
		Assert.Equal(2f, Offset('x'), 2);
	}

	[Fact]
	public void J21_DeathShakesTheCameraAndTheEndFloatsIt()
	{
		// With no pieces and no Jump at the pit, the run ends in the level's own death, which
		// drives the shake and the reset.
		Play(() => { });
		Transform main = T("Main Camera");
		Assert.True(Until(() => State.isDead, 10f));
		Engine.Run(0.05f);
		// 0.05 s after death the Main Camera has left its local x of 0, which is the shake.
		Assert.NotEqual(0f, main.localPosition.x);
		Engine.Run(1f);
		// During death the z offset drops below 20, and after the reset it is 22 again, the same
		// distance as the camera's default z of -22.
		Assert.True(Offset('z') < 20f);
		Assert.True(Until(() => !State.isDead, 2f));
		Assert.Equal(22f, Offset('z'), 2);
		// Jump at JumpBeforePitX clears the pit, so this time the player reaches the end of the
		// level.
		Assert.True(Until(() => Pos.x >= Scenes.Course.JumpBeforePitX));
		HostInput.Tap("Jump");
		Assert.True(Until(() => Pos.x >= Scenes.Course.EndOfLevelX, 10f));
		Vector3 atEnd = main.localPosition;
		Engine.Run(2f);
		// At the end the camera keeps moving locally for 2 s, and the z offset closes to 12.
		Assert.NotEqual(atEnd, main.localPosition);
		Assert.Equal(12f, Offset('z'), 1);
	}

	// The crusher stands in a group whose OverrideMutipleFreeMove gives it a new speed, and nothing else.
	[Fact]
	public void J25_CrusherWakesNearHidesOnItsHitAndComesBackOnReset()
	{
		Play(() =>
		{
			// The Override object is a sibling of the crusher under the Crushers group, and the
			// check right after loading shows FreeMove.speed is already 2.
			GameObject group = Kit.Obj("Crushers", null);
			LevelExtras.Obstacle(new Vector3(30f, 6f, 0f), false).transform.parent = group.transform;
			OverrideMutipleFreeMove o = Kit.Obj("Override", group, typeof(OverrideMutipleFreeMove)).GetComponent<OverrideMutipleFreeMove>();
			o.overrideSpeed = true;
			o.newSpeed = 2f;
		});
		Assert.Equal(2f, T("StoneCrusher").GetComponent<FreeMove>().speed);
		Transform body = T("StoneCrusher/_Transform");
		Engine.Run(0.2f);
		// 0.2 s in, the crusher body is still at local y 0, so it does not move before the player
		// comes near.
		Assert.Equal(0f, body.localPosition.y);
		Assert.True(Until(() => body.localPosition.y < 0f, 3f));
		// The crusher stands at x = 30, so this checks the player is past x = 0, within 30 of it,
		// when it first moves.
		Assert.True(Pos.x > 30f - 30f);
		Assert.True(Until(() => !body.GetComponent<MeshRenderer>().enabled, 2f));
		// After its hit the body rests at local y -3 with its renderer and collider off.
		Assert.Equal(-3f, body.localPosition.y, 1);
		Assert.False(body.GetComponent<BoxCollider>().enabled);
		// No death zone is added here, so DieAndReset waits for the player to die on the level's
		// own course.
		DieAndReset();
		Assert.Equal(0f, body.localPosition.y);
		Assert.True(body.GetComponent<MeshRenderer>().enabled);
		Assert.True(body.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void J25_RotatorHiddenByAHitStaysHiddenUntilReset()
	{
		Play(() => LevelExtras.Obstacle(new Vector3(30f, 6f, 0f), true));
		MeshRenderer mesh = T("Rotator/_Transform").GetComponent<MeshRenderer>();
		Assert.True(Until(() => !mesh.enabled, 4f));
		// Hidden after its hit, the rotator body is turned to 90 degrees on z.
		Assert.Equal(90f, T("Rotator/_Transform").localEulerAngles.z, 1);
		Engine.Run(1f);
		Assert.False(mesh.enabled);
		// The kill collider under the body is off too, so the hidden rotator cannot kill; the
		// reset turns it back on.
		Assert.False(T("Rotator/_Transform/_Kill").GetComponent<BoxCollider>().enabled);
		DieAndReset();
		Assert.True(mesh.enabled);
		Assert.True(T("Rotator/_Transform/_Kill").GetComponent<BoxCollider>().enabled);
	}

	/// <summary>
	/// Read gives one number per trap, turning on/off states into 1 or 0, so a single "changed from
	/// start" and "back at start" check covers every kind; ropeSpider falls to the default.
	/// </summary>
	static float Read(string kind)
	{
		switch (kind)
		{
			case "spikes": case "reverseSpikes": return T("TrapSpikes/Spikes/Spike_0").localPosition.y;
			// The spider's rope is read as the y of the second point of its LineRenderer.
			case "spider": return GameObject.Find("SpiderEnemy/Spider/_RopeStart").GetComponent<LineRenderer>().positions[1].y;
			case "piecedStone": return T("Piece_0").position.y;
			case "topple": return T("_Platform").localPosition.y;
			case "rollingBall": return T("RollingBall").position.x;
			case "fireFall": return GameObject.Find("FireFall/_Trigger").GetComponent<BoxCollider>().enabled ? 1f : 0f;
			case "spikedGround": return GameObject.Find("SpikedGround/_Collider").GetComponent<MeshCollider>().isTrigger ? 1f : 0f;
			default: return T("ROPE_SPIDER/RopeSpider(Clone)/_Transform").position.y;
		}
	}

	// Each trap is still until the player comes, acts, and is back at its start after the reset.
	[Theory]
	[InlineData("spikes")]
	[InlineData("reverseSpikes")]
	[InlineData("spider")]
	[InlineData("piecedStone")]
	[InlineData("topple")]
	[InlineData("rollingBall")]
	[InlineData("fireFall")]
	[InlineData("spikedGround")]
	[InlineData("ropeSpider")]
	public void J25_TrapsActWhenThePlayerComesAndReturnToStartOnReset(string kind)
	{
		Play(() =>
		{
			// EndsWith("pikes") matches both spike kinds; the flag picks the reverse trap.
			if (kind.EndsWith("pikes")) LevelExtras.SpikeTrap(new Vector3(12f, 0f, 0f), kind == "reverseSpikes");
			if (kind == "spider") LevelExtras.HangingSpider(new Vector3(30f, 6f, 0f));
			if (kind == "piecedStone") LevelExtras.PiecedStone(new Vector3(15f, 0f, 0f));
			if (kind == "topple") LevelExtras.TopplePlatform(new Vector3(15f, 0f, 0f));
			if (kind == "rollingBall") LevelExtras.RollingBall(new Vector3(8f, 2f, 0f), new Vector3(22f, 1f, 0f));
			if (kind == "fireFall") LevelExtras.FireFall(new Vector3(20f, 0f, 0f));
			if (kind == "spikedGround") LevelExtras.SpikedGround(new Vector3(15f, 0f, 0f));
			// The pad at x = 6 launches the player toward the rope at x = 14, which is made with
			// its spider.
			if (kind == "ropeSpider") { LevelExtras.JumpingPad(new Vector3(6f, 0.5f, 0f), 4f, 16f); LevelExtras.Rope(new Vector3(14f, 12f, 0f), 10, true); }
			BeforeCheckPointDeath();
		});
		// The start value is read before the player has moved, right after Play returns.
		float start = Read(kind);
		// spikes that follow one another 1.25 s apart: the last is still waiting when the player is reset
		GameObject spikes = kind.EndsWith("pikes") ? GameObject.Find("TrapSpikes/Spikes/_Trigger") : null;
		if (kind == "spikes") spikes.GetComponent<TrapSpikesAnimator>().waitTime = 1.25f;
		if (kind == "reverseSpikes") spikes.GetComponent<ReverseTrapSpikeAnimator>().waitTime = 1.25f;
		// Spike_2's start height is kept so the check after the reset can show its queued rise
		// never played.
		float lastSpike = spikes != null ? T("TrapSpikes/Spikes/Spike_2").localPosition.y : 0f;
		Assert.True(Until(() => Read(kind) != start, 5f));
		// The change must come after the player has left the spawn, not from the trap running on
		// its own.
		Assert.True(Pos.x > 1f);
		if (kind == "ropeSpider") { Engine.Run(2f); HostInput.Tap("Jump"); }   // swings, and jumps off while the rope is turned
		DieAndReset();
		// After the reset every trap reads its start value again, to two decimals.
		Assert.Equal(start, Read(kind), 2);
		if (kind == "ropeSpider") Assert.Equal(14f, T("ROPE_SPIDER/RopeSpider(Clone)/_Transform").position.x, 2);
		// The rolling ball is also put back to a kinematic body, so it no longer rolls.
		if (kind == "rollingBall") Assert.True(T("RollingBall").GetComponent<Rigidbody>().isKinematic);
		// 0.4 s after the reset Spike_2 must still be at its start height.
		if (spikes != null) { Engine.Run(0.4f); Assert.Equal(lastSpike, T("TrapSpikes/Spikes/Spike_2").localPosition.y, 2); }
		Assert.Empty(Engine.Exceptions);
	}

	// A row of stones laid out by BlueStoneGenerator from three control points (no secondary curve) is collected.
	[Fact]
	public void J22_GeneratedRowOfStonesIsCollected()
	{
		Play(() =>
		{
			// The stone prefab has a trigger collider; its visible part is the _Mesh child under
			// _Turn, and this MeshRenderer is what BlueStoneCollect hides.
			GameObject stone = Kit.Prefab("GeneratedStone", typeof(BoxCollider), typeof(BlueStoneCollect));
			stone.GetComponent<BoxCollider>().isTrigger = true;
			GameObject turn = Kit.Obj("_Turn", stone, typeof(CollectibleTurn));
			stone.GetComponent<BlueStoneCollect>().mesh = Kit.Obj("_Mesh", turn, typeof(MeshRenderer), typeof(MeshIsVisible));
			GameObject row = Kit.Obj("Row", Scenes.Group("GENERATED", null), typeof(BlueStoneGenerator));
			// The three control points lie at x = 20, 24 and 28 on y = 1, in the player's path.
			for (int i = 0; i < 3; i++) Kit.Obj("Point_" + i, row).transform.position = new Vector3(20f + 4f * i, 1f, 0f);
			BlueStoneGenerator g = row.GetComponent<BlueStoneGenerator>();
			g.generationType = BlueStoneGenerator.GenerationType.Row;
			g.blueStone = stone;
			g.blueStoneCount = 5;
		});
		Assert.True(Until(() => Pos.x > 30f));
		// Clones get "(Clone)" added to the prefab name, so this filter keeps the five generated
		// stones and leaves out the prefab and the level's own stones.
		BlueStoneCollect[] row = UnityEngine.Object.FindObjectsOfType(typeof(BlueStoneCollect)).Cast<BlueStoneCollect>().Where(s => s.name == "GeneratedStone(Clone)").ToArray();
		Assert.Equal(5, row.Length);
		// A disabled renderer on every clone means each generated stone was picked up.
		Assert.All(row, s => Assert.False(s.mesh.renderer.enabled));
		Assert.Empty(Engine.Exceptions);
	}

	// The player runs past a fire fall (beside the run) or a one-way path enemy, a reverse zone turns him back, and
	// he comes near again: one fire cycle goes on (the fire stays off through its pause), one move goes on at its speed.
	[Theory]
	[InlineData("fireFall", 40f)]
	[InlineData("pathEnemy", 66f)]
	public void J25_LeavingAndComingBackKeepsOneCycleAndOneMove(string kind, float reverseX)
	{
		Play(() =>
		{
			// The fire fall at z = 8 is beside the run and pauses for 3 s; the enemy path runs
			// along z at x = 40 from z = 5 to 100.
			if (kind == "fireFall") LevelExtras.FireFall(new Vector3(20f, 0f, 8f)).GetComponent<FireFall>().disableDuration = 3f;
			else LevelExtras.PathMover("Enemy", new Vector3(15f, 1f, 0f), new[] { new Vector3(40f, 8f, 5f), new Vector3(40f, 8f, 50f), new Vector3(40f, 8f, 100f) }, 10f);
			// The reverse zone sits past the piece, at x = 40 for the fire fall and x = 66 for the
			// enemy, so the player leaves its range and comes back.
			Zone<ReverseDirectionTrigger>(reverseX, 2f, r => r.newDirection = -1);
		});
		CheckDistance near = T(kind == "fireFall" ? "FireFall/_CheckDistance" : "Enemy_Group/_CheckDistance").GetComponent<CheckDistance>();
		Assert.True(Until(() => near.isPlayerNear));
		Assert.True(Until(() => !near.isPlayerNear));
		Assert.True(Until(() => near.isPlayerNear));
		if (kind == "fireFall")
		{
			Engine.Run(0.3f);
			// 0.3 s after the player is back, the fire is still in its 3 s pause.
			Assert.False(T("FireFall/_Trigger").GetComponent<BoxCollider>().enabled);
		}
		else
		{
			float z = T("Enemy").position.z;
			Engine.Run(0.5f);
			// At speed 10, 0.5 s moves the enemy 5 along z; with rounding to whole units, a second
			// move on top would give 10 and fail.
			Assert.Equal(z + 5f, T("Enemy").position.z, 0);
		}
		Assert.Empty(Engine.Exceptions);
	}

	// Past the checkpoint, Boss_4 keeps its speed override through the reset: it goes on at its low speed.
	[Fact]
	public void J25_Boss4KeepsItsSpeedOverrideWhenResetPastTheCheckpoint()
	{
		// The path runs along x from 40 to 190 at speed 10; Boss_4_Follow is added as its script.
		Play(() => LevelExtras.PathMover("Boss_4", new Vector3(50f, 1f, 0f), new[] { new Vector3(40f, 1f, 0f), new Vector3(100f, 1f, 0f), new Vector3(190f, 1f, 0f) }, 10f, typeof(Boss_4_Follow)));
		Assert.True(Until(() => Pos.x > Scenes.Course.CheckPointX));
		DieAndReset();
		Engine.Run(1f);
		// One second after the reset past the checkpoint, the path speed reads 14, not the 10
		// given to PathMover.
		Assert.Equal(14f, T("Boss_4").GetComponent<MoveAlongPath>().speed);
	}

	// Bosses and a path enemy wait at their path's start, go once the player comes near, and are back on reset.
	[Theory]
	[InlineData("Boss_1", -15f, typeof(Boss_1_Follow))]
	[InlineData("Boss_2", 40f, typeof(Boss_2_Follow))]
	[InlineData("Boss_3", 45f, typeof(Boss_3_Follow))]
	[InlineData("Boss_4", 40f, typeof(Boss_4_Follow))]
	[InlineData("Enemy", 40f, typeof(TargetLock))]
	public void J25_BossesAndPathEnemiesWakeWhenThePlayerComesNear(string name, float startX, Type script)
	{
		Play(() =>
		{
			// The Enemy path runs along z at x = 40; the boss paths run along x from startX, 60
			// and then 150 further on.
			Vector3[] path = name == "Enemy" ? new[] { new Vector3(40f, 8f, 5f), new Vector3(40f, 8f, 10f), new Vector3(40f, 8f, 15f) }
				: new[] { new Vector3(startX, 1f, 0f), new Vector3(startX + 60f, 1f, 0f), new Vector3(startX + 150f, 1f, 0f) };
			// PathMover is given x = 50, but the check below shows the mover starts at its path's
			// first point.
			LevelExtras.PathMover(name, new Vector3(50f, 1f, 0f), path, 10f, script);
			if (name == "Boss_2")   // the boss (a kinematic body, so triggers see it) fires its projectile as it passes the trigger
			{
				GameObject.Find("Boss_2").AddComponent<Rigidbody>().isKinematic = true;
				// The projectile trigger stands 10 past the start of the boss's path.
				LevelExtras.Zone<Boss_2_InstantiateProjectileTrigger>(new Vector3(startX + 10f, 1f, 0f), new Vector3(1f, 4f, 6f), t => t.projectile = Kit.Prefab("Projectile"));
			}
			if (name == "Boss_1")   // as it passes the action trigger, the boss takes the trigger's speed and turns angry
			{
				GameObject.Find("Boss_1").AddComponent<Rigidbody>().isKinematic = true;
				// This trigger is 30 deep in z and sets speed 5 with the angry animation; the
				// checks below expect both.
				LevelExtras.Zone<BossActionTrigger>(new Vector3(startX + 10f, 1f, 0f), new Vector3(1f, 4f, 30f), t => { t.overrideSpeed = t.overrideAnimation = true; t.newSpeed = 5f; });
			}
			BeforeCheckPointDeath();
		});
		Transform m = T(name);
		Vector3 start = m.position;
		Assert.Equal(startX, start.x);
		Engine.Run(0.1f);
		// After 0.1 s the mover has not moved, so it waits for the player.
		Assert.Equal(start, m.position);
		Assert.True(Until(() => (m.position - start).magnitude > 1f, 3f));
		// When it first moves, the player is past x = 5, within 45 of the x = 50 given to
		// PathMover.
		Assert.True(Pos.x > 50f - 45f);
		if (name == "Boss_2") Assert.True(Until(() => GameObject.Find("Projectile(Clone)") != null, 3f));
		if (name == "Boss_1")
		{
			Assert.True(Until(() => m.GetComponentInChildren<Animation>().IsPlaying("Boss_1_Angry"), 2f));
			Assert.True(Until(() => m.GetComponent<MoveAlongPath>().speed == 5f, 3f));
		}
		if (name == "Enemy")
		{
			Assert.True(Until(() => m.GetComponent<BoxCollider>().enabled, 3f));
			Assert.True(T("Enemy/_Transform").GetComponent<MeshRenderer>().enabled);
			Engine.Run(0.6f);   // the bounce plays its whole curve, back to full size
			// After 0.6 s the enemy's scale must be exactly one again.
			Assert.Equal(Vector3.one, T("Enemy/_Transform").localScale);
		}
		DieAndReset();
		Assert.Equal(start, m.position);
		// After the reset the enemy is hidden again, as before it woke.
		if (name == "Enemy") Assert.False(T("Enemy/_Transform").GetComponent<MeshRenderer>().enabled);
		Assert.Empty(Engine.Exceptions);
	}

	// A look-at enemy wakes only while the camera sees it: still before, turning to the player while seen, still once left behind.
	[Theory]
	[InlineData(typeof(SimpleMeshLookAt), typeof(OnBecameVisibleEvent))]
	[InlineData(typeof(BlackSmokeLookAt), typeof(BlackSmokeRightEyeOnVisible))]
	public void J25_LookAtEnemyTurnsToThePlayerOnlyWhileTheCameraSeesIt(Type script, Type eye)
	{
		Play(() => LevelExtras.LookAt(new Vector3(40f, 4f, 0f), script, eye));
		// The enemy object is named after its script type, so it is found by script.Name.
		Transform e = T(script.Name);
		Engine.Run(0.5f);
		// Half a second in, the enemy is still unseen and keeps facing Vector3.forward.
		Assert.Equal(Vector3.forward, e.forward);
		Assert.True(Until(() => e.forward != Vector3.forward));
		Engine.Step();
		// A dot product above 0.95 means the enemy faces within about 18 degrees of the player.
		Assert.True(Vector3.Dot(e.forward, (Pos - e.position).normalized) > 0.95f);
		Assert.True(Until(() => Pos.x >= Scenes.Course.JumpBeforePitX));
		HostInput.Tap("Jump");
		// After the pit jump the player is beyond x = 90, far past the enemy at x = 40, and its
		// facing then stays fixed for 0.3 s.
		Assert.True(Until(() => Pos.x > 90f, 4f));
		Vector3 seen = e.forward;
		Engine.Run(0.3f);
		Assert.Equal(seen, e.forward);
		Assert.Empty(Engine.Exceptions);
	}
}
