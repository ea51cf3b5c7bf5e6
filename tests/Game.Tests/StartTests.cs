/*
 * These tests drive start-up through the World and Host harness. Each one builds a scene over a
 * fresh save directory, steps frames, and then checks static game state or the profile file
 * through Settings.ReadFile. Several tests call World.NextRun(dir) between two scene set-ups over
 * the same directory, so the second half reads what the first half saved. In this way each check
 * spans the write in one session and the read in the next.
 */
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Xunit;

// The start: the boot scene (Logo, splashscreen), the profile store and the licence check with ads.
public class StartTests
{
	[Fact]
	public void BootShowsTheTextsInTheProfileLanguageThenFadesOutAndAsksForTheMenu()
	{
		// A first run: Settings makes a new profile file, which the test then changes through Settings.
		string dir = World.New();
		World.SaveFileScene();
		Settings.WriteString("languagePlayer1", "Dutch");
		Settings.Save();
		// The profile file written above now already exists when the boot scene starts.
		World.NextRun(dir);
		Host.sceneNames.AddRange(new[] { "Boot", "MainMenu" });
		GameObject system = World.Make("SYSTEM", typeof(Settings), typeof(PlayerMain), typeof(GameMain), typeof(Logo));
		// GameMain is present but disabled, so only Logo's path runs in this test.
		system.GetComponent<GameMain>().enabled = false;
		Logo logo = system.GetComponent<Logo>();
		// Level 1 names the second scene in the list, MainMenu, which is the scene the asserts at
		// the end expect to be requested and loaded.
		logo.level = 1;
		logo.funText = new[] { "a", "b", "c" };
		logo.fader = World.Make("SYSTEM/CamPositioner/Main Camera/ScreenFader", typeof(MeshRenderer), typeof(FadeInOut)).GetComponent<FadeInOut>();
		// text[3] is expected to hold a Dutch line taken from the profile language, not one of the
		// funText placeholders.
		logo.text = Enumerable.Range(0, 4).Select(i => World.Make("LogoText" + i, typeof(MeshRenderer), typeof(TextMesh)).GetComponent<TextMesh>()).ToArray();
		Light light = World.Add<Light>("Directional Light");
		Renderer[] shown = logo.text.Select(t => t.renderer).Concat(new[] { World.Add<MeshRenderer>("SplashScreen"), logo.fader.renderer }).ToArray();
		// Every renderer and the light start off, so the asserts prove that boot turned them on.
		foreach (Renderer r in shown) r.enabled = false;
		light.enabled = false;
		// The fader's material is kept so that its alpha can be checked. Alpha 1 means the screen
		// has faded fully out.
		Material screen = logo.fader.renderer.material;

		// The run stops once a scene is requested and fails if none is requested within 15
		// seconds.
		Assert.True(Host.RunUntil(() => Host.levelRequested != null, 15f));
		Assert.Equal("Dutch", GameMain.gameLanguage);
		Assert.Contains(logo.text[3].text, new[] { "Hou je helm vast!", "Pas op het gat!", "Diep beneden wacht het goud." });
		Assert.All(shown, r => Assert.True(r.enabled));
		Assert.True(light.enabled);
		Assert.Equal(1f, screen.color.a);
		Assert.Equal("MainMenu", Host.levelRequested);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void SplashscreenFadesItsTextureInAndOutThenAsksForTheNextScene()
	{
		World.New();
		Host.sceneNames.AddRange(new[] { "Splash", "MainMenu" });
		splashscreen splash = World.Add<splashscreen>("Splash");
		GUITexture texture = splash.guiObject = splash.gameObject.AddComponent<GUITexture>();
		float peak = 0f;
		// Alpha is sampled on every step to record its peak. The fade is expected to rise to 0.5,
		// fall back to 0, and take about three seconds.
		Assert.True(Host.RunUntil(() => { peak = System.Math.Max(peak, texture.color.a); return Host.levelRequested != null; }, 10f));
		Assert.Equal(0.5f, peak, 3);
		Assert.Equal(0f, texture.color.a, 3);
		Assert.InRange(Time.time, 2.9f, 3.2f);
		Assert.Equal("MainMenu", Host.levelRequested);
	}

	[Fact]
	public void WhatOneRunSavesTheNextMenuStartReadsBack()
	{
		string dir = World.New();
		World.MainMenuScene();
		Host.Step();
		PlayerMain player = PlayerMain.Instance;
		playerStats p = player.currentPlayer;
		// Every profile field is set away from its default, so that each field that failed to
		// round-trip would change the JSON comparison.
		p.name = "Digger"; p.gold = 1234; p.lifes = 7; p.level = 5; p.theme = 2; p.levelstate = "open";
		p.inventory.dynamite = 3; p.inventory.pickaxe = 4; p.inventory.booster = 5; p.inventory.goldmagnet = 6;
		p.inventory.radio = 1; p.inventory.timeStretch = 8; p.inventory.levelhint = 9;
		playerSystemSettings s = p.playerSystemSettings;
		s.soundfxVolume = 0.5f; s.musicVolume = 0.25f; s.preferedCamPos = 2; s.qualitySetting = 3; s.airControl = 4;
		s.inputType = 2; s.useAccelerometer = false; s.buttonsSize = 0.9f; s.leverSize = 0.6f; s.screenRatio = 1;
		s.physicsLevel = 2; s.lastPlayedLevel = 3; s.lastPlayedTheme = 1; s.screenRotation = "LandscapeRight"; s.joyNum = 1;
		GameMain.unloadAssetsTest = 1;
		// playerInput[3] is expected to come back as the Joystick_Booster key with code 371, while
		// Joystick_ShiftLeft keeps 350.
		player.playerInput[3].linkedKeyCode = "371";
		player.playerInput[2].linkedKeyCode = "1";
		player.playerInput[2].linkedAxis = "0";
		player.WritePlayerStats();
		player.indusPlayerLevelTimes[0].levelTime = 42.5f;
		player.indusPlayerLevelTimes[0].levelName = "Deep shaft";
		// Argument 1 saves the indus records. The mines records are left unsaved.
		player.SaveRecords(1);
		// IncludeFields is needed because System.Text.Json skips public fields by default, and the
		// profile is held in fields.
		string saved = JsonSerializer.Serialize(p, new JsonSerializerOptions { IncludeFields = true });

		World.NextRun(dir);
		World.MainMenuScene();
		Host.Step();
		player = PlayerMain.Instance;
		Assert.Equal(saved, JsonSerializer.Serialize(player.currentPlayer, new JsonSerializerOptions { IncludeFields = true }));
		Assert.Equal(1, GameMain.unloadAssetsTest);
		Assert.Equal(42.5f, player.indusPlayerLevelTimes[0].levelTime);
		Assert.Equal("Deep shaft", player.indusPlayerLevelTimes[0].levelName);
		// Mines records that were never saved read back as 999999.
		Assert.Equal(999999f, player.minesPlayerLevelTimes[0].levelTime);
		Assert.Equal(371, SInput.KeyGet("Joystick_Booster").code);
		Assert.Equal(350, SInput.KeyGet("Joystick_ShiftLeft").code);
		Assert.Equal(new[] { "1", "0" }, new[] { player.playerInput[2].linkedKeyCode, player.playerInput[2].linkedAxis });
		Assert.True(GameObject.Find("ProfilesMenu/ProfileButton1/ActiveProfile1").renderer.enabled);
		Assert.False(GameObject.Find("ProfilesMenu/ProfileButton2/ActiveProfile2").renderer.enabled);
	}

	[Fact]
	public void DeletedRecordsReadBackAs99999AndKeepTheirNames()
	{
		string dir = World.New();
		World.MainMenuScene();
		Host.Step();
		PlayerMain player = PlayerMain.Instance;
		player.minesPlayerLevelTimes[0].levelTime = 42.5f;
		player.minesPlayerLevelTimes[0].levelName = "Deep shaft";
		// Argument 0 saves the mines records first, so that DeleteRecords has stored values to
		// clear.
		player.SaveRecords(0);
		player.DeleteRecords();

		World.NextRun(dir);
		World.MainMenuScene();
		Host.Step();
		// Deleted records read back as 99999, unlike the 999999 of records that were never saved.
		Assert.Equal(99999f, PlayerMain.Instance.minesPlayerLevelTimes[0].levelTime);
		Assert.Equal("Deep shaft", PlayerMain.Instance.minesPlayerLevelTimes[0].levelName);
	}

	[Fact]
	public void AProfileStoredForAnotherDeviceIsResetAndAskedForADifficulty()
	{
		string dir = World.New();
		World.SaveFileScene();
		Settings.WriteNumber("goldPlayer1", 9999);
		// A playerCode that differs from SystemInfo.deviceUniqueIdentifier marks the profile as
		// belonging to another device.
		Settings.WriteString("playerCode", "another device");
		Settings.Save();

		World.NextRun(dir);
		World.MainMenuScene();
		GameMain main = GameObject.Find("SYSTEM").GetComponent<GameMain>();
		Host.Step();
		Assert.True(World.Logged("PlayerCode Failed !"));
		Assert.Equal(500, PlayerMain.Instance.currentPlayer.gold);
		// After the reset, the menu asks for a difficulty and spawns the confirm dialog. The reset
		// profile, with this device's code, is written back to disk.
		Assert.Equal("AskDifficulty", main.GetComponent<GuiPointer>().activeMenu);
		Assert.NotNull(GameObject.Find("ConfirmDifficulty(Clone)"));
		Settings.ReadFile();
		Assert.Equal(500, Settings.ReadNumber("goldPlayer1"));
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, Settings.ReadString("playerCode"));
	}

	[Fact]
	public void ARefusedLicenceCheckTurnsAdsOnAndStoresItAndAdEventsReachTheAdService()
	{
		World.New();
		World.MainMenuScene();
		// The reference is taken before the first step, for the AdEvent call after it.
		GameMain main = GameObject.Find("SYSTEM").GetComponent<GameMain>();
		Host.Step();
		Assert.True(GameMain.adsEnabled);
		Settings.ReadFile();
		// The first menu start stores the refused check as actChecked "1" and genuine "0".
		Assert.Equal("1", Settings.ReadString("actChecked"));
		Assert.Equal("0", Settings.ReadString("genuine"));
		main.AdEvent(2);
		Assert.True(World.Logged("AdServer.showAdd 2"));
	}

	[Fact]
	public void ALaterSessionRepeatsTheStoredRefusalFromItsFirstMenuStart()
	{
		string dir = World.New();
		World.MainMenuScene();
		// The first session only stores the refusal.
		Host.Step();

		World.NextRun(dir);
		World.MainMenuScene();
		Host.Step();
		// The second session reads the stored refusal on its first menu start, logs the failure
		// and turns ads on again.
		Assert.True(World.Logged("Genuine check failed."));
		Assert.True(GameMain.adsEnabled);
	}
}
