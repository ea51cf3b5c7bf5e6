/*
 * Plays level scenes built by World.LevelScene or World.Ride and drives them with touches, keys,
 * pad axes and hand-sent physics messages. It checks MineCartEngine's static power, speed and
 * speed limit, GameMain's flags, and the profile's inventory, lives and camera choice. Crash,
 * PauseMenu, Hold and CamKey send the scene a collision on the cart shape, a tap on the quick menu
 * button, a mouse held on a button and a one-frame key press. Many results appear only after fades
 * or timers, so the tests wait with Host.Run or RunUntil before reading them.
 */
using UnityEngine;
using Xunit;

// The ride in a level scene: the start screen, driving the cart, power-ups, lives, pause menus,
// the radio and the cameras.
public class RideTests
{
	[Fact]
	public void TheStartScreenShowsTheLevelAndATapOnStartRoundStartsTheRound()
	{
		World.New();
		// The record time and holder are written in setup, before the start screen builds its
		// third line from them.
		World.Level lv = World.LevelScene(3, 0, l =>
		{
			Settings.WriteFloat("minesLevelTime3Player1", 55.5f);
			Settings.WriteString("minesLevelName3Player1", "Digger");
		});
		GameMain g = lv.game;
		// The profile's quality preset (4 for a new profile) on the way in.
		Assert.Equal(4, QualitySettings.GetQualityLevel());
		// Quality preset 4 also gives camera 3 a far clip of 350 and the level material the
		// Quality4 shader.
		Assert.Equal(350f, lv.cam3.farClipPlane);
		Assert.Equal("Quality4", lv.levelSettings.sharedMaterials[0].shader.name);
		// The texts come from language lines: the mine name with number 3, the silver time
		// 01:20.00, and the 55.5 s record formatted as 00:55.50 with its holder.
		Assert.Equal(g.ReadLine("mine").ToUpper() + " 3", lv.start.textDisplay[0].text);
		Assert.Contains(g.ReadLine("silver") + " - 01:20.00", lv.start.textDisplay[1].text);
		Assert.StartsWith(g.ReadLine("fastesttime") + ": 00:55.50 " + g.ReadLine("by") + " Digger\n" + g.ReadLine("gold"), lv.start.textDisplay[2].text);
		Assert.True(lv.start.medals[0].renderer.enabled);
		Assert.False(lv.start.medals[1].renderer.enabled);
		Assert.True(GameMain.gamePaused);

		// The tap unpauses at once, but the cart only gains x velocity, the fade starts and the
		// start screen goes within the next 1.3 s.
		lv.player.currentPlayer.playerSystemSettings.inputType = 0;
		World.Tap(lv.startScreen.transform.Find("StartRound").gameObject);
		Assert.False(GameMain.gamePaused);
		Assert.False(lv.body.isKinematic);
		Assert.False(lv.fader.fadeIn);
		Host.Run(1.3f);
		Assert.True(lv.body.velocity.x > 0f);
		Assert.Equal(0, Controller.inputType);
		Assert.True(lv.fader.fadeIn);
		Assert.True(lv.startScreen == null);
	}

	static GameObject Find(string path) { return GameObject.Find(path); }
	static GameObject Tab(string name) { return Find("SYSTEM/TimersAndTabButtons/TabShifter/" + name); }

	[Fact]
	public void TouchesOnTheLeverAndTheShiftButtonsDriveTheCartAndTheHudShowsTheRide()
	{
		World.New();
		// The StartSign trigger is entered by hand, and level gold is set to 7 so the HUD's gold
		// line can be checked.
		World.Level lv = World.Ride(inputType: 1);
		var sign = new GameObject("StartSign", typeof(BoxCollider), typeof(AudioSource));
		lv.cart.SendMessage("OnTriggerEnter", sign.GetComponent<Collider>());
		lv.player.currentLevel.gold = 7;
		// The first power set is shown too: below 2 it is gear 0, the roller at 60 degrees.
		MineCartEngine.enginePower = 1f;
		Host.Run(0.5f);
		Assert.Equal(60f, Find("SYSTEM/GuiButtons/lever/GearRoller").transform.localEulerAngles.z, 1);
		// The lever zone _th15 gives power 15, gear 4 and a speed limit of 56.
		World.Touch(Find("_th15"));
		Assert.Equal(15f, MineCartEngine.enginePower);
		Assert.Equal(4, lv.lever.gear);
		Assert.Equal(56, MineCartEngine.speedLimit);
		Host.Run(6f);
		// The force stops at the speed limit.
		Assert.InRange(MineCartEngine.speed, 54, 56);
		Assert.True(lv.body.velocity.z > 50f);
		Assert.Equal(0.18f, Find("SYSTEM/GuiButtons/lever/levercenter/Pointer").transform.localPosition.y, 3);
		Assert.Equal(300f, Find("SYSTEM/GuiButtons/lever/GearRoller").transform.localEulerAngles.z, 1);
		// HUD speed is m/s × 3.6 cut to an int, so 55 m/s shows 198; the speedometer needle turns
		// by minus that many degrees about x.
		int kmh = (int)(3.6f * MineCartEngine.speed);
		Assert.Equal(kmh.ToString(), lv.game.infoText[3].text);
		Assert.Equal("7", lv.game.infoText[1].text);
		Assert.Equal(lv.game.SecondsToDisplayTime(GameMain.mainTimer), lv.game.infoText[0].text);
		Assert.True(GameMain.mainTimer > 6f);
		Vector3 needle = lv.game.speedo.localRotation * Vector3.up, wanted = Quaternion.Euler(-kmh, 0f, 270f) * Vector3.up;
		Assert.True((needle - wanted).magnitude < 1e-3f);

		// A left shift pushes the cart sideways: x velocity drops by more than 1, leaving 2
		// shifts, and wheel 0 is disabled.
		float side = lv.body.velocity.x;
		World.Touch(Find("LSFT"));
		Assert.Equal(2, lv.engine.shiftCount);
		Assert.True(lv.body.velocity.x < side - 1f);
		Assert.False(lv.wheels[0].enabled);
		// Reverse through _th-15 gives power -15, gear -4 and a limit of 12.
		World.Touch(Find("_th-15"));
		Assert.Equal(-15f, MineCartEngine.enginePower);
		Assert.Equal(-4, lv.lever.gear);
		Assert.Equal(12, MineCartEngine.speedLimit);
	}

	[Fact]
	public void ThreeShiftsPerGroundContactShownByTheShiftLights()
	{
		World.New();
		World.Level lv = World.Ride(inputType: 1);
		Renderer[] lights = lv.engine.shifts;
		// A held button shifts once.
		Input.SetTouches(new Touch { position = World.OnScreen(Find("LSFT").transform.position) });
		Host.Run(0.1f);
		Input.SetTouches();
		Host.Step();
		Assert.Equal(2, lv.engine.shiftCount);
		Assert.False(lights[2].enabled);
		Assert.True(lights[1].enabled);
		// Right and then left spend the other two shifts, leaving 0 and the last light off.
		World.Touch(Find("RSFT"));
		World.Touch(Find("LSFT"));
		Assert.Equal(0, lv.engine.shiftCount);
		Assert.False(lights[0].enabled);
		Host.Run(0.3f);
		float side = lv.body.velocity.x;
		// With no shifts left, a further touch leaves the sideways velocity unchanged.
		World.Touch(Find("RSFT"));
		Assert.Equal(0, lv.engine.shiftCount);
		Assert.Equal(side, lv.body.velocity.x, 1);
		// Ground contact refills the count to 3 and lights all three lights.
		lv.Ground(true, true);
		Host.Step();
		Assert.Equal(3, lv.engine.shiftCount);
		Assert.True(lights[0].enabled && lights[1].enabled && lights[2].enabled);
	}

	[Fact]
	public void KeysAndTheJoystickDriveTheEngineAsTouchesDo()
	{
		World.New();
		World.Level lv = World.Ride();
		// Holding up ramps the power: 7 to 9 after 0.2 s, 15 to 15.8 after 0.5 s. Down jumps
		// straight to -15, and release returns it to 0.
		Input.SetKey("up", true);
		Host.Run(0.2f);
		Assert.InRange(MineCartEngine.enginePower, 7f, 9f);
		Host.Run(0.3f);
		Input.SetKey("up", false);
		Assert.InRange(MineCartEngine.enginePower, 15f, 15.8f);
		Input.SetKey("down", true);
		Host.Step();
		Assert.Equal(-15f, MineCartEngine.enginePower);
		Input.SetKey("down", false);
		Host.Step();
		Assert.Equal(0f, MineCartEngine.enginePower);
		Input.SetKey("left", true);
		Host.Step();
		Input.SetKey("left", false);
		Assert.Equal(2, lv.engine.shiftCount);
		// W held for 0.2 s tips the cart, raising its angular velocity about x above 0.5.
		Input.SetKey("w", true);
		Host.Run(0.2f);
		Input.SetKey("w", false);
		Assert.True(lv.body.angularVelocity.x > 0.5f);

		World.New();
		// A new world with input type 2 tests the pad, and joyNum 0 picks the one pad listed.
		lv = World.Ride(inputType: 2);
		Input.SetJoystickNames("Pad");
		lv.player.currentPlayer.playerSystemSettings.joyNum = 0;
		Input.SetButton("Joystick_ShiftRight", true);
		Host.Step();
		Input.SetButton("Joystick_ShiftRight", false);
		Assert.Equal(2, lv.engine.shiftCount);
		// Throttle 0.6 gives power 9, that is 0.6 × 15, and a speed limit of 45.
		Input.SetAxis("Joystick_Throttle", 0.6f);
		Host.Run(0.1f);
		Assert.Equal(9f, MineCartEngine.enginePower, 3);
		Assert.Equal(45, MineCartEngine.speedLimit);
		// Held through a respawn, the throttle drives again the frame after the cart is back.
		Crash(lv);
		Assert.True(Host.RunUntil(() => !GameMain.playerDead, 3f));
		Host.Step();
		Assert.Equal(9f, MineCartEngine.enginePower, 3);
		// With the throttle released, the power is 0 after 3.5 s and the game stays unpaused.
		Input.SetAxis("Joystick_Throttle", 0f);
		Host.Run(3.5f);
		Assert.Equal(0f, MineCartEngine.enginePower);
		Assert.False(GameMain.gamePaused);
	}

	[Fact]
	public void PausingFreezesTheCartAndResumingGivesItsVelocityBack()
	{
		World.New();
		World.Level lv = World.Ride(inputType: 1);
		World.Touch(Find("_th15"));
		Host.Run(2f);
		Vector3 velocity = lv.body.velocity;
		// Escape pauses; the cart turns kinematic and stays in place through the paused second.
		Input.SetKey("escape", true);
		Host.Step();
		Input.SetKey("escape", false);
		Host.Step();
		Assert.True(GameMain.gamePaused);
		Host.Step();
		Vector3 at = lv.cart.transform.position;
		Host.Run(1f);
		Assert.True(lv.body.isKinematic);
		Assert.Equal(at, lv.cart.transform.position);
		Input.SetKey("escape", true);
		Host.Step();
		Input.SetKey("escape", false);
		// A second escape resumes. A frame later the body is dynamic again with velocity within 1
		// of what it had before.
		Assert.True(Host.RunUntil(() => !GameMain.gamePaused, 1f));
		Host.Step();
		Assert.False(lv.body.isKinematic);
		Assert.True((lv.body.velocity - velocity).magnitude < 1f);
	}

	[Fact]
	public void TheBoosterFromTheTabSpendsLevelStockFirstAndRunsOut()
	{
		World.New();
		World.Level lv = World.Ride(inputType: 1);
		// One booster in level stock: the tab spends it first, so the profile keeps 10 and the
		// icon shows "10 left".
		lv.player.currentLevel.inventory.booster = 1;
		World.Touch(lv.tabShifter);
		Host.Run(0.5f);
		World.Touch(Tab("Booster"));
		Assert.Equal(0, lv.player.currentLevel.inventory.booster);
		Assert.Equal(10, lv.player.currentPlayer.inventory.booster);
		Assert.Equal("10 " + GameMain._left, Find("BoosterIcon(Clone)").GetComponentInChildren<TextMesh>().text);
		Assert.True(Tab("Gui_interface_Booster").renderer.enabled);
		// While the boost runs the speed limit is 95 and power 30, and camera 1's field of view
		// widens past 65.
		Assert.Equal(95, MineCartEngine.speedLimit);
		Host.Run(1f);
		Assert.Equal(30f, MineCartEngine.enginePower);
		Assert.True(lv.cam1.fieldOfView > 65f);
		// A second use while it runs is refused: the centre menu's booster spends nothing.
		World.Touch(Find("CenterMenuButton"));
		Host.Run(0.5f);
		World.Touch(Find("CenterMenu(Clone)/Booster"));
		Assert.Equal(10, lv.player.currentPlayer.inventory.booster);
		// Nine more seconds end the boost: the limit is 56 again, the tab light and icon are gone,
		// and the field of view is back at 60.
		Host.Run(9f);
		Assert.False(GameMain.booster);
		Assert.Equal(56, MineCartEngine.speedLimit);
		Assert.False(Tab("Gui_interface_Booster").renderer.enabled);
		Assert.Null(Find("BoosterIcon(Clone)"));
		Assert.Equal(60f, lv.cam1.fieldOfView);
	}

	[Fact]
	public void TheGoldMagnetFollowsTheCartPullsGoldInAndEnds()
	{
		World.New();
		World.Level lv = World.Ride(inputType: 1);
		World.Touch(Find("CenterMenuButton"));
		Host.Run(0.5f);
		// The magnet takes one from the profile, leaving 4, and its object then follows the cart's
		// position.
		World.Touch(Find("CenterMenu(Clone)/GoldMagnet"));
		Assert.Equal(4, lv.player.currentPlayer.inventory.goldmagnet);
		GameObject magnet = Find("GoldMagnet(Clone)");
		World.Touch(Find("_th15"));
		Host.Run(1f);
		Assert.Equal(lv.cart.transform.position, magnet.transform.position);
		var gold = new GameObject("Nugget", typeof(SphereCollider)) { tag = "Gold" };
		// A Gold-tagged collider entering the magnet adds 1 to level gold and is destroyed.
		magnet.SendMessage("OnTriggerEnter", gold.GetComponent<Collider>());
		Host.Step();
		Assert.Equal(1, lv.player.currentLevel.gold);
		Assert.True(gold == null);
		// After 14.5 s more the magnet is gone and its tab light off.
		Host.Run(14.5f);
		Assert.True(magnet == null);
		Assert.False(Tab("Gui_interface_GoldMagnet").renderer.enabled);
	}

	[Fact]
	public void KeysBGAndTStartThePowerUpsAndTimeStretchSlowsTimeAndRestoresIt()
	{
		World.New();
		World.Level lv = World.Ride();
		// T, B and G, each pressed for a frame, start time stretch, booster and magnet; time
		// stretch leaves 9 in stock.
		foreach (string key in new[] { "t", "b", "g" })
		{
			Input.SetKey(key, true);
			Host.Step();
			Input.SetKey(key, false);
			Host.Step();
		}
		Assert.Equal(9, lv.player.currentPlayer.inventory.timeStretch);
		Assert.True(GameMain.booster);
		Assert.NotNull(Find("GoldMagnet(Clone)"));
		// Time stretch halves timeScale and makes fixedDeltaTime 0.01. A second T while it runs
		// spends nothing, and when it ends the values are 1 and 0.02 again.
		Assert.True(Host.RunUntil(() => Time.timeScale == 0.5f, 5f));
		Host.Step();
		Assert.Equal(0.01f, Time.fixedDeltaTime, 3);
		Input.SetKey("t", true);
		Host.Step();
		Input.SetKey("t", false);
		Assert.Equal(9, lv.player.currentPlayer.inventory.timeStretch);
		Assert.True(Host.RunUntil(() => Time.timeScale == 1f, 20f));
		Assert.Equal(0.02f, Time.fixedDeltaTime);
		Assert.False(Tab("Gui_interface_TimeStretcher").renderer.enabled);
	}

	// A hit on the cart body, as the physics engine reports it.
	static void Crash(World.Level lv)
	{
		var rock = new GameObject("Rock", typeof(BoxCollider));
		var contact = new ContactPoint { thisCollider = Find("MineCart/MineCartShape").GetComponent<Collider>(), otherCollider = rock.GetComponent<Collider>() };
		// The rock is the other collider, and the collision carries a single contact.
		lv.cart.SendMessage("OnCollisionEnter", new Collision { collider = contact.otherCollider, contacts = new[] { contact } });
	}

	[Fact]
	public void ADeathSpendsALevelLifeAndPutsTheCartBackAtTheCheckpoint()
	{
		World.New();
		World.Level lv = World.Ride(inputType: 1);
		// With one level life and a checkpoint time of 4, the crash spends the level life and
		// leaves the profile's 10, which the helmet icon shows.
		lv.player.currentLevel.lifes = 1;
		lv.game.currentLevelSettings.checkpointTime = 4f;
		World.Touch(Find("_th15"));
		Host.Run(2f);
		Assert.True(lv.cart.transform.position.z > 10f);
		Crash(lv);
		Assert.True(GameMain.playerDead && GameMain.gamePaused);
		Assert.Equal(0, lv.player.currentLevel.lifes);
		Assert.Equal(10, lv.player.currentPlayer.lifes);
		Assert.Equal("10 " + GameMain._left, Find("HelmetIcon(Clone)").GetComponentInChildren<TextMesh>().text);
		Assert.False(lv.fader.fadeIn);
		Assert.True(lv.body.isKinematic);
		// Within 3 s the cart is back at y 1.5 and z near 0 with power 0, the ride is running, the
		// fade is on and the timer is at the checkpoint's 4.
		Assert.True(Host.RunUntil(() => !GameMain.playerDead, 3f));
		Assert.Equal(1.5f, lv.cart.transform.position.y, 3);
		Assert.InRange(lv.cart.transform.position.z, -0.1f, 0.1f);
		Assert.Equal(0f, MineCartEngine.enginePower);
		Assert.False(GameMain.gamePaused || lv.body.isKinematic);
		Assert.True(lv.fader.fadeIn);
		Assert.Equal(4f, GameMain.mainTimer);
	}

	[Fact]
	public void PlayerLivesGoAfterTheLevelsAndWithNoneLeftTheGameIsOverAndSaved()
	{
		World.New();
		World.Level lv = World.Ride(inputType: 1);
		// The first crash takes a profile life, leaving 9.
		Crash(lv);
		Assert.Equal(9, lv.player.currentPlayer.lifes);
		Host.Run(3f);
		lv.player.currentPlayer.lifes = 0;
		// With 0 profile lives the crash shows the game-over screen, lowers the main view and
		// loads MainMenu. ReadFile rereads the file, so the check sees the 0 lives that were
		// saved.
		Crash(lv);
		Assert.NotNull(Find("GameOverScreen(Clone)"));
		Host.Run(1f);
		Assert.True(lv.main.transform.localPosition.y < -0.7f);
		Assert.True(Host.RunUntil(() => Host.levelRequested == "MainMenu", 3f));
		Settings.ReadFile();
		Assert.Equal(0, Settings.ReadNumber("lifesPlayer1"));
	}

	static void PauseMenu(World.Level lv)
	{
		// CallQuickMenu opens the pause menu, and 0.6 s lets it reach its place.
		World.Tap(Find("CallQuickMenu"));
		Host.Run(0.6f);
	}

	[Fact]
	public void ThePauseMenuPausesAndItsExitAsksFirstThenLeavesForTheMainMenu()
	{
		World.New();
		World.Level lv = World.Ride(inputType: 1);
		PauseMenu(lv);
		Assert.True(GameMain.gamePaused && GuiQuickMenu.activated);
		// Once open, the pause menu sits at y 32.48 and the pointer is on PauseMenu.
		Assert.Equal(32.48f, lv.quickMenu.transform.localPosition.y, 3);
		Assert.True(lv.pointer.enabled);
		Assert.Equal("PauseMenu", lv.pointer.activeMenu);
		World.Tap(Find("ExitGame"));
		Assert.Equal(lv.game.ReadLine("sureexit"), Find("ConfirmExit(Clone)").GetComponentInChildren<TextMesh>().text);
		Assert.Equal("ExitIngame", lv.pointer.activeMenu);
		// Input type is -1 as the exit question comes up and is back at 1 after 0.6 s.
		Assert.Equal(-1, Controller.inputType);
		Host.Run(0.6f);
		Assert.Equal(1, Controller.inputType);
		// Cancel closes the question and the pause menu and unpauses the game.
		World.Tap(Find("ConfirmExit(Clone)/CancelExit"));
		Host.Run(0.6f);
		Assert.Null(Find("ConfirmExit(Clone)"));
		Assert.False(GameMain.gamePaused || GuiQuickMenu.activated);

		PauseMenu(lv);
		World.Tap(Find("ExitGame"));
		World.Tap(Find("ConfirmExit(Clone)/Exit"));
		Assert.True(Host.RunUntil(() => Host.levelRequested == "MainMenu", 1.5f));
	}

	[Fact]
	public void RetryFromThePauseMenuDiesOnlyWhileLivesAreLeft()
	{
		World.New();
		World.Level lv = World.Ride(inputType: 1);
		PauseMenu(lv);
		// Retry counts as a death and costs a profile life, 10 to 9; after 3 s the ride runs
		// again.
		World.Tap(Find("Retry"));
		Assert.True(GameMain.playerDead);
		Assert.Equal(9, lv.player.currentPlayer.lifes);
		Host.Run(3f);
		Assert.False(GameMain.playerDead || GuiQuickMenu.activated || GameMain.gamePaused);
		// With 0 profile lives Retry starts no death, and the pause menu stays.
		lv.player.currentPlayer.lifes = 0;
		PauseMenu(lv);
		World.Tap(Find("Retry"));
		Assert.False(GameMain.playerDead);
		Assert.True(GuiQuickMenu.activated);
	}

	[Fact]
	public void TheSettingsPanelAndTheInventoryOpenFromThePauseMenu()
	{
		World.New();
		World.Level lv = World.Ride(inputType: 1);
		lv.player.currentLevel.inventory.pickaxe = 3;
		PauseMenu(lv);
		World.Tap(Find("CallInventory"));
		GameObject inv = Find("ShowInventory(Clone)");
		// The inventory adds both stocks: pickaxes show the profile's count plus the level's 3.
		Assert.Equal(lv.game.ReadLine("booster") + " X 10", inv.GetComponent<ShowInventory>().invText[4].text);
		Assert.Equal(lv.game.ReadLine("pickaxe") + " X " + (lv.player.currentPlayer.inventory.pickaxe + 3), inv.GetComponent<ShowInventory>().invText[2].text);
		Host.Run(1f);
		// The view lowers the main object to -0.7 while open and returns it to 0 after closing,
		// with the game still paused.
		Assert.Equal(-0.7f, lv.main.transform.localPosition.y, 3);
		World.Tap(Find("ShowInventory(Clone)/CallInventory"));
		Host.Run(1f);
		Assert.True(inv == null);
		Assert.Equal(0f, lv.main.transform.localPosition.y);
		Assert.True(GameMain.gamePaused);

		// The settings panel replaces the pause menu, keeps the game paused and starts on
		// Settings1.
		World.Tap(Find("CallPannel"));
		GameObject panel = Find("SettingsPannel(Clone)");
		Host.Run(1f);
		Assert.False(GuiQuickMenu.activated);
		Assert.True(GameMain.gamePaused);
		Assert.Equal("Settings1", panel.GetComponent<MainSettings>().menuState);
		// Back closes the panel through the menu driver (its menuState "MainMenu" runs
		// UnloadSettingPannel) and also brings the pause menu back, which keeps the game paused
		// until a second back closes it.
		World.MenuBack(1.1f);
		Assert.True(panel == null);
		Assert.True(GuiQuickMenu.activated && GameMain.gamePaused);
		// After the panel closes, input type is 1 again.
		Assert.Equal(1, Controller.inputType);
		World.MenuBack(0.5f);
		Assert.False(GuiQuickMenu.activated || GameMain.gamePaused);
	}

	[Fact]
	public void TheRadioPlaysRandomSongsWithSilencesBetweenAndMutesAtZero()
	{
		World.New();
		World.Level lv = World.LevelScene();
		Radio radio = lv.radio;
		// The radio starts within 2 s on song 1, 2 or 3. Within 9 s it clears its clip, and its
		// songTime is then between 59 and 180.
		Assert.True(Host.RunUntil(() => radio.audio.isPlaying, 2f));
		Assert.InRange(radio.selectedSong, 1, 3);
		Assert.Same(radio.songList[radio.selectedSong], radio.audio.clip);
		Assert.True(Host.RunUntil(() => radio.audio.clip == null, 9f));
		Assert.InRange(radio.songTime, 59f, 180f);
		// Quarter-second frames cover up to 181 s until the next song starts.
		Host.frameTime = 0.25f;
		Assert.True(Host.RunUntil(() => radio.audio.isPlaying, 181f));
		// Volume 0 stops and disables the radio and saves 0 as the music volume; 0.5 starts it
		// again.
		radio.SetVolume(0f);
		Assert.False(radio.audio.isPlaying || radio.enabled);
		Assert.Equal(0f, lv.player.currentPlayer.playerSystemSettings.musicVolume);
		radio.SetVolume(0.5f);
		Assert.True(radio.audio.isPlaying && radio.enabled);
	}

	static void Hold(World.Level lv, string button, System.Func<bool> done)
	{
		// The button's world position becomes a screen point, and the mouse is held there until
		// done returns true, failing after 1 s.
		Vector3 p = World.OnScreen(Find(button).transform.position);
		Input.SetMouse(p, true);
		Assert.True(Host.RunUntil(done, 1f));
		Input.SetMouse(p, false);
		Host.Step();
	}

	[Fact]
	public void TheRadioRemoteChangesSongAndVolumeAndCloses()
	{
		World.New();
		World.Level lv = World.Ride(inputType: 1);
		PauseMenu(lv);
		World.Tap(Find("CallRadio"));
		Assert.Equal("Radio", lv.pointer.activeMenu);
		Host.Run(1.5f);
		Assert.False(GuiQuickMenu.activated);
		Assert.True(GameMain.gamePaused);
		AudioSource music = lv.radio.audio;
		// One step of MinusOption lowers the volume by 0.1 to 0.9; PlusOption returns it to 1.
		Hold(lv, "RadioRemote(Clone)/MinusOption", () => music.volume < 1f);
		Assert.Equal(0.9f, lv.player.currentPlayer.playerSystemSettings.musicVolume, 3);
		Hold(lv, "RadioRemote(Clone)/PlusOption", () => music.volume == 1f);
		AudioClip song = music.clip;
		// NextOption changes the clip, and the track text shows its name with underscores as
		// spaces.
		Hold(lv, "RadioRemote(Clone)/NextOption", () => music.clip != song);
		Assert.True(music.isPlaying);
		Assert.Equal(music.clip.name.Replace("_", " "), Find("TrackText").GetComponent<TextMesh>().text.Trim());
		// EscapeOption unpauses the game, and the remote is gone a second later.
		Hold(lv, "RadioRemote(Clone)/EscapeOption", () => !GameMain.gamePaused);
		Host.Run(1f);
		Assert.Null(Find("RadioRemote(Clone)"));
		Assert.False(GameMain.gamePaused);
	}

	// The camera key, pressed for a frame and let go.
	static void CamKey()
	{
		Input.SetKey("c", true);
		Host.Step();
		Input.SetKey("c", false);
		Host.Step();
	}

	[Fact]
	public void SwitchCamStepsThroughTheCartCamerasAndStoresThePreferredOne()
	{
		// The directory from New is passed to NextRun, so the second ride reads the profile
		// written here.
		string dir = World.New();
		World.Level lv = World.Ride();
		// Each C press advances preferedCamPos by one and enables only the matching one of the
		// three cameras.
		void Switch(int n)
		{
			CamKey();
			Assert.Equal(n, lv.player.currentPlayer.playerSystemSettings.preferedCamPos);
			Assert.Equal(new[] { n == 1, n == 2, n == 3 }, new[] { lv.cam1.enabled, lv.cam2.enabled, lv.cam3.enabled });
		}
		Switch(1);
		Switch(2);
		Switch(3);
		// The saved camera 3 is kept and shown through the next level's start.
		lv.player.WritePlayerStats();
		World.NextRun(dir);
		lv = World.Ride();
		Assert.Equal(3, lv.player.currentPlayer.playerSystemSettings.preferedCamPos);
		Assert.True(lv.cam3.enabled);
		// From camera 3 the next press wraps round to 1.
		Switch(1);
	}

	[Fact]
	public void ACardboardLevelRidesWithTheDiveCamerasAndSwitchesThem()
	{
		World.New();
		// VrOverride set in setup gives a ride with none of the three cart cameras, no GuiButtons,
		// and the Dive camera under CartCam1.
		World.Level lv = World.Ride(setup: l => l.game.VrOverride = VR.CardBoard1);
		Assert.False(lv.cam1.enabled || lv.cam2.enabled || lv.cam3.enabled || Find("SYSTEM/GuiButtons"));
		Assert.True(Find("CartCam1/Dive_Camera") && !Find("MineCart/CartCam2/Dive_Camera"));
		// Starting from position 1, a C press and a second move the Dive camera under the cart's
		// CartCam2, and Camera.main stays lv.main.
		lv.player.currentPlayer.playerSystemSettings.preferedCamPos = 1;
		CamKey();
		Host.Run(1f);
		Assert.True(Find("MineCart/CartCam2/Dive_Camera") && !Find("CartCam1/Dive_Camera"));
		Assert.Equal(lv.main, Camera.main);
	}

	[Fact]
	public void AMovieCameraTriggerTakesTheFollowCameraForItsTimeAndTheOtherCamerasFollow()
	{
		World.New();
		World.Level lv = World.Ride(inputType: 1);
		// The round start selected the normal display groups.
		Assert.False(Find("CartCam1/Dive_Camera") || Find("MineCart/CartCam2/Dive_Camera"));
		Assert.True(Find("SYSTEM/GuiButtons") && lv.main.enabled);
		World.Touch(Find("_th15"));
		var shot = new GameObject("MovieShot", typeof(BoxCollider), typeof(MovieCamTrigger));
		MovieCamTrigger t = shot.GetComponent<MovieCamTrigger>();
		// Camera state 3 for 2 s at a fixed position with zoom factor 2.
		t.camstate = 3; t.restoretime = 2f; t.camposition = new Vector3(5f, 10f, 5f); t.zoomFactor = 2;
		// The cart shape entering the trigger starts the shot: movie mode, locked roll, camera 1
		// at the shot position, the trigger's collider off, and the space camera on camera 1's
		// rotation.
		shot.SendMessage("OnTriggerEnter", Find("MineCart/MineCartShape").GetComponent<Collider>());
		Host.Run(1f);
		Assert.True(GameMain.movieMode && Controller.lockRoll && lv.movie.enabled);
		Assert.Equal(t.camposition, lv.cam1.transform.position);
		Assert.False(shot.GetComponent<Collider>().enabled);
		Assert.True(lv.zoom.movieZoom);
		Assert.Equal(lv.cam1.transform.rotation, lv.spaceCam.transform.rotation);
		// After the 2 s the shot ends and the follow camera returns to state 0 with the trigger
		// armed again. A second later camera 1 is within 1 to 5 units of the cart.
		Host.Run(1.2f);
		Assert.False(GameMain.movieMode || Controller.lockRoll || lv.movie.enabled || lv.zoom.movieZoom);
		Assert.Equal(0, lv.follow.camState);
		Assert.True(shot.GetComponent<Collider>().enabled);
		Host.Run(1f);
		Assert.InRange(Vector3.Distance(lv.cam1.transform.position, lv.cart.transform.position), 1f, 5f);
		Assert.Equal(lv.cam1.transform.rotation, lv.spaceCam.transform.rotation);
	}
}
