/*
 * Drives each effect script inside the scene simulation: a test builds inactive objects, wires the
 * script's fields, activates them so Awake sees the wiring, then advances game time with Scene.Run
 * and checks transforms, particles and whether objects still exist. Unity's bool conversion on an
 * object is false once it is destroyed, so Assert.True(go) and Assert.False(go) track lifetimes.
 * Random.seed fixes the draws in the tests that use randomness, and the helpers Off, Fx, NewActor,
 * X and Pd build the objects and read results back.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

public class EffectTests
{
	// Wired before Awake, as a scene or prefab is.
	internal static GameObject Off(string name)
	{
		var go = new GameObject(name);
		// While the object is inactive, an added component does not start; the first
		// SetActive(true) runs its Awake with every field already set.
		go.SetActive(false);
		return go;
	}

	// An effect prefab with a child system.
	internal static GameObject Fx(string name)
	{
		var fx = Off(name);
		new GameObject("Spark").transform.parent = fx.transform;
		// The root and the Spark child both get a ParticleSystem and a legacy ParticleEmitter, so
		// clearing code has to reach the child as well as the root, as the EffectSystem test
		// checks through GetChild(0).
		foreach (var go in new[] { fx, fx.transform.GetChild(0).gameObject })
		{
			go.AddComponent<ParticleSystem>();
			go.AddComponent<ParticleEmitter>();
		}
		return fx;
	}

	[Fact]
	public void AnimRandomLoop()
	{
		Scene.New();
		// The fixed seed makes the random intervals and start times repeat from run to run, so the
		// ranges below hold every time.
		Random.seed = 2;
		var cam = new GameObject("Main Camera").AddComponent<Camera>();
		var sun = new GameObject("Sun").AddComponent<Light>();
		var go = Off("Monster");
		var own = go.AddComponent<Light>();
		var anim = go.AddComponent<Animation>();
		anim.clip = new AnimationClip { name = "idle", length = 2, wrapMode = WrapMode.Loop };
		go.AddComponent<AnimRandomLoop>().dLight = sun;
		go.SetActive(true);

		float last = 0;
		// 200 frames of 0.1 s cover 20 s, enough for the first 5 s wait and several later
		// restarts.
		for (int i = 0; i < 200; i++)
		{
			Scene.Run(0.1f);
			// A t of 0 marks the frame on which the component restarted the clip; last stays 0
			// until then, which selects the first-gap bounds, and until that first restart the
			// clip must not be playing.
			if (go.GetComponent<AnimRandomLoop>().t == 0)
			{
				// 5 s to the first, then 3 to 4.5 s (+ a frame)
				Assert.InRange(Time.time - last, last == 0 ? 5 : 3, last == 0 ? 5.25f : 4.65f);
				// The clip time, less the 0.1 s frame that just ran, lies in 0 to 4/3 s, so each
				// restart begins within the first two thirds of the 2 s clip.
				Assert.InRange(anim["idle"].time - 0.1f, 0, 4f / 3);
				last = Time.time;
			}
			else if (last == 0)
				Assert.False(anim.isPlaying);
		}
		// Once active, the component has put the main camera on deferred lighting, hard shadows on
		// its own light and the sun at 0.6; the tuple lets one Assert.Equal check all three.
		Assert.Equal((RenderingPath.DeferredLighting, LightShadows.Hard, 0.6f), (cam.renderingPath, own.shadows, sun.intensity));
		// CloseShadow, sent as a message, restores forward rendering, no shadows and full
		// intensity.
		go.SendMessage("CloseShadow");
		Assert.Equal((RenderingPath.Forward, LightShadows.None, 1f), (cam.renderingPath, own.shadows, sun.intensity));
	}

	[Fact]
	public void CircleParticle()
	{
		Scene.New();
		var go = Off("Ring");
		go.transform.position = new Vector3(1, 2, 3);
		var em = go.AddComponent<ParticleEmitter>();
		var cp = go.AddComponent<CircleParticle>();
		cp.emitNum = 4;
		cp.radius = 2;
		cp.delay = 0.5f;
		cp.bias = new Vector2(0.5f, -1);
		go.SetActive(true);

		Scene.Run(0.01f, 0.01f);
		var ps = em.particles;
		// The four particles sit 90 degrees apart on a circle of radius 2 in the XY plane around
		// the position shifted by bias: (1, 2, 3) + (0.5, -1, 0) = (1.5, 1, 3), giving (3.5, 1,
		// 3), (1.5, 3, 3), (-0.5, 1, 3) and (1.5, -1, 3), starting on +x and turning
		// counterclockwise.
		Assert.Equal("(3.5, 1.0, 3.0)(1.5, 3.0, 3.0)(-0.5, 1.0, 3.0)(1.5, -1.0, 3.0)", string.Concat(System.Array.ConvertAll(ps, p => p.position)));
		foreach (var p in ps)
		{
			Assert.Equal(50, p.size);
			Assert.InRange(p.energy, 0.49f, 0.99f);
		}
		// At 0.46 s the ring still exists; by 0.56 s, past its 0.5 s delay, it has been destroyed.
		Scene.Run(0.45f, 0.01f);
		Assert.True(go);
		Scene.Run(0.1f, 0.01f);
		Assert.False(go);
	}

	[Fact]
	public void DelayAnimStarter()
	{
		Scene.New();
		var root = Off("Trees");
		for (int i = 0; i < 3; i++)
		{
			var tree = new GameObject("Tree" + i);
			tree.transform.parent = root.transform;
			tree.transform.position = new Vector3(i, 1, 5);
			tree.AddComponent<Animation>().clip = new AnimationClip { name = "sway", length = 2, wrapMode = WrapMode.Loop };
		}
		root.AddComponent<DelayAnimStarter>().maxAnimSpeed = 1.5f;
		root.SetActive(true);
		Scene.Run(0.1f);

		for (int i = 0; i < 3; i++)
		{
			// Each tree is moved under a new object named after it plus "_Parent", placed at the
			// tree's own position, with the tree as its first child carrying the DelayAnim.
			var wrapper = root.transform.FindChild("Tree" + i + "_Parent");
			Assert.Equal(new Vector3(i, 1, 5), wrapper.position);
			var da = wrapper.GetChild(0).GetComponent<DelayAnim>();
			Assert.InRange(da.animStartTime, 0, 2);
			Assert.InRange(da.animSpeed, 0.5f, 1.5f);
			// The clip time is the start offset plus one 0.1 s frame at the drawn speed, wrapped
			// at the 2 s length: a start of 1.95 at speed 1.5 gives 1.95 + 0.15 = 2.1, so 0.1;
			// compared to three decimals.
			Assert.Equal((da.animStartTime + 0.1f * da.animSpeed) % 2, da.animation["sway"].time, 3);
		}
	}

	[Fact]
	public void EffectSystem()
	{
		Scene.New();
		var hero = new GameObject("Hero");
		hero.transform.position = new Vector3(10, 0, 0);
		hero.transform.rotation = Quaternion.Euler(0, 90, 0);
		var sprite = new GameObject("Sprite").transform;
		sprite.parent = hero.transform;
		var es = hero.AddComponent<EffectSystem>();
		var fx = Fx("Fire");
		var pos = new Vector3(1, 0, 0);
		var rot = Quaternion.Euler(0, 0, 30);
		var pd = new ParticleData { particle = fx, duration = 1 };
		// Play goes through a ParticleData, with its duration and attach flags; Test passes the
		// prefab directly; the bool selects the placement each assert below tells apart.
		Transform Play(bool f) => es.PlayParticleEffect(pd, pos, rot, f).m_particleObject.transform;
		Transform Test(bool f) => es.PlayParticleEffect_Test(fx, pos, rot, f).m_particleObject.transform;

		Transform offset = Play(false), fixedFx = Play(true), onSprite = Test(true), atPos = Test(false);
		pd = new ParticleData { particle = fx, attach = true };
		var attached = Play(false);
		// pos is added to the hero's position without being rotated, so (10, 0, 0) + (1, 0, 0) =
		// (11, 0, 0) though the hero is turned 90 degrees; the rotation is rot multiplied by the
		// hero's.
		Assert.Equal(new Vector3(11, 0, 0), offset.position);
		Assert.Equal(rot * hero.transform.rotation, offset.rotation);
		Assert.Equal(rot, attached.rotation);
		// The fixed, attached and positioned effects sit exactly at pos in world space, the sprite
		// one at pos relative to the hero's Sprite child.
		Assert.Equal((pos, pos, pos, pos), (attached.position, fixedFx.position, atPos.position, onSprite.localPosition));
		Assert.Same(sprite, onSprite.parent);

		// With duration 1, offset and fixedFx live past 0.9 s and are gone by 1.1 s; the two Test
		// effects are gone by 2.1 s, while the attached one, with no duration set, lasts past 2.1
		// s and ends by 3.1 s.
		Scene.Run(0.9f);
		Assert.True(offset && fixedFx);
		Scene.Run(0.2f);
		Assert.False(offset || fixedFx);
		Scene.Run(1f);
		Assert.False(atPos || onSprite);
		Assert.True(attached);
		Scene.Run(1f);
		Assert.False(attached);
		Transform a = Play(false), b = Test(true);
		// ClearParticles stops emission, reaching b's child; ClearAllParticle also empties the
		// particles already emitted and stops root and child alike; one frame later both effects
		// are destroyed.
		es.ClearParticles();
		Assert.False(b.GetChild(0).particleEmitter.emit);
		a.particleEmitter.Emit(3);
		es.ClearAllParticle();
		Assert.Equal(0, a.particleEmitter.particleCount);
		Assert.False(a.particleEmitter.emit || a.GetChild(0).particleEmitter.emit);
		Scene.Run(0.1f);
		Assert.False(a || b);
		a = Play(false);
		Assert.True(a.particleEmitter.emit);
		// a system with no legacy emitter, under the hero's Sprite
		b = es.PlayParticleEffect_Test(Off("Smoke").AddComponent<ParticleSystem>().gameObject, pos, rot, true).m_particleObject.transform;
		es.ClearParticles();
		// After ClearParticles and a level-load message, emission has stopped and both effects,
		// including the one without a legacy emitter, are gone a frame later.
		hero.SendMessage("OnLevelWasLoaded", 1);
		Assert.False(a.particleEmitter.emit);
		Scene.Run(0.1f);
		Assert.False(a || b);
		Object.Destroy(Play(false).gameObject);
		Scene.Run(0.2f);
		// The private list is read by reflection; the cast to IEnumerable<object> works because a
		// generic list of a reference type is covariant through that interface. It must be empty
		// once the effect destroyed from outside has been dropped.
		var kept = typeof(EffectSystem).GetField("m_particles", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(es);
		Assert.Empty((IEnumerable<object>)kept);
		a = Play(false);
		// Destroying the hero takes its running effect with it.
		Object.Destroy(hero);
		Scene.Run(0.1f);
		Assert.False(a);
	}

	[Fact]
	public void ParticleAnimEnd()
	{
		Scene.New();
		var holder = new GameObject("Holder").transform;
		var go = Off("Burst");
		go.transform.parent = holder;
		go.transform.position = new Vector3(3, 4, 1);
		// The 1.01 s clip ends just after the first 1 s run, so the callback has not fired at the
		// first check and the next effect has spawned by the second.
		go.AddComponent<Animation>().clip = new AnimationClip { name = "burst", length = 1.01f };
		var em = go.AddComponent<ParticleEmitter>();
		var pae = go.AddComponent<ParticleAnimEnd>();
		pae.nextParticle = Off("Next");
		int calls = 0;
		pae.nextParticalCallback = () => calls++;
		go.SetActive(true);

		Scene.Run(1f);
		Assert.Equal(0, calls);
		Scene.Run(0.1f);
		// The next effect is cloned under the same parent at the finished object's position, and
		// the emitter's sizes are set to 10 and 15.
		Assert.Equal(new Vector3(3, 4, 1), holder.FindChild("Next(Clone)").position);
		Assert.Equal((10f, 15f), (em.minSize, em.maxSize));
		// The object itself is still alive about 0.6 s after the clip ends and destroyed by 0.8 s,
		// with the callback fired exactly once.
		Scene.Run(0.5f);
		Assert.True(go);
		Scene.Run(0.2f);
		Assert.False(go);
		Assert.Equal(1, calls);
	}

	[Fact]
	public void ParticleDelay()
	{
		Scene.New();
		var go = Off("Smoke");
		var em = go.AddComponent<ParticleEmitter>();
		var bare = Off("Bare");
		// The same 0.3 s delay goes on an object with an emitter and on a bare one.
		foreach (var o in new[] { go, bare })
		{
			o.AddComponent<ParticleDelay>().delayTime = 0.3f;
			o.SetActive(true);
		}

		// At exactly 0.3 s neither has reacted; by 0.4 s the emitter is on and the bare object,
		// having nothing to start, is destroyed.
		Scene.Run(0.3f);
		Assert.False(em.emit);
		Assert.True(bare);
		Scene.Run(0.1f);
		Assert.True(em.emit);
		Assert.False(bare);
		// The emitting object then lives about 3 s more: present at 3.3 s, gone at 3.4 s.
		Scene.Run(2.9f);
		Assert.True(go);
		Scene.Run(0.1f);
		Assert.False(go);
	}

	[Fact]
	public void ParticleEmitOnce()
	{
		Scene.New();
		var go = Off("Hit");
		go.transform.position = new Vector3(2, 3, 4);
		go.transform.eulerAngles = new Vector3(0, 45, 0);
		go.AddComponent<ParticleAnimator>();
		var em = go.AddComponent<ParticleEmitter>();
		go.AddComponent<ParticleEmitOnce>().biasY = 1.5f;
		go.SetActive(true);

		Scene.Run(0.1f);
		// After one frame the animator is removed, the emitter works in local space and its single
		// particle is at the position raised by biasY, (2, 3 + 1.5, 4); the transform is then
		// reset to the origin with no rotation, so that local position is also the world point.
		Assert.Null(go.GetComponent<ParticleAnimator>());
		Assert.False(em.useWorldSpace);
		Assert.Equal(new Vector3(2, 4.5f, 4), Assert.Single(em.particles).position);
		Assert.Equal((Vector3.zero, Vector3.zero), (go.transform.position, go.transform.eulerAngles));
	}

	[Fact]
	public void ParticleEmitStay()
	{
		Scene.New();
		Random.seed = 9;
		var go = Off("Dust");
		go.transform.position = new Vector3(0, 5, 0);
		var em = go.AddComponent<ParticleEmitter>();
		var stay = go.AddComponent<ParticleEmitStay>();
		stay.num = 5;
		stay.maxRadius = 2;
		stay.stayTime = 1;
		go.SetActive(true);

		// After stayTime the particles have stopped: speed is within 0.001 of zero.
		Scene.Run(1f);
		Assert.InRange(stay.speed, -0.001f, 0.001f);
		var still = em.particles;
		Scene.Run(1f);
		// The second snapshot is taken one second after the first, by which time the particles
		// have fallen and faded to half alpha.
		var fallen = em.particles;
		for (int i = 0; i < 5; i++)
		{
			// pulled in from up to 2 away; bounced on y 2, drifted
			Assert.InRange((still[i].position - go.transform.position).magnitude, 0.5f, 1.55f);
			Assert.InRange(fallen[i].position.y, 2.7f, 3);
			Assert.NotEqual(still[i].position.x, fallen[i].position.x);
			Assert.Equal(0.5f, fallen[i].color.a, 3);
		}
		// A further second later every particle is gone.
		Scene.Run(1f);
		Assert.Empty(em.particles);
	}

	static Actor NewActor(float x)
	{
		var go = new GameObject("A" + x);
		go.transform.position = new Vector3(x, 0, 0);
		go.AddComponent<EffectSystem>();
		return go.AddComponent<Actor>();
	}

	static float X(string name)
	{
		var go = GameObject.Find(name + "(Clone)");
		// -1 means no clone exists; the actors stand at x 0 and 10, so no real clone reads as -1
		// here.
		return go ? go.transform.position.x : -1;
	}

	/// <summary>
	/// One effect entry at the given time, in the array form the skill fields take.
	/// </summary>
	static ParticleData[] Pd(string name, float time)
	{
		return new[] { new ParticleData { particle = Fx(name), time = time } };
	}

	[Fact]
	public void SkillRunners()
	{
		Scene.New();
		Actor caster = NewActor(0), target = NewActor(10);
		var skill = Off("Skill").AddComponent<SkillDataBase>();
		skill.m_ActionParticle = Pd("Act", 0.3f);
		skill.m_HitParticle = Pd("Hit", 0.5f);
		skill.m_HitParticle[0].attach = true;
		// The action effect appears on the caster at its 0.3 s time (absent at 0.2, present at
		// 0.4) and the attached hit effect on the target at 0.5 s; once finished, the SkillRunner
		// component is gone from the caster.
		skill.StartSkill(1, caster, target, null);
		Scene.Run(0.2f);
		Assert.Equal(-1, X("Act"));
		Scene.Run(0.2f);
		Assert.Equal((0f, -1f), (X("Act"), X("Hit")));
		Scene.Run(0.1f);
		Assert.Equal(10, X("Hit"));
		Assert.Null(caster.GetComponent<SkillRunner>());
		Scene.Run(3.5f);
		// With no target the hit effect plays at the caster, x 0, turned 180 degrees about y.
		skill.StartSkill(2, caster, true);
		Scene.Run(0.5f);
		Assert.Equal(0, X("Hit"));
		Assert.Equal(180, GameObject.Find("Hit(Clone)").transform.eulerAngles.y, 3);

		var shot = Off("Shot").AddComponent<SkillDataBase_LinearProjectile>();
		shot.m_HitParticle = Pd("Boom", 0.2f);
		shot.m_projectileParticle = Pd("Proj", 0);
		shot.m_projectileHit = Pd("PHit", 0)[0];
		shot.m_acceleration = 50;
		shot.m_maxVelocity = 20;
		shot.StartSkill(3, caster, target, null);
		// Each 0.1 s frame adds acceleration times the frame to the speed, capped at 20, then
		// moves by speed times the frame: speeds 5, 10, 15, 20, 20, 20 give steps 0.5, 1, 1.5, 2,
		// 2, 2 and positions 0.5, 1.5, 3, 5, 7, 9.
		foreach (float x in new[] { 0.5f, 1.5f, 3, 5, 7, 9 })
		{
			Scene.Run(0.1f);
			Assert.Equal(x, X("Proj"), 3);
		}
		Assert.Equal(-1, X("PHit"));
		// The next step would pass the target at 10, so the projectile is removed and the impact
		// effect spawns at 10; the 0.2 s hit effect follows 0.2 s after impact, not 0.1 s.
		Scene.Run(0.1f);
		Assert.Equal((-1f, 10f), (X("Proj"), X("PHit")));
		Scene.Run(0.1f);
		Assert.Equal(-1, X("Boom"));
		Scene.Run(0.1f);
		Assert.Equal(10, X("Boom"));
		Assert.Null(caster.GetComponent<SkillRunner>());

		Scene.Run(3.5f);
		shot.StartSkill(4, caster, target, null);
		Scene.Run(0.2f);
		// With the target destroyed in flight the projectile is removed, neither impact nor hit
		// effect appears, and the runner still removes itself.
		Object.Destroy(target.gameObject);
		Scene.Run(0.2f);
		Assert.Equal(-1, X("Proj"));
		Scene.Run(1f);
		Assert.Equal((-1f, -1f), (X("PHit"), X("Boom")));
		Assert.Null(caster.GetComponent<SkillRunner>());
	}

	[Fact]
	public void SkillDataManager()
	{
		Scene.New();
		var manager = new GameObject("Skills").AddComponent<SkillDataManager>();
		// One frame lets the manager start before the lookups.
		Scene.Run(0.1f);
		var prefab = Off("S7");
		var skill = prefab.AddComponent<SkillDataBase>();
		Resources.Register("Skill/7", prefab);
		// An id maps to the resource path "Skill/" plus the id; the first load is kept, so
		// registering another prefab under the same path does not change the result.
		Assert.Same(skill, manager.GetSkillData(7));
		Resources.Register("Skill/7", Off("S9"));
		Assert.Same(skill, manager.GetSkillData(7));

		// A missing resource gives null and logs the message; a prefab without SkillDataBase also
		// gives null and is not kept, so once the component is added the same id returns it.
		Assert.Null(manager.GetSkillData(8));
		Assert.Contains("Skill resource[8] not exist.", Scene.Log);
		prefab = Off("S8");
		Resources.Register("Skill/8", prefab);
		Assert.Null(manager.GetSkillData(8));
		skill = prefab.AddComponent<SkillDataBase>();
		Assert.Same(skill, manager.GetSkillData(8));
	}
}
