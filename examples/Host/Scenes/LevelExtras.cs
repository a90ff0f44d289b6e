// Mode zones, camera triggers, traps, enemies and bosses as a level holds them (Unity's part), with no art.
// Each builder composes its group inactive, sets the fields as the scene would, then brings it in, so
// every part exists before the first Awake (inside a scene builder they wake with the scene).
using System;
using UnityEngine;

// Level.cs leaves this hook to add pieces to Level_n before it wakes; LevelExtras.Add is set by whoever wants them.
public static partial class Scenes
{
	static partial void AddLevelExtras(int n, GameObject course)
	{
		if (LevelExtras.Add != null) LevelExtras.Add(n);
	}
}

public static class LevelExtras
{
	public static Action<int> Add;

	public static AnimationCurve One() { return new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f)); }
	static AudioClip Clip() { return Resources.Load("SFX/punch") as AudioClip; }

	static GameObject Group(string name, Vector3 pos)
	{
		GameObject g = new GameObject(name);
		g.SetActive(false);
		g.transform.position = pos;
		return g;
	}

	static GameObject Part(string name, GameObject parent, Vector3 local, params Type[] scripts)
	{
		GameObject go = Kit.Obj(name, parent);
		go.transform.localPosition = local;
		foreach (Type t in scripts) go.AddComponent(t);
		return go;
	}

	static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
	{
		BoxCollider b = go.AddComponent<BoxCollider>();
		b.size = size;
		b.isTrigger = trigger;
		return b;
	}

	// A visible solid piece.
	static GameObject Mesh(string name, GameObject parent, Vector3 local, Vector3 size)
	{
		GameObject go = Part(name, parent, local, typeof(MeshRenderer));
		Box(go, size, false);
		return go;
	}

	// An effect prefab: a root with a particle system below it.
	static GameObject Fx(string name)
	{
		GameObject p = Kit.Prefab(name);
		Kit.Obj("_Particles", p, typeof(ParticleSystem));
		return p;
	}

	static CheckDistance Near(GameObject parent, Vector3 local, float distance)
	{
		CheckDistance c = Part("_CheckDistance", parent, local).AddComponent<CheckDistance>();
		c.overrideDistance = true;
		c.preDistance = distance;
		c.postDistance = distance;
		return c;
	}

	static GameObject Wake(GameObject g) { g.SetActive(true); return g; }

	public static GameObject Ground(Vector3 center, Vector3 size)
	{
		GameObject g = Group("Ground", center);
		Box(g, size, false);
		return Wake(g);
	}

	// A trigger zone with one script, its fields set before it wakes.
	public static T Zone<T>(Vector3 pos, Vector3 size, Action<T> set = null, string tag = "Untagged", int layer = 0) where T : MonoBehaviour
	{
		GameObject g = Group(typeof(T).Name, pos);
		g.tag = tag;
		g.layer = layer;
		Box(g, size, true);
		T t = g.AddComponent<T>();
		if (set != null) set(t);
		Wake(g);
		return t;
	}

	// A trigger zone known by its tag and layer only (climb up/down, pull-up).
	public static GameObject Zone(string tag, Vector3 pos, Vector3 size, int layer = 0)
	{
		GameObject g = Group(tag, pos);
		g.tag = tag;
		g.layer = layer;
		Box(g, size, true);
		return Wake(g);
	}

	public static GameObject ClimbZone(bool up, Vector3 pos, Vector3 size)
	{
		return Zone(up ? "VerticalModeUpTrigger" : "VerticalModeDownTrigger", pos, size, LayerMask.NameToLayer("ClimbUpDown"));
	}

	public static SwimModeTrigger Swim(Vector3 pos, Vector3 size, bool canSwim)
	{
		return Zone<SwimModeTrigger>(pos, size, s => { s.canSwim = canSwim; s.splashStart = s.splashEnd = s.underWaterFX = Clip(); }, "SwimModeTrigger");
	}

	// A mushroom pad: the trigger with its speeds and the mushroom's animation.
	public static GameObject JumpingPad(Vector3 pos, float vSpeed, float hSpeed, bool reverse = false)
	{
		GameObject g = Group("JumpingPad", pos);
		Box(g, new Vector3(2f, 1f, 4f), true);
		g.AddComponent<MushroomAnimation>()._mushroomAnimation = Part("_Mushroom", g, Vector3.zero, typeof(Animation)).GetComponent<Animation>();
		JumpingPadSpeedChanger j = g.AddComponent<JumpingPadSpeedChanger>();
		j.jumpingPadVSpeed = vSpeed; j.jumpingPadHSpeed = hSpeed; j.reverseDirection = reverse; j.sfx = Clip();
		return Wake(g);
	}

	// A Z pad: start and end triggers, the mushroom and the leaves, with their effects.
	public static GameObject ZPad(Vector3 start, Vector3 end, float vSpeed, float hSpeed)
	{
		GameObject g = Group("ZJumpingPad", start);
		Part("_Mushroom", g, Vector3.zero);
		Part("_Mesh", g.transform.Find("_Mushroom").gameObject, Vector3.zero, typeof(Animation));
		GameObject leafs = Part("_Leafs", g, end - start);
		for (int i = 0; i < 2; i++) Part("BigLeaf_" + i, leafs, Vector3.zero, typeof(Animation));
		GameObject fxM = Fx("MushroomFX"), fxL = Fx("BigLeafFX");
		foreach (bool isStart in new[] { true, false })
		{
			GameObject t = Part(isStart ? "ZJumpingPad_StartTrigger" : "ZJumpingPad_EndTrigger", g, isStart ? Vector3.zero : end - start);
			Box(t, new Vector3(2f, 4f, 4f), true);
			ZJumpingPad z = t.AddComponent<ZJumpingPad>();
			z.state = isStart ? ZJumpingPad.State.Start : ZJumpingPad.State.End;
			z.movingDirection = ZJumpingPad.MovingDirection.Forward;
			z.jumpingPadVSpeed = vSpeed; z.jumpingPadHSpeed = hSpeed; z.sfx = Clip();
			z.mushroomFx = fxM; z.bigLeafFX = fxL;
		}
		return Wake(g);
	}

	// A swinging rope hanging from top, woken by its CheckDistance, drawn as a line or a tube mesh; with a spider
	// climbing down when asked.
	public static GameObject Rope(Vector3 top, int length, bool spider = false, SwingingRope.RopeStyle style = SwingingRope.RopeStyle.FakeMesh)
	{
		GameObject g = Group("SwingingRope_Group", top);
		Near(g, Vector3.zero, 30f);
		GameObject r = Part("SwingingRope", g, Vector3.zero);
		if (spider)
		{
			GameObject s = Kit.Prefab("RopeSpider");
			GameObject body = Part("_Transform", s, Vector3.zero, typeof(MeshRenderer));
			Box(body, new Vector3(1f, 1f, 1f), true);
			body.AddComponent<DeathTrigger>();
			AddRopeSpider a = r.AddComponent<AddRopeSpider>();
			a.addSpider = true; a.spider = s; a.spiderSpeed = 2f; a.sfx = Clip();
		}
		SwingingRope rope = r.AddComponent<SwingingRope>();
		rope.ropeStyle = style;
		rope.ropeLength = length;
		rope.collisionStartAt = 1;
		rope.ropeSmoothing = Kit.Linear();
		rope.addRopeDetails = false;
		return Wake(g);
	}

	// A moving (FreeMove, "StoneCrusher") or rotating (FreeRotation, "Rotator") obstacle that kills on touch and
	// hides when its curve passes the hit point; a one-shot curve stays where it ends.
	public static GameObject Obstacle(Vector3 pos, bool rotating, bool oneShot = true)
	{
		GameObject g = Group(rotating ? "Rotator" : "StoneCrusher", pos);
		GameObject body = Mesh("_Transform", g, Vector3.zero, new Vector3(1f, 1f, 1f));
		GameObject killer = Part("_Kill", body, Vector3.zero, typeof(MeshRenderer));
		Box(killer, new Vector3(1.2f, 1.2f, 1.2f), true);
		killer.AddComponent<DeathTrigger>();
		Near(g, Vector3.zero, 30f);
		AnimationCurve curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 1f));
		if (rotating)
		{
			FreeRotation f = g.AddComponent<FreeRotation>();
			f.rotationType = FreeRotation.RotationType.Curve; f.rotationDirection = FreeRotation.RotationDirection.Z;
			f.animationType = oneShot ? FreeRotation.AnimationType.OneShot : FreeRotation.AnimationType.Loop;
			f.speed = 1f; f.range = 90f; f.riseEvent = true; f.animationCurve = curve;
		}
		else
		{
			FreeMove f = g.AddComponent<FreeMove>();
			f.moveType = FreeMove.MoveType.Curve; f.moveDirection = FreeMove.MoveDirection.Y;
			f.animationType = oneShot ? FreeMove.AnimationType.OneShot : FreeMove.AnimationType.Loop;
			f.speed = 1f; f.range = -3f; f.riseEvent = true; f.animationCurve = curve;
		}
		ObstaclesEventBasedActions o = g.AddComponent<ObstaclesEventBasedActions>();
		o.useVisualFX = true; o.useSoundFX = true; o.destroyObject = true;
		o.vfx = Fx("HitFX"); o.vfxPoint = body.transform; o.clip = Clip();
		return Wake(g);
	}

	// Spikes that rise (or, reversed, come down) when the player steps on the trap's starter.
	public static GameObject SpikeTrap(Vector3 pos, bool reverse = false)
	{
		GameObject g = Group("TrapSpikes", pos);
		GameObject starter = Part("TrapStarter", g, Vector3.zero);
		Box(starter, new Vector3(1f, 2f, 4f), true);
		GameObject mesh = Part("_StarterMesh", starter, Vector3.zero);
		for (int i = 0; i < 2; i++) Part("Stone_" + i, mesh, Vector3.zero, typeof(MeshRenderer));
		starter.AddComponent<TrapStarter>().trapStarterMesh = mesh.transform;
		GameObject spikes = Part("Spikes", g, new Vector3(6f, 0f, 0f));
		for (int i = 0; i < 3; i++) Part("Spike_" + i, spikes, new Vector3(i, 0f, 0f), typeof(MeshRenderer));
		GameObject hit = Part("_Trigger", spikes, Vector3.zero);
		Box(hit, new Vector3(3f, 1f, 4f), true);
		hit.AddComponent<DeathTrigger>();
		if (reverse) { ReverseTrapSpikeAnimator a = hit.AddComponent<ReverseTrapSpikeAnimator>(); a.speed = 4f; a.animationCurve = Kit.Linear(); a.trapSfx = Clip(); }
		else { TrapSpikesAnimator a = hit.AddComponent<TrapSpikesAnimator>(); a.speed = 4f; a.animationCurve = Kit.Linear(); a.trapSfx = Clip(); }
		return Wake(g);
	}

	// A stone in pieces that shakes and falls apart after the player steps onto its trigger.
	public static GameObject PiecedStone(Vector3 pos)
	{
		GameObject g = Group("PiecedStone", pos);
		GameObject trigger = Part("_StoneTrigger", g, new Vector3(0f, 1f, 0f), typeof(PiecedStoneTrigger));
		Box(trigger, new Vector3(2f, 2f, 4f), true);
		GameObject stone = Part("_PiecedStone", g, new Vector3(0f, -0.3f, 0f));
		GameObject mesh = Part("_Mesh", stone, Vector3.zero);
		for (int i = 0; i < 3; i++) Part("Piece_" + i, mesh, new Vector3(i - 1f, 0f, 0f), typeof(MeshRenderer));
		PiecedStone p = g.AddComponent<PiecedStone>();
		p.stoneTrigger = trigger; p.stoneCollider = Box(stone, new Vector3(3f, 0.5f, 4f), false); p.piecedStoneTransform = stone.transform;
		p.fallSpeed = 2f; p.fallRange = 10f; p.shakeDuration = 0.2f; p.waitTimeToBreak = 0.1f; p.animationCurve = Kit.Linear();
		p.sfxClipOnEnter = p.sfxClipOnDisable = Clip();
		return Wake(g);
	}

	// A platform that topples once the player touches its trigger.
	public static GameObject TopplePlatform(Vector3 pos)
	{
		GameObject g = Group("TopplePlatform_Group", pos);
		GameObject platform = Part("_Platform", g, Vector3.zero, typeof(GroundColliderState));
		Part("_Mesh", platform, Vector3.zero, typeof(MeshRenderer));
		GameObject topple = Part("TopplePlatform", g, Vector3.zero);
		GameObject trigger = Part("_Trigger", topple, new Vector3(0f, 1f, 0f), typeof(TopplePlatformTrigger));
		Box(trigger, new Vector3(2f, 2f, 4f), true);
		TopplePlatform t = topple.AddComponent<TopplePlatform>();
		t.finalAngle = 80f; t.yPositionRange = 5f; t.duration = 0.5f; t.shakeSpeed = 1f; t.shakeAmount = 2f;
		t.globalAnimationCurve = Kit.Linear(); t.shakeAnimation = Kit.Linear();
		return Wake(g);
	}

	// A ball that starts rolling toward the player at its on-trigger and stops at its off-trigger.
	public static GameObject RollingBall(Vector3 onTrigger, Vector3 ball)
	{
		GameObject g = Group("RollingBall_Group", onTrigger);
		for (int i = 0; i < 2; i++)
		{
			GameObject t = Part(i == 0 ? "_On" : "_Off", g, i == 0 ? Vector3.zero : new Vector3(200f, 0f, 0f), typeof(RollingBallOnOffTrigger));
			Box(t, new Vector3(1f, 4f, 4f), true);
			t.GetComponent<RollingBallOnOffTrigger>().activate = i == 0;
		}
		GameObject b = Part("RollingBall", g, ball - onTrigger, typeof(MeshRenderer));
		b.AddComponent<SphereCollider>().radius = 1f;
		b.AddComponent<Rigidbody>();
		GameObject hit = Part("_Hit", b, Vector3.zero, typeof(DeathTrigger));
		Box(hit, new Vector3(2.2f, 2.2f, 2.2f), true);
		RollingBall r = b.AddComponent<RollingBall>();
		r.dustFX = Fx("DustFX"); r.rollSfx = Clip();
		return Wake(g);
	}

	// A fire fall that burns in turns while the player is near.
	public static GameObject FireFall(Vector3 pos)
	{
		GameObject g = Group("FireFall", pos);
		Near(g, Vector3.zero, 15f);
		GameObject t = Part("_Trigger", g, new Vector3(0f, 3f, 0f), typeof(DeathTrigger));
		t.GetComponent<DeathTrigger>().deathType = DeathTrigger.DeathType.DieByFire;
		FireFall f = g.AddComponent<FireFall>();
		f.trigger = Box(t, new Vector3(1f, 6f, 4f), true);
		f.fireFallFX = Part("_FireFX", g, Vector3.zero, typeof(ParticleSystem), typeof(FireFallQuality)).GetComponent<ParticleSystem>();
		f.sfx = Clip();
		return Wake(g);
	}

	// A fire ball's flame: a particle effect, lowered on small single-core devices.
	public static GameObject FireBall(Vector3 pos)
	{
		GameObject g = Group("FireBall", pos);
		Part("_FireFX", g, Vector3.zero, typeof(ParticleSystem), typeof(FireBall_QualitySettings));
		return Wake(g);
	}

	// Spiked ground that turns solid when the player falls onto it.
	public static GameObject SpikedGround(Vector3 pos)
	{
		GameObject g = Group("SpikedGround", pos);
		GameObject c = Part("_Collider", g, Vector3.zero);
		MeshCollider m = c.AddComponent<MeshCollider>();
		m.sharedMesh = new Mesh { vertices = new[] { new Vector3(-1f, 0f, -2f), new Vector3(1f, 0.5f, 2f) } };
		m.isTrigger = true;
		c.AddComponent<SpikedGroundCollider>();
		GameObject d = Part("_Death", g, Vector3.zero);
		Box(d, new Vector3(2f, 1f, 4f), true);
		d.AddComponent<DeathTrigger>();
		g.AddComponent<SpikedGroundForceToCollide>();
		return Wake(g);
	}

	// A spider hanging on its line from _RopeStart: it bobs (FreeMove) while the player is near, and
	// SpiderEnemyRope keeps the line's end on it; its leg swings while seen.
	public static GameObject HangingSpider(Vector3 pos)
	{
		GameObject g = Group("SpiderEnemy", pos);
		GameObject s = Part("Spider", g, Vector3.zero);
		Near(s, Vector3.zero, 30f);
		Part("_RopeStart", s, new Vector3(0f, 6f, 0f), typeof(LineRenderer));
		GameObject body = Part("_Transform", s, Vector3.zero, typeof(MeshRenderer));
		SpiderLegs leg = Part("Leg_0", body, Vector3.zero, typeof(MeshRenderer)).AddComponent<SpiderLegs>();
		leg._animationCurve = Kit.Linear(); leg.angle = 20f; leg.speed = 1f;
		FreeMove f = s.AddComponent<FreeMove>();
		f.moveType = FreeMove.MoveType.MathSin; f.moveDirection = FreeMove.MoveDirection.Y;
		f.speed = 2f; f.range = 4f; f.animationCurve = Kit.Linear();
		s.AddComponent<SpiderEnemyRope>();
		return Wake(g);
	}

	// A look-at enemy (SimpleMeshLookAt, BlackSmokeLookAt) with its visibility relay on the eye's mesh below it.
	public static GameObject LookAt(Vector3 pos, Type script, Type eye)
	{
		GameObject g = Group(script.Name, pos);
		Part("_Eye", g, Vector3.zero, typeof(MeshRenderer), eye);
		g.AddComponent(script);
		return Wake(g);
	}

	// An enemy or boss on a path: the group's CheckDistance at near, the path's waypoints, and the mover
	// (MoveAlongPath with the given scripts, tagged Boss for bosses) with its mesh and animation.
	public static GameObject PathMover(string name, Vector3 near, Vector3[] waypoints, float speed, params Type[] scripts)
	{
		GameObject g = Group(name + "_Group", Vector3.zero);
		Near(g, near, 45f);
		GameObject path = Part("_Path", g, Vector3.zero);
		GameObject m = Part(name, path, waypoints[0]);
		Part("_Mesh", m, Vector3.zero, typeof(MeshRenderer), typeof(Animation));
		GameObject body = Part("_Transform", m, Vector3.zero, typeof(MeshRenderer), typeof(TrailRenderer));
		Part("WingLeft", body, Vector3.zero, typeof(MeshRenderer), typeof(WingFlapping));
		Box(m, new Vector3(2f, 2f, 2f), true);
		MoveAlongPath p = m.AddComponent<MoveAlongPath>();
		p.moveBy = MoveAlongPath.MoveBy.Speed; p.speed = speed; p.speedCurve = One();
		foreach (Type t in scripts) m.AddComponent(t);
		if (m.GetComponent<TargetLock>() != null) { m.GetComponent<TargetLock>()._animationCurve = Kit.Linear(); m.GetComponent<TargetLock>().sfx = Clip(); }
		if (m.GetComponent<Boss_2_Follow>() != null) m.GetComponent<Boss_2_Follow>()._bossShooting = m.GetComponent<Boss_2_Follow>()._bossFlee = Clip();
		if (name.StartsWith("Boss")) m.tag = "Boss";
		Part("_PathGenerator", path, Vector3.zero, typeof(PathGenerator)).GetComponent<PathGenerator>().numberOfPoints = 4;
		for (int i = 0; i < waypoints.Length; i++) Part("WP_" + i, path, waypoints[i], typeof(Waypoint));
		Part("_BossResetPoint", path, waypoints[0]);
		return Wake(g);
	}
}
