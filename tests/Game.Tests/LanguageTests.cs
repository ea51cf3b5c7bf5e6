/*
 * Checks localization in two ways. The first test drives the menu's flag carousel until the game
 * language changes, then checks that the profile texts follow. The second test loads each language
 * file into a bare GameMain and LevelSettings and reads every key the scripts use, failing with
 * the language and key for any line that is blank after trimming.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LanguageTests
{
	[Fact]
	public void AFlagScrolledToTheCentreSwitchesGameAndProfileLanguageAndRefreshesTheTexts()
	{
		World.New();
		MainSettings menu = World.MainMenuScene();
		World.Flags("English", "Dutch", "French");
		PlayerMain player = GameObject.Find("SYSTEM").GetComponent<PlayerMain>();
		ProfilesInventory inv = GameObject.Find("ProfilesMenu/ProfilesSettingsMenu/ProfilesInventory").GetComponent<ProfilesInventory>();
		World.StartMenu(menu);
		Assert.Equal("English", GameMain.gameLanguage);
		// The carousel turns on the profiles page, where the camera stands at z = 2.
		World.MenuTap("Title/Profiles");

		// Holding Vertical at 1 scrolls the carousel until French, the third flag, becomes the
		// game language. The axis is then released, and 1.5 seconds let the flag settle.
		Input.SetAxis("Vertical", 1f);
		Assert.True(Host.RunUntil(() => GameMain.gameLanguage == "French", 2f));
		Input.SetAxis("Vertical", 0f);
		Host.Run(1.5f);
		Assert.Equal("French", player.currentPlayer.playerSystemSettings.language);
		Assert.Equal("Nom: Player 1", inv.invText[10].text);
		// The labels come from the French file, while the values (the name and the difficulty
		// Easy) stay as stored.
		Assert.Equal("Difficulté: Easy", inv.invText[12].text);
		// The settled French flag must lie within 0.034 of the centre, z = 0.
		Assert.InRange(GameObject.Find("LanguageFlags/French").transform.localPosition.z, -0.034f, 0.034f);
	}

	// Every key the scripts read with ReadLine: the literal ones, then the built ones.
	static readonly string[] keys = ("awarded awardtimes bonus booster bronze by choosepro chooseprofile collectedgold cost deleteprofile difficulty "
		+ "dynamite enabledlevel failedunlock fastesttime finishtime gold goldmagnet industrial left levelhint locked medal mine name newrecord "
		+ "norecord oldrecord perfectround pickaxe radio roundtotal safetyhat shopbought shopbuy shopfor shopgold shopinventory shopnbuy shopnsell "
		+ "shopsell shopsold silver sureexit temple timebonus timestretcher tutorial unlocked unlockedlevel unlockedtheme unlocklevel unlockthis wongame").Split(' ')
		.Concat(Enumerable.Range(0, 5).SelectMany(i => new[] { "logo" + i, "load" + i }))
		.Concat(Enumerable.Range(0, 8).SelectMany(i => new[] { "shop" + i, "optiontype" + i }))
		.Concat(Enum.GetNames(typeof(pickupType)).Where(n => n != "empty")).ToArray();

	/// <summary>
	/// The keys include every pickupType name except empty, so a new pickup type needs a line in
	/// each of the six files.
	/// </summary>
	[Theory]
	[InlineData("English")] [InlineData("Dutch")] [InlineData("German")] [InlineData("French")] [InlineData("Italian")] [InlineData("Spanish")]
	public void EveryLanguageFileHoldsEveryKeyTheScriptsRead(string language)
	{
		World.New();
		GameMain game = World.Add<GameMain>("SYSTEM");
		LevelSettings level = World.Add<LevelSettings>("SCENE/00LevelSettings");
		GameMain.gameLanguage = language;
		game.SetLanguage();
		// SetLanguage must load the file without logging a parse error before any key is read.
		Assert.False(World.Logged("Parse error"));
		// The loop steps level.thisTheme from 0 to 3, and the name ThemeName gives for each must
		// not be empty.
		for (level.thisTheme = 0; level.thisTheme < 4; level.thisTheme++) Assert.NotEqual("", game.ReadLine(level.ThemeName()));
		foreach (string key in keys) Assert.True(game.ReadLine(key).Trim() != "", language + " lacks " + key);
	}
}
