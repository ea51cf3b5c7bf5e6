/*
 * Drives trap components directly by SendMessage, without the cart's own trigger routing. Tests
 * send OnTriggerEnter and OnTriggerExit with a cart collider from World.TrackCart,
 * OnCollisionEnter with a hand-built Collision, and TrapStart or Activate by hand. The Trap<T>
 * helper builds each trap object with its extra components. Several tests take a first Host.Step
 * and clear GameMain.gamePaused before timing any motion with Host.Run and Host.RunUntil. Tests
 * that need a death use World.Ride and check GameMain.playerDead, the lives left and how each trap
 * resets.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrapTests
{
	/// <summary>
	/// Creates an object at path with the extra component types first and T last, then returns its
	/// T. Components such as a collider or AudioSource are passed in more.
	/// </summary>
	static T Trap<T>(string path, params System.Type[] more) where T : Component
	{
		return World.Make(path, more.Append(typeof(T)).ToArray()).GetComponent<T>();
	}

	[Fact]
	public void TrapsTriggerStartsAndStopsTheTrapsUnderIt()
	{
		World.New();
		World.Add<PlayerMain>("SYSTEM");
		Collider cart = World.TrackCart();
		var zone = Trap<TrapsTrigger>("TRACK/Traps", typeof(BoxCollider));
		var saw = Trap<Saw>("TRACK/Traps/Saw");
		saw.sawTransform = saw.sawRotate = World.Make("TRACK/Traps/Saw/Blade", typeof(AudioSource)).transform;
		saw.strokeLength = 5;
		var thrower = Trap<BallTrowerTrap>("TRACK/Traps/Thrower");
		thrower.ball = World.Prefab("Boulder", typeof(SphereCollider), typeof(RollingStones)).transform;
		// Both ranges are pinned to a single value, so throws are not random: 5 seconds apart at
		// power 1.
		thrower.timerRange = new Vector2(5f, 5f); thrower.powerRange = new Vector2(1f, 1f); thrower.timer = 0.2f;
		var fire = Trap<FireStream>("TRACK/Traps/Fire", typeof(BoxCollider));
		fire.pattern = new[] { 1f, -1f };
		var flame = World.Add<ParticleSystem>("TRACK/Traps/Fire/Flame");
		var glog = Trap<Glog_RotateNormal>("TRACK/Traps/Glog", typeof(AudioSource));
		glog.audio.clip = new AudioClip { length = 1f };
		// At 90 degrees per second, 0.5 seconds after entering the rotation is 45 degrees, past
		// the 40 asserted.
		glog.rotation = Vector3.up; glog.speed = glog.targetSpeed = 90f;
		var stamper = Trap<Stamper>("TRACK/Traps/Stamper", typeof(AudioSource));
		stamper.speed = 2f;
		Host.Step();
		GameMain.gamePaused = false;
		// A second with no cart inside moves nothing: the blade stays at x 0 and the stamper at
		// its raised y of 5.
		Host.Run(1f);
		Assert.Equal(0f, saw.sawTransform.localPosition.x);
		Assert.Equal(5f, stamper.transform.localPosition.y);

		zone.SendMessage("OnTriggerEnter", cart);
		Host.Run(0.5f);
		// Half a second after entering, the blade is past 4 of its 5-unit stroke and the stamper
		// has dropped below 4.1.
		Assert.True(saw.sawTransform.localPosition.x > 4f);
		Assert.True(stamper.transform.localPosition.y < 4.1f);
		Assert.True(glog.transform.eulerAngles.y > 40f && glog.audio.isPlaying);
		// The fire begins with the pattern's first phase, a burn.
		Assert.True(flame.enableEmission && fire.collider.enabled);
		// The thrower launches a Boulder clone within a second, and the clone is moving upward.
		Assert.True(Host.RunUntil(() => GameObject.Find("Boulder(Clone)"), 1f));
		Assert.True(GameObject.Find("Boulder(Clone)").rigidbody.velocity.y > 0f);
		Assert.True(Host.RunUntil(() => flame.enableEmission && fire.collider.enabled, 2f));

		// Leaving freezes the blade and the stamper: their positions do not change over 2 seconds.
		// The rotor's sound also stops, the fire goes out, and still only one RollingStones
		// exists.
		zone.SendMessage("OnTriggerExit", cart);
		Vector3 blade = saw.sawTransform.localPosition, stamp = stamper.transform.localPosition;
		Host.Run(2f);
		Assert.Equal(blade, saw.sawTransform.localPosition);
		Assert.Equal(stamp, stamper.transform.localPosition);
		Assert.False(glog.audio.isPlaying);
		Assert.False(flame.enableEmission || fire.collider.enabled);
		Assert.Single(Object.FindObjectsOfType(typeof(RollingStones)));
	}

	[Fact]
	public void MonoTriggerActivatesTheTrapItPointsAt()
	{
		World.New();
		World.Add<PlayerMain>("SYSTEM");
		Collider cart = World.TrackCart();
		var clip = new AudioClip { length = 1f };
		var lava = Trap<LavaFlowTrap>("TRACK/Lava", typeof(AudioSource));
		// Two waypoints at speed 10: going from the origin to z 20 takes 2 seconds. So the lava is
		// past z 5 after 1 second and parked at 20 by 2.6 seconds.
		lava.move = new[] { new moveSet { speed = 10f }, new moveSet { speed = 10f, targetPos = new Vector3(0f, 0f, 20f) } };
		lava.audio.clip = clip;
		lava.disableAtEnd = false;
		var gate = World.Add<Animation>("TRACK/Gate");
		gate.clip = new AnimationClip { name = "Open", length = 0.2f };
		lava.move[1].triggerAnimation = gate;
		var stone = Trap<RollingStones>("TRACK/Stone", typeof(SphereCollider));
		var sparks = Trap<ParticleTimer>("TRACK/Sparks", typeof(ParticleSystem));
		sparks.particleSystem.enableEmission = false;
		var log = Trap<GlogsMovingTrap>("TRACK/Log", typeof(AudioSource));
		log.move = new[] { new moveSet { speed = 5f }, new moveSet { speed = 5f, targetPos = new Vector3(0f, 0f, 10f) } };
		log.sounds = new[] { clip, clip, clip };
		var wheel = World.Add<Glog_RotateTrap>("TRACK/Log/Wheel");
		var swing = Trap<TrapAnimationHandler>("TRACK/Swing", typeof(Animation));
		swing.animation.clip = new AnimationClip { name = "Swing", wrapMode = WrapMode.Loop };
		// Lava, stone and log start disabled, and their MonoTrigger is expected to enable them.
		lava.enabled = stone.enabled = log.enabled = false;
		Host.Step();
		GameMain.gamePaused = false;
		foreach (Component trap in new Component[] { lava, stone, sparks, log, swing })
		{
			// Each trigger is named after its trap, as in TRACK/TriggerLava, and points at that
			// trap through triggerObject.
			var trigger = Trap<MonoTrigger>("TRACK/Trigger" + trap.name, typeof(BoxCollider));
			trigger.triggerObject = trap.transform;
			trigger.SendMessage("OnTriggerEnter", cart);
		}
		Host.Run(1f);
		// The lava's trigger no longer exists after a second.
		Assert.Null(GameObject.Find("TriggerLava"));
		Assert.True(lava.transform.position.z > 5f && lava.audio.isPlaying);
		// The stone is enabled and has gained a rigidbody, and the sparks emit. The log moves at 5
		// past z 3 on a kinematic rigidbody with its wheel enabled, and the swing animation loops.
		Assert.True(stone.enabled && stone.rigidbody);
		Assert.True(sparks.particleSystem.enableEmission);
		Assert.True(log.transform.position.z > 3f && log.rigidbody.isKinematic && wheel.enabled);
		Assert.True(swing.enabled && swing.animation.isPlaying);
		Host.Run(1.1f);
		// ParticleTimer turns the sparks off again by 2.1 seconds.
		Assert.False(sparks.particleSystem.enableEmission);
		// Stopped at its last waypoint, the lava does not set off that waypoint's animation again.
		Host.Run(0.5f);
		Assert.Equal(20f, lava.transform.position.z);
		Assert.False(gate.isPlaying);

		// After a death the swing goes back; activated again in the meantime, it keeps going.
		GameMain.playerDead = true;
		Host.Run(0.5f);
		GameMain.playerDead = false;
		swing.SendMessage("Activate");
		Host.Run(3f);
		Assert.True(swing.enabled && swing.animation.isPlaying);
	}

	[Fact]
	public void TrapTriggerSpawnsItsTrapReArmsWhileCountLastsAndAnEndTriggerRemovesIt()
	{
		World.New();
		Collider cart = World.TrackCart();
		var trigger = Trap<TrapTrigger>("TRACK/RockTrigger", typeof(BoxCollider));
		// The rock spawns at the trigger's own position, (3, 0, 0).
		trigger.transform.position = new Vector3(3f, 0f, 0f);
		trigger.spawnTrap = World.Prefab("Rock").transform;
		// count 1 allows one re-arm, so there are two spawns in total, at least resetTime of 1
		// second apart.
		trigger.count = 1;
		trigger.resetTime = 1f;
		var end = Trap<TrapTrigger>("TRACK/EndTrigger", typeof(BoxCollider));
		end.endTrigger = true;
		end.endObject = "Rock(Clone)";
		Host.Step();
		trigger.SendMessage("OnTriggerEnter", cart);
		GameObject first = GameObject.Find("Rock(Clone)");
		Assert.Equal(new Vector3(3f, 0f, 0f), first.transform.position);
		// After a spawn the trigger's collider is off until resetTime has passed.
		Assert.False(trigger.collider.enabled);
		Host.Run(1.1f);
		Assert.True(trigger.collider.enabled);
		// The second entry spawns a new rock and destroys the first. With the count spent, the
		// collider then stays off.
		trigger.SendMessage("OnTriggerEnter", cart);
		Host.Step();
		Assert.False(first);
		Assert.NotNull(GameObject.Find("Rock(Clone)"));
		Host.Run(1.1f);
		Assert.False(trigger.collider.enabled);
		// The end trigger destroys the object named by endObject, here the remaining rock clone.
		end.SendMessage("OnTriggerEnter", cart);
		Host.Step();
		Assert.Null(GameObject.Find("Rock(Clone)"));
	}

	[Fact]
	public void TrainCrossingLowersItsBarriersForTheCartAndRaisesThemAfter()
	{
		World.New();
		Collider cart = World.TrackCart();
		var crossing = Trap<TrainCrossings>("TRACK/Crossing", typeof(BoxCollider), typeof(AudioSource));
		crossing.audio.clip = new AudioClip { length = 1f };
		crossing.audio.loop = true;
		crossing.trainCrossingLevers = new[] { World.Make("TRACK/Crossing/Left").transform, World.Make("TRACK/Crossing/Right").transform };
		var bell = World.Add<ParticleSystem>("TRACK/Crossing/Light");
		bell.renderer.enabled = false;
		crossing.lights = new[] { bell };
		Host.Step();
		GameMain.gamePaused = false;
		crossing.SendMessage("OnTriggerEnter", cart);
		Host.Run(1.5f);
		// Within 1.5 seconds the levers turn to 80 degrees about x, the light shows, the bell
		// loops and the component is disabled. After the cart leaves, the levers go back below 10
		// and the light and sound stop.
		Assert.Equal(80f, crossing.trainCrossingLevers[1].localEulerAngles.x, 3);
		Assert.True(bell.renderer.enabled && crossing.audio.isPlaying && !crossing.enabled);
		crossing.SendMessage("OnTriggerExit", cart);
		Host.Run(1.5f);
		Assert.True(crossing.trainCrossingLevers[1].localEulerAngles.x < 10f);
		Assert.False(bell.renderer.enabled || crossing.audio.isPlaying || crossing.enabled);
	}

	[Fact]
	public void FireWorkRocketWaitsFliesAndBurstsIntoItsLoad()
	{
		World.New();
		GameObject burst = World.Make("Burst", typeof(FireWorksExploder));
		burst.GetComponent<FireWorksExploder>().flashTime = 0.5f;
		World.Add<Light>("Burst/Flash");
		// The burst object becomes a prefab, so the rocket's load is spawned as Burst(Clone).
		Host.MakePrefab(burst);
		var rocket = Trap<FireWorksLauncher>("Rocket", typeof(Rigidbody));
		rocket.targetForce = 20f;
		rocket.fuelTimer = 4f;
		rocket.load = new[] { burst.transform };
		// The rocket sits still for 2.9 seconds and is above y 5 one second later, with no burst
		// yet. The burst appears within 0.3 seconds after that, at the rocket's height.
		Host.Run(2.9f);
		Assert.Equal(Vector3.zero, rocket.transform.position);
		Host.Run(1f);
		Assert.True(rocket.transform.position.y > 5f);
		Assert.Null(GameObject.Find("Burst(Clone)"));
		Assert.True(Host.RunUntil(() => GameObject.Find("Burst(Clone)"), 0.3f));
		GameObject shell = GameObject.Find("Burst(Clone)");
		Assert.Equal(rocket.transform.position.y, shell.transform.position.y, 0);
		// With flashTime 0.5, the burst's flash light is on at first and off again after 0.6
		// seconds. The burst object is gone within 7 more seconds.
		Assert.True(shell.GetComponentInChildren<Light>().enabled);
		Host.Run(0.6f);
		Assert.False(shell.GetComponentInChildren<Light>().enabled);
		Host.Run(7f);
		Assert.False(shell);
	}

	[Fact]
	public void SawReturnsAfterItsStrokeAndStamperLiftsAfterItsStamp()
	{
		World.New();
		// soundfxVolume 0.4 is expected as the volume of both traps' sounds.
		World.Add<PlayerMain>("SYSTEM").currentPlayer.playerSystemSettings.soundfxVolume = 0.4f;
		var clip = new AudioClip { length = 0.2f };
		var saw = Trap<Saw>("Saw");
		saw.sawTransform = saw.sawRotate = World.Make("Saw/Blade", typeof(AudioSource)).transform;
		saw.sawTransform.GetComponent<AudioSource>().clip = clip;
		saw.strokeLength = 5f;
		saw.wait = 0.5f;
		var stamper = Trap<Stamper>("Stamper", typeof(AudioSource));
		stamper.audio.clip = clip;
		stamper.speed = 8f;
		stamper.wait = 0.5f;
		Host.Step();
		GameMain.gamePaused = false;
		// TrapStart sent by hand starts both traps without any trigger.
		saw.SendMessage("TrapStart");
		stamper.SendMessage("TrapStart");
		// Trace: the stamper drops 5 units at speed 8 in 0.625 seconds, so at 0.7 seconds it is
		// down and its sound plays. By then the saw has finished its 5-unit stroke.
		Host.Run(0.7f);
		Assert.True(saw.sawTransform.localPosition.x >= 5f);
		Assert.True(stamper.transform.localPosition.y < 0.1f && stamper.audio.isPlaying);
		Assert.Equal(0.4f, stamper.audio.volume);
		// By 1.9 seconds the saw is back at 0 after its 0.5-second wait. The stamper rises more
		// slowly than it fell and lies between 0.3 and 1.2.
		Host.Run(1.2f);
		Assert.True(saw.sawTransform.localPosition.x <= 0f);
		Assert.Equal(0.4f, saw.sawTransform.GetComponent<AudioSource>().volume);
		Assert.InRange(stamper.transform.localPosition.y, 0.3f, 1.2f);
		// Once back above 5, the stamper falls again within 0.6 seconds, so its cycle repeats.
		Assert.True(Host.RunUntil(() => stamper.transform.localPosition.y > 5f, 6f));
		Host.Run(0.6f);
		Assert.True(stamper.transform.localPosition.y < 5f);
	}

	// The physics engine's report of a hit on the cart body.
	static void HitCartBody(World.Level lv, GameObject by)
	{
		// The contact's own collider is the cart's MineCartShape child, and the other collider
		// belongs to the hitting object.
		var contact = new ContactPoint { thisCollider = lv.cart.transform.Find("MineCartShape").collider, otherCollider = by.collider };
		lv.cart.SendMessage("OnCollisionEnter", new Collision { collider = by.collider, contacts = new[] { contact } });
	}

	[Fact]
	public void ATrapHittingTheCartBodyKillsItAndTheTrapsResetAfterTheDeath()
	{
		World.New();
		World.Level lv = World.Ride();
		var clip = new AudioClip { length = 1f };
		var lava = Trap<LavaFlowTrap>("TRACK/Lava", typeof(AudioSource));
		// The lava's first waypoint is (5, 0, 0). With resetOnDead it goes back there after a
		// death, not to the origin.
		lava.move = new[] { new moveSet { speed = 10f, targetPos = new Vector3(5f, 0f, 0f) }, new moveSet { speed = 10f, targetPos = new Vector3(5f, 0f, 90f) } };
		lava.audio.clip = clip;
		lava.resetOnDead = true;
		var log = Trap<GlogsMovingTrap>("TRACK/Log", typeof(AudioSource));
		log.move = new[] { new moveSet { speed = 5f }, new moveSet { speed = 5f, targetPos = new Vector3(0f, 0f, 90f) } };
		log.sounds = new[] { clip, clip, clip };
		World.Add<Glog_RotateTrap>("TRACK/Log/Wheel");
		var swing = Trap<TrapAnimationHandler>("TRACK/Swing", typeof(Animation));
		swing.animation.clip = new AnimationClip { name = "Swing", wrapMode = WrapMode.Loop };
		var stone = Trap<RollingStones>("TRACK/Stone", typeof(SphereCollider));
		var rocks = Trap<TrapTrigger>("TRACK/RockTrigger", typeof(BoxCollider));
		rocks.spawnTrap = World.Prefab("Rock", typeof(BoxCollider)).transform;
		GameObject stopper = World.Zone("TRACK/Stopper", "Stopper");
		lava.enabled = log.enabled = stone.enabled = false;
		Host.Step();
		foreach (Component trap in new Component[] { lava, log, swing, stone })
		{
			GameObject trigger = World.Zone("TRACK/Trigger" + trap.name, "Untagged", typeof(MonoTrigger));
			trigger.GetComponent<MonoTrigger>().triggerObject = trap.transform;
			lv.Enter(trigger);
		}
		lv.Enter(rocks.gameObject);
		Host.Run(1f);
		// The swing is moved by hand so that its return to the origin after the death can be seen.
		swing.transform.position = new Vector3(0f, 0f, 2f);
		Assert.True(lava.transform.position.z > 5f && log.transform.position.z > 3f && swing.animation.isPlaying);

		// A hit from an object tagged Stopper does not kill. A hit from the rolling stone does,
		// leaving 9 lives.
		HitCartBody(lv, stopper);
		Assert.False(GameMain.playerDead);
		HitCartBody(lv, stone.gameObject);
		Assert.True(GameMain.playerDead);
		Assert.Equal(9, lv.player.currentPlayer.lifes);
		// 3.1 seconds after the death the lava is back at its first waypoint and disabled. The
		// swing is stopped, disabled and at the origin, the stone is destroyed and no rock clone
		// is left. The log takes another second to return to the origin, disabled and without its
		// rigidbody.
		Host.Run(3.1f);
		Assert.Equal(new Vector3(5f, 0f, 0f), lava.transform.position);
		Assert.False(lava.enabled || swing.enabled || swing.animation.isPlaying);
		Assert.Equal(Vector3.zero, swing.transform.position);
		Assert.False(stone);
		Assert.Null(GameObject.Find("Rock(Clone)"));
		Host.Run(1f);
		Assert.Equal(Vector3.zero, log.transform.position);
		Assert.False(log.enabled || log.rigidbody);
	}

	[Fact]
	public void AStoppingBlockKillsOnlyAFastCartAndBlinks()
	{
		World.New();
		World.Level lv = World.Ride();
		var block = Trap<StoppingBlock>("TRACK/Block", typeof(BoxCollider), typeof(MeshRenderer));
		block.transform.localPosition = new Vector3(0f, 2f, 40f);
		Host.Step();
		// The hit comes from the cart shape with the cart body. A relative speed of 12 along z is
		// too slow to kill, and 20 kills.
		var hit = new Collision { collider = lv.cart.transform.Find("MineCartShape").collider, rigidbody = lv.body, relativeVelocity = new Vector3(0f, 0f, 12f) };
		block.SendMessage("OnCollisionEnter", hit);
		Assert.False(GameMain.playerDead);
		// After the kill the cart is moved from (0, 1, 39) to y 2.5 and z 38, with the block
		// standing at (0, 2, 40).
		lv.cart.transform.position = new Vector3(0f, 1f, 39f);
		hit.relativeVelocity = new Vector3(0f, 0f, 20f);
		block.SendMessage("OnCollisionEnter", hit);
		Assert.True(GameMain.playerDead);
		Assert.Equal(2.5f, lv.cart.transform.position.y, 3);
		Assert.Equal(38f, lv.cart.transform.position.z, 3);
		// The block blinks: hidden at the kill, shown again at 0.3 seconds, and still shown at 2.1
		// seconds once the blinking has ended.
		Assert.False(block.renderer.enabled);
		Host.Run(0.3f);
		Assert.True(block.renderer.enabled);
		Host.Run(1.8f);
		Assert.True(block.renderer.enabled);
	}
}
