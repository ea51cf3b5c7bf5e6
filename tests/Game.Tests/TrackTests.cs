/*
 * Checks what the cart does on entering each kind of track zone. Each test builds a fresh world
 * with World.New and starts a ride with World.Ride. It places a tagged zone with World.Zone, feeds
 * it to the cart with lv.Enter or lv.Exit, then moves time on with Host.Step, Host.Run or
 * Host.RunUntil before asserting. Assertions read the level stock (player.currentLevel), the
 * player's own stock (player.currentPlayer), static flags on GameMain, HUD texts on lv.game and
 * the render settings. Destroyed objects are checked after a Host.Step, by their boolean
 * conversion turning false.
 */
using UnityEngine;
using Xunit;

// Pickups and track events: MineCartTrigger.OnTriggerEnter on the cart, by the tag it hits.
public class TrackTests
{
	[Fact]
	public void GoldAndAGoldPileGoToTheLevelStockWithTheGoldBurst()
	{
		World.New();
		World.Level lv = World.Ride();
		// The nugget gets a renderer, because pickup is expected to hide it, and a Gold component
		// whose transform and Bling prefab are wired by hand.
		GameObject nugget = World.Zone("TRACK/Nugget", "Gold", typeof(MeshRenderer), typeof(Gold));
		Gold gold = nugget.GetComponent<Gold>();
		gold.myTransform = nugget.transform;
		gold.bling = World.Prefab("Bling", typeof(ParticleSystem));
		GameObject pile = World.Zone("TRACK/Pile", "GoldPile");
		// Both gold bursts are switched off first so the asserts can tell them apart: a nugget
		// turns on only the single burst, and a pile turns on the multiple one.
		ParticleSystem single = GameObject.Find("SYSTEM/FXCam/GoldParticleSingle").particleSystem;
		ParticleSystem many = GameObject.Find("SYSTEM/FXCam/GoldParticleMultiple").particleSystem;
		single.enableEmission = many.enableEmission = false;

		// One nugget adds exactly 1 to the level stock, and at once its renderer is hidden and a
		// Bling clone is spawned. The nugget object itself is gone only after the next Host.Step.
		lv.Enter(nugget);
		Assert.Equal(1, lv.player.currentLevel.gold);
		Assert.True(single.enableEmission && !many.enableEmission);
		Assert.NotNull(GameObject.Find("Bling(Clone)"));
		Assert.False(nugget.renderer.enabled);
		Host.Step();
		Assert.False(nugget);
		// The HUD gold line, infoText[1], is read after that step and shows the new count as text.
		Assert.Equal("1", lv.game.infoText[1].text);
		lv.Enter(pile);
		// A pile adds a random amount. On top of the 1 already held, the total must land in 11 to
		// 50, so the pile gives between 10 and 49.
		Assert.InRange(lv.player.currentLevel.gold, 11, 50);
		Assert.True(many.enableEmission);
		// Within 0.6 seconds both bursts stop, lv.trigger is disabled and the pile has been
		// destroyed.
		Host.Run(0.6f);
		Assert.False(single.enableEmission || many.enableEmission || lv.trigger.enabled);
		Assert.False(pile);
	}

	[Fact]
	public void APickUpCrateGivesItsItemToTheLevelWithAPopupText()
	{
		World.New();
		World.Level lv = World.Ride();
		// The crate needs its own ParticleSystem plus a woodParticle prefab, which is where the
		// Splinters clone asserted below comes from.
		PickUpCrate crate = World.Zone("TRACK/Crate", "PickUpCrate", typeof(ParticleSystem), typeof(PickUpCrate)).GetComponent<PickUpCrate>();
		crate.selectType = pickupType.dynamite;
		crate.amount = 3;
		crate.woodParticle = World.Prefab("Splinters", typeof(ParticleSystem)).transform;
		Host.Step();
		// A dynamite crate with amount 3 adds 3 to the level inventory, not the player's. Message1
		// shows the amount, a space and the item name looked up by ReadLine.
		lv.Enter(crate.gameObject);
		Assert.Equal(3, lv.player.currentLevel.inventory.dynamite);
		Assert.Equal("3 " + lv.game.ReadLine("dynamite"), lv.game.message1.display.text);
		Assert.NotNull(GameObject.Find("Splinters(Clone)"));
		// The crate object is destroyed only once a step has run.
		Host.Step();
		Assert.False(crate);
	}

	/// <summary>
	/// Shared barrier setup: a ride with the cart prefabs registered, and the player's own stock
	/// holding no pickaxes and 3 dynamite. The tests below look for icon and particle clones after
	/// each barrier.
	/// </summary>
	static World.Level Barriers()
	{
		World.New();
		World.Level lv = World.Ride();
		World.CartPrefabs(lv);
		lv.player.currentPlayer.inventory.pickaxe = 0;
		lv.player.currentPlayer.inventory.dynamite = 3;
		return lv;
	}

	[Fact]
	public void BarriersSpendPickaxesThenDynamiteAndKillTheCartWhenNoneFit()
	{
		World.Level lv = Barriers();
		// Trace: one level pickaxe pays for the first wood barrier (1 to 0). The second wood
		// barrier finds no pickaxe anywhere and takes dynamite from the player (3 to 2), and the
		// stone barrier takes dynamite again (2 to 1).
		lv.player.currentLevel.inventory.pickaxe = 1;
		GameObject wood = World.Zone("TRACK/Wood", "WoodBarier");
		lv.Enter(wood);
		Assert.Equal(0, lv.player.currentLevel.inventory.pickaxe);
		// The pickaxe icon clone carries the remaining count followed by GameMain._left.
		Assert.Equal("0 " + GameMain._left, GameObject.Find("PickaxeIcon(Clone)").GetComponentInChildren<TextMesh>().text);
		Assert.NotNull(GameObject.Find("WoodParticle(Clone)"));
		GameObject wood2 = World.Zone("TRACK/Wood2", "WoodBarier");
		lv.Enter(wood2);
		Assert.Equal(2, lv.player.currentPlayer.inventory.dynamite);
		Assert.Equal("2 " + GameMain._left, GameObject.Find("DynamiteIcon(Clone)").GetComponentInChildren<TextMesh>().text);
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		GameObject stone = World.Zone("TRACK/Stone", "StoneBarier");
		lv.Enter(stone);
		Assert.Equal(1, lv.player.currentPlayer.inventory.dynamite);
		Assert.NotNull(GameObject.Find("StoneParticle(Clone)"));
		Host.Step();
		// All three spent barriers are destroyed after a step, and the cart survives them.
		Assert.False(wood || wood2 || stone);
		Assert.False(GameMain.playerDead);

		GameObject steel = World.Zone("TRACK/Steel", "SteelBarier");
		// A steel barrier kills whatever is held: with 1 dynamite in each stock the cart still
		// dies and the player is left with 9 lives.
		lv.player.currentLevel.inventory.dynamite = 1;
		lv.Enter(steel);
		Assert.True(GameMain.playerDead);
		Assert.Equal(9, lv.player.currentPlayer.lifes);
		// Nothing is spent on steel: the level's 1 plus the player's 1 still sum to 2, and the
		// steel barrier stays in the world.
		Assert.Equal(2, lv.player.currentLevel.inventory.dynamite + lv.player.currentPlayer.inventory.dynamite);
		Host.Step();
		Assert.True(steel);
	}

	[Fact]
	public void AnItemThatRunsOutWarnsOncePerRide()
	{
		World.Level lv = Barriers();
		// The run-out warning is "0", the item name and GameMain._left, joined by spaces.
		string warning = "0 " + lv.game.ReadLine("pickaxe") + " " + GameMain._left;
		// Two passes through a wood barrier, each with one level pickaxe, run the pickaxes out
		// twice.
		for (int i = 0; i < 2; i++)
		{
			lv.player.currentLevel.inventory.pickaxe = 1;
			lv.Enter(World.Zone("TRACK/Wood" + i, "WoodBarier"));
		}
		// World.Shown lists every text message1 has shown, separated by '|'. The single entry here
		// proves the second run-out raised no second warning, and the warning is drawn in red.
		Assert.Equal(warning, World.Shown(lv.game.message1));
		Assert.Equal(Color.red, lv.game.message1.display.renderer.material.color);
		// Trace for dynamite: the player holds 0 and the level 2. The first stone takes the level
		// stock to 1 with no warning, and the second takes it to 0 and adds the dynamite warning.
		lv.player.currentPlayer.inventory.dynamite = 0;
		lv.player.currentLevel.inventory.dynamite = 2;
		lv.Enter(World.Zone("TRACK/Stone", "StoneBarier"));
		Assert.Equal(warning, World.Shown(lv.game.message1));
		lv.Enter(World.Zone("TRACK/Stone2", "StoneBarier"));
		Assert.Equal(warning + "|0 " + lv.game.ReadLine("dynamite") + " " + GameMain._left, World.Shown(lv.game.message1));
	}

	[Fact]
	public void ALevelHintShowsItsTextPaidFromTheLevelStockThenThePlayersAndReArmsWhenLeft()
	{
		World.New();
		World.Level lv = World.Ride();
		LevelHint hint = World.Zone("TRACK/Hint", "LevelHint", typeof(LevelHint)).GetComponent<LevelHint>();
		// The key "nosuchhint" is not found, so the fallBack text is shown with its {} replaced by
		// includeText[0], giving "Brake before the bridge!".
		hint.message = new[] { "nosuchhint" };
		hint.fallBack = new[] { "Brake before the {}!" };
		hint.includeText = new[] { "bridge" };
		lv.player.currentLevel.inventory.levelhint = 1;
		// The first entry is paid from the level stock, 1 to 0.
		lv.Enter(hint.gameObject);
		Assert.Equal("Brake before the bridge!", lv.game.message2.display.text);
		Assert.Equal(0, lv.player.currentLevel.inventory.levelhint);
		// A second entry without leaving shows nothing new: message2's history ends with only two
		// copies, from the first and third entries.
		lv.Enter(hint.gameObject);
		Assert.Equal(15, lv.player.currentPlayer.inventory.levelhint);
		// After leaving and 0.6 seconds the hint is armed again. With the level stock empty, the
		// third entry is paid from the player's stock, 15 to 14.
		lv.Exit(hint.gameObject);
		Host.Run(0.6f);
		lv.Enter(hint.gameObject);
		Assert.Equal(14, lv.player.currentPlayer.inventory.levelhint);
		Assert.Equal("Brake before the bridge!|Brake before the bridge!", World.Shown(lv.game.message2));
	}

	[Fact]
	public void ALightSwitchMovesTheWorldLightAmbientAndFogTowardsTheZonesValues()
	{
		World.New();
		World.Level lv = World.Ride();
		LightSwitch zone = World.Zone("TRACK/Cave", "LightSwitch", typeof(LightSwitch)).GetComponent<LightSwitch>();
		zone.transform.rotation = Quaternion.Euler(30f, 60f, 0f);
		zone.lightColor = Color.red;
		zone.lightIntensity = 0.2f;
		zone.ambientLightColor = new Color(0.1f, 0.1f, 0.3f, 1f);
		zone.fogColor = new Color(0f, 0f, 0f, 1f);
		Light sun = lv.worldLight.light;
		// The change is gradual. After 1 second the intensity and the fog's red channel are still
		// short of the zone's values. By 4.1 seconds every value, and the light's rotation, equals
		// the zone's.
		lv.Enter(zone.gameObject);
		Host.Run(1f);
		Assert.InRange(sun.intensity, 0.3f, 0.99f);
		Assert.InRange(RenderSettings.fogColor.r, 0.01f, 0.19f);
		Host.Run(3.1f);
		Assert.Equal(Color.red, sun.color);
		Assert.Equal(0.2f, sun.intensity, 4);
		Assert.Equal(zone.ambientLightColor, RenderSettings.ambientLight);
		Assert.Equal(zone.fogColor, RenderSettings.fogColor);
		// A dot product above 0.9999 means the sun's rotation matches the zone's 30, 60, 0
		// rotation up to float error.
		Assert.True(Quaternion.Dot(zone.transform.rotation, sun.transform.rotation) > 0.9999f);
	}

	[Fact]
	public void SkyBoxSwitchesSetTheCartCamerasToAColourOrASkybox()
	{
		World.New();
		World.Level lv = World.Ride();
		SkyBoxSwitch dark = World.Zone("TRACK/Tunnel", "SkyBoxSwitch", typeof(SkyBoxSwitch)).GetComponent<SkyBoxSwitch>();
		dark.setBackgroundColor = true;
		dark.backgroundColor = new Color(0.1f, 0.1f, 0.1f, 1f);
		SkyBoxSwitch open = World.Zone("TRACK/Outside", "SkyBoxSwitch", typeof(SkyBoxSwitch)).GetComponent<SkyBoxSwitch>();
		open.skyBoxOn = true;
		open.newSkybox = new Material { name = "Sunset" };
		// The dark zone sets all three cart cameras to a solid 0.1 grey. The open zone switches
		// them back to Skybox and installs the very material instance given, which Assert.Same
		// checks.
		lv.Enter(dark.gameObject);
		foreach (Camera cam in new[] { lv.cam1, lv.cam2, lv.cam3 })
			Assert.True(cam.clearFlags == CameraClearFlags.SolidColor && cam.backgroundColor.r == 0.1f);
		lv.Enter(open.gameObject);
		foreach (Camera cam in new[] { lv.cam1, lv.cam2, lv.cam3 }) Assert.Equal(CameraClearFlags.Skybox, cam.clearFlags);
		Assert.Same(open.newSkybox, RenderSettings.skybox);
	}

	[Fact]
	public void ACheckPointStoresTheRespawnPointAndTimeAndSoundsItsHorn()
	{
		World.New();
		World.Level lv = World.Ride();
		lv.player.currentPlayer.playerSystemSettings.soundfxVolume = 0.6f;
		// Both checkpoints share one array, and the second starts with its collider off so that
		// re-enabling it can be seen.
		CheckPoint[] points = new CheckPoint[2];
		for (int i = 0; i < 2; i++)
		{
			points[i] = World.Zone("TRACK/CheckPoint" + i, "CheckPoint", typeof(AudioSource), typeof(CheckPoint)).GetComponent<CheckPoint>();
			points[i].hornPosition = points[i].audio;
			points[i].audio.clip = new AudioClip { length = 1f };
			points[i].audio.loop = true;
		}
		points[0].checkPoints = points[1].checkPoints = points;
		points[0].transform.position = new Vector3(0f, 1f, 50f);
		points[0].transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		points[1].collider.enabled = false;
		// The checkpoint is expected to store this mainTimer value, 12.5, as checkpointTime.
		GameMain.mainTimer = 12.5f;
		Host.Step();
		// Entering stores the checkpoint's position, its yaw and the timer in
		// currentLevelSettings. It also disables its own collider, enables the other one, and
		// plays its horn at the player's sound volume of 0.6.
		lv.Enter(points[0].gameObject);
		levelSettings spawn = lv.game.currentLevelSettings;
		Assert.Equal(new Vector3(0f, 1f, 50f), spawn.playerStartPoint);
		Assert.Equal(90f, spawn.playerSpawnRotation.eulerAngles.y, 3);
		Assert.Equal(12.5f, spawn.checkpointTime);
		Assert.Equal("CHECKPOINT !", lv.game.message2.display.text);
		Assert.False(points[0].collider.enabled);
		Assert.True(points[1].collider.enabled);
		Assert.True(points[0].audio.isPlaying);
		Assert.Equal(0.6f, points[0].audio.volume);
		// Although the horn clip loops, the horn is stopped and the checkpoint component disabled
		// within 3.6 seconds.
		Host.Run(3.6f);
		Assert.False(points[0].audio.isPlaying || points[0].enabled);
	}

	[Fact]
	public void AJumpPadPushesTheCartUpToItsHeight()
	{
		World.New();
		World.Level lv = World.Ride();
		JumpPad pad = World.Zone("TRACK/Jump", "Jump", typeof(JumpPad)).GetComponent<JumpPad>();
		pad.targetHeight = 6f;
		Host.Step();
		// The pad raises shiftCount from 1 to 3 and plays the miner's BumpDown animation.
		lv.engine.shiftCount = 1;
		lv.Enter(pad.gameObject);
		Assert.True(GameMain.springJumping);
		Assert.True(lv.engine.miner.animation.IsPlaying("BumpDown"));
		Assert.Equal(3, lv.engine.shiftCount);
		Host.Step();
		// After one step the cart moves upward. Within 2 seconds springJumping clears with the
		// cart at or above the target height of 6, and the pad disables itself.
		Assert.True(lv.body.velocity.y > 0f);
		Assert.True(Host.RunUntil(() => !GameMain.springJumping, 2f));
		Assert.True(lv.cart.transform.position.y >= 6f);
		Assert.False(pad.enabled);
		Assert.Equal(2f, pad.maxPushTime, 1);
	}

	[Fact]
	public void AnElectricSwitchTurnsItsFencesAndTheirSparksOffAndOn()
	{
		World.New();
		World.Level lv = World.Ride();
		ElectricFence fence = World.Make("TRACK/Fence", typeof(BoxCollider), typeof(AudioSource), typeof(ElectricFence)).GetComponent<ElectricFence>();
		fence.audio.clip = new AudioClip { length = 1f };
		fence.audio.loop = true;
		AnimateTextureXY2 sparks = World.Make("TRACK/Fence/Sparks", typeof(MeshRenderer), typeof(AnimateTextureXY2)).GetComponent<AnimateTextureXY2>();
		// The sparks have 4 by 2 frames at 0.05 seconds each, so 0.1 seconds spans two frames and
		// the texture offset must change.
		sparks.framesX = 4f;
		sparks.framesY = 2f;
		sparks.freq = 0.05f;
		fence.renderAnimation = new[] { sparks };
		ElectricFenceTrigger lever = World.Zone("TRACK/Switch", "ElectricSwitch", typeof(ElectricFenceTrigger)).GetComponent<ElectricFenceTrigger>();
		ElectricFenceTrigger other = World.Zone("TRACK/Switch2", "ElectricSwitch", typeof(ElectricFenceTrigger)).GetComponent<ElectricFenceTrigger>();
		lever.fences = new[] { fence };
		lever.otherSwitches = new[] { other };
		lever.flipflop = true;
		// With no switch touched, the fence is live after 1.2 seconds: collider on, looping hum,
		// sparks running.
		Host.Run(1.2f);
		Assert.True(fence.collider.enabled && fence.audio.isPlaying && sparks.running);
		Vector2 offset = sparks.renderer.material.mainTextureOffset;
		Host.Run(0.1f);
		Assert.NotEqual(offset, sparks.renderer.material.mainTextureOffset);

		// The flipflop lever turns all its fences off, including the sparks' renderer. It also
		// sets toOn on itself and on every switch in otherSwitches.
		lv.Enter(lever.gameObject);
		Assert.False(fence.collider.enabled || fence.audio.isPlaying || sparks.running || sparks.enabled || sparks.renderer.enabled);
		Assert.True(lever.toOn && other.toOn);
		// The lever's collider stays off after a press and is back on within 3 seconds.
		Assert.False(lever.collider.enabled);
		Host.Run(3f);
		Assert.True(lever.collider.enabled);
		lv.Enter(lever.gameObject);
		Assert.True(fence.collider.enabled && fence.audio.isPlaying && sparks.running && sparks.renderer.enabled);
		Assert.False(lever.toOn || other.toOn);
	}

	[Fact]
	public void ABonusSpawnPutsItsItemsAtItsMarkersWithItsMessage()
	{
		World.New();
		World.Level lv = World.Ride();
		BonusSpawn bonus = World.Zone("TRACK/Bonus", "BonusSpawn", typeof(AudioSource), typeof(BonusSpawn)).GetComponent<BonusSpawn>();
		// Marker children of the bonus are named after what they receive: GoldPile1 gets a gold
		// pile clone, PickUpCrate1 a crate clone, and the plain Marker the empty item.
		World.Make("TRACK/Bonus/GoldPile1").transform.position = new Vector3(2f, 0f, 10f);
		World.Make("TRACK/Bonus/PickUpCrate1").transform.position = new Vector3(0f, 0f, 12f);
		World.Make("TRACK/Bonus/Marker").transform.position = new Vector3(0f, 0f, 14f);
		bonus.getItems = true;
		bonus.spawnList = new[] { new spawnSet(), new spawnSet(), new spawnSet() };
		bonus.goldPile = World.Prefab("GoldPile", typeof(BoxCollider)).transform;
		bonus.crate = World.Prefab("PickUpCrate", typeof(BoxCollider), typeof(ParticleSystem), typeof(PickUpCrate)).transform;
		bonus.goldNugget = World.Prefab("GoldNugget").transform;
		bonus.emptyItem = World.Prefab("Empty").transform;
		bonus.message = new[] { "nosuchbonus" };
		bonus.fallBack = new[] { "Bonus!" };
		Host.Run(0.2f);
		// The marker objects are gone 0.2 seconds after start, yet the clones below land on their
		// positions, so those positions are kept from before the markers were removed.
		Assert.Null(GameObject.Find("TRACK/Bonus/GoldPile1"));
		lv.Enter(bonus.gameObject);
		// Entering disables the bonus collider and shows the fallBack text, because the key
		// "nosuchbonus" is unknown.
		Assert.False(bonus.collider.enabled);
		Assert.Equal("Bonus!", lv.game.message2.display.text);
		Assert.Equal(new Vector3(2f, 0f, 10f), GameObject.Find("GoldPile(Clone)").transform.position);
		Assert.Equal(new Vector3(0f, 0f, 12f), GameObject.Find("PickUpCrate(Clone)").transform.position);
		Assert.Equal(new Vector3(0f, 0f, 14f), GameObject.Find("Empty(Clone)").transform.position);
	}

	[Fact]
	public void TheStartSignStartsTheRoundTimerWithItsSound()
	{
		World.New();
		World.Level lv = World.Ride();
		lv.player.currentPlayer.playerSystemSettings.soundfxVolume = 0.6f;
		// The start sign is Untagged; only its name, StartSign, sets it apart from other zones.
		GameObject sign = World.Zone("TRACK/StartSign", "Untagged", typeof(AudioSource));
		sign.audio.clip = new AudioClip { length = 2f };
		Host.Run(1f);
		// The round timer does not run before the sign is entered.
		Assert.Equal(0f, GameMain.mainTimer);
		lv.Enter(sign);
		Assert.True(sign.audio.isPlaying);
		Assert.Equal(0.6f, sign.audio.volume);
		Host.Run(1.5f);
		// 1.5 seconds after entering, the timer reads 1.5 and infoText[0] shows whole minutes and
		// seconds, "0:01".
		Assert.Equal(1.5f, GameMain.mainTimer, 2);
		Assert.Equal("0:01", lv.game.infoText[0].text);
	}

	[Fact]
	public void ATeleporterMovesTheCartToItsLinkedPortalKeepingItsSpeed()
	{
		World.New();
		World.Level lv = World.Ride();
		var portals = new Teleporter[2];
		for (int i = 0; i < 2; i++)
		{
			portals[i] = World.Zone("TRACK/Portal" + i, "Teleport", typeof(Teleporter)).GetComponent<Teleporter>();
			portals[i].effect = World.Add<ParticleSystem>("TRACK/Portal" + i + "/Glow");
			portals[i].effect1 = World.Add<ParticleSystem>("TRACK/Portal" + i + "/Flash");
			portals[i].effect1.enableEmission = false;
		}
		// Each portal lists the other as its destination. Portal 1 is the exit, placed at (100, 1,
		// 0) and turned 90 degrees about y.
		portals[0].teleports = new[] { portals[1] };
		portals[1].teleports = new[] { portals[0] };
		Teleporter exit = portals[1];
		exit.transform.position = new Vector3(100f, 1f, 0f);
		exit.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		Host.Step();
		// Trace: the cart moves at 30 along +z, and the exit's 90 degree yaw turns +z into +x. So
		// the cart must come out at the exit's position, moving at (30, 0, 0) and facing the
		// exit's forward.
		lv.body.velocity = new Vector3(0f, 0f, 30f);
		lv.Enter(portals[0].gameObject);
		Assert.Equal(exit.transform.position, lv.cart.transform.position);
		Assert.True((lv.body.velocity - new Vector3(30f, 0f, 0f)).magnitude < 1e-3f);
		Assert.True((lv.cart.transform.forward - exit.transform.forward).magnitude < 1e-3f);
		// The exit is Untagged while the cart is inside it and is tagged "Teleport" again once the
		// cart leaves.
		Assert.Equal("Untagged", exit.tag);
		Assert.True(exit.effect1.enableEmission);
		// At the jump cam1 is detached from its parent, and one step later its field of view has
		// widened to between 170 and 180.
		Assert.Null(lv.cam1.transform.parent);
		Host.Step();
		Assert.InRange(lv.cam1.fieldOfView, 170f, 179.99f);
		lv.Exit(exit.gameObject);
		Assert.Equal("Teleport", exit.tag);
		// The flash emission stops within 0.6 seconds.
		Host.Run(0.6f);
		Assert.False(exit.effect1.enableEmission);
	}
}
