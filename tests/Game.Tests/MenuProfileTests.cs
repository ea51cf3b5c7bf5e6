/*
 * Drives the main menu's profile and settings pages through taps on named scene objects. It then
 * checks three things: the profile held by PlayerMain, the values saved in Settings, and the menu
 * stack that World.MenuStack reports. Every test first calls World.New and World.StartMenu on a
 * fresh main menu scene, so each one begins on player 1's profile with its starting values. The
 * two static properties look their components up on every read, so they always reach the objects
 * of the scene that is current at that moment.
 */
using System;
using UnityEngine;
using Xunit;

// Profiles and settings in the main menu, from the player's taps.
public class MenuProfileTests
{
	/// <summary>
	/// Looked up by path on each access rather than stored, so every test gets the component from
	/// its own fresh scene.
	/// </summary>
	static PlayerMain Player { get { return GameObject.Find("SYSTEM").GetComponent<PlayerMain>(); } }
	/// <summary>
	/// The inventory panel's text lines. These tests read index 1 for gold ("X 777"), 9 for the
	/// profile heading and 12 for the difficulty line.
	/// </summary>
	static TextMesh[] Inventory { get { return GameObject.Find("ProfilesMenu/ProfilesSettingsMenu/ProfilesInventory").GetComponent<ProfilesInventory>().invText; } }

	[Fact]
	public void ASlotButtonSavesTheProfileSwitchesToANewOneWhoseDifficultyIsAskedAndBack()
	{
		World.New();
		World.StartMenu(World.MainMenuScene());
		World.MenuTap("Title/Profiles");
		// Gold and a level record are changed before the switch, so the test can tell that they
		// are saved under player 1 and not carried over into player 2.
		Player.currentPlayer.gold = 777;
		Player.minesPlayerLevelTimes[2].levelTime = 40f;
		// A pad binding is added to the live input table; after the switch KeyGet returns null for
		// it.
		SInput.KeyAdd(new Key { name = "Joystick_Booster", code = 353 });
		World.MenuTap("ProfilesMenu/ProfileButton2");
		Assert.Equal("Player2", GameMain.currentProfile);
		Assert.True(GameObject.Find("ProfilesMenu/ProfileButton2/ActiveProfile2").renderer.enabled);
		Assert.False(GameObject.Find("ProfilesMenu/ProfileButton1/ActiveProfile1").renderer.enabled);
		// 777 reads back from player 1's key, so the old profile was written at the switch, and
		// the new one loads with its own 500 gold.
		Assert.Equal(777, Settings.ReadNumber("goldPlayer1"));
		Assert.Equal(500, Player.currentPlayer.gold);
		// The new slot has no records and no pad bindings of the old one.
		Assert.Equal(999999f, Player.minesPlayerLevelTimes[2].levelTime);
		Assert.Null(SInput.KeyGet("Joystick_Booster"));
		Assert.Equal("PLAYER 2 PROFILE", Inventory[9].text);
		Assert.Equal("Choose your difficulty\nEasy or Pro?", GameObject.Find("ConfirmDifficulty(Clone)").GetComponentInChildren<TextMesh>().text);
		// The difficulty question is pushed as its own menu level on top of Profiles; answering it
		// pops back to Profiles alone.
		Assert.Equal(new[] { "Profiles", "AskDifficulty" }, World.MenuStack());

		World.MenuTap("ConfirmDifficulty(Clone)/Pro");
		Assert.Null(GameObject.Find("ConfirmDifficulty(Clone)"));
		Assert.Equal(new[] { "Profiles" }, World.MenuStack());
		Assert.Equal(1, Settings.ReadNumber("physicsLevelPlayer2"));
		Assert.EndsWith("Pro !", Inventory[12].text);

		// Switching back reloads player 1, whose gold shows "X 777" from the save made at the
		// first switch.
		World.MenuTap("ProfilesMenu/ProfileButton1");
		Assert.Equal("Player1", GameMain.currentProfile);
		Assert.Equal("X 777", Inventory[1].text);
		Assert.Equal("PLAYER 1 PROFILE", Inventory[9].text);
		// Player 2's name was saved under its own key during the round trip.
		Assert.Equal("Player2", Settings.ReadString("profileNamePlayer2"));
	}

	[Fact]
	public void DeletingAProfileAfterTheConfirmResetsAndSavesItAndAsksItsDifficulty()
	{
		World.New();
		World.StartMenu(World.MainMenuScene());
		World.MenuTap("Title/Profiles");
		World.MenuTap("ProfilesMenu/ProfileSettings");
		Player.currentPlayer.gold = 50;
		// Delete only asks first: gold stays 50 until the dialog's own Delete button resets it to
		// 500 and writes that to goldPlayer1.
		World.MenuTap("ProfilesMenu/DeleteProfile");
		Assert.Equal("Delete this profile?", GameObject.Find("ConfirmDelete(Clone)").GetComponentInChildren<TextMesh>().text);
		Assert.Equal(50, Player.currentPlayer.gold);
		World.MenuTap("ConfirmDelete(Clone)/Delete");
		Assert.Null(GameObject.Find("ConfirmDelete(Clone)"));
		Assert.Equal(500, Player.currentPlayer.gold);
		Assert.Equal(500, Settings.ReadNumber("goldPlayer1"));
		// Unlike after a slot switch, the difficulty question here stacks on ProfileSettings, so
		// that page stays beneath it.
		Assert.Equal(new[] { "Profiles", "ProfileSettings", "AskDifficulty" }, World.MenuStack());
		Assert.NotNull(GameObject.Find("ConfirmDifficulty(Clone)"));
	}

	[Fact]
	public void RenamingGoesThroughTheOnScreenKeyboardAndShowsOnTheSlotButton()
	{
		World.New();
		World.StartMenu(World.MainMenuScene());
		World.MenuTap("Title/Profiles");
		World.MenuTap("ProfilesMenu/ProfileSettings");
		// AskName opens the on-screen keyboard filled with the current name.
		World.MenuTap("ProfilesMenu/AskName");
		Assert.Equal("Player 1", Host.keyboard.text);
		Host.keyboard.text = "Digger Dan";
		// A frame with typing still in progress leaves the profile name unchanged; only setting
		// done applies it.
		Host.Step();
		Assert.Equal("Player 1", Player.currentPlayer.name);
		Host.keyboard.done = true;
		// A second of frames after done lets the menu save the name, hide the keyboard and return
		// to Profiles.
		Host.Run(1f);
		Assert.Equal("Digger Dan", Settings.ReadString("playerNamePlayer1"));
		Assert.False(Host.keyboard.active);
		// The slot button shows the name upper-cased and cut to eight characters: "Digger Dan"
		// becomes "DIGGER D".
		Assert.Equal("DIGGER D", GameObject.Find("ProfilesMenu/ProfileButton1/Player1").GetComponent<TextMesh>().text);
		Assert.Equal(new[] { "Profiles" }, World.MenuStack());
	}

	[Fact]
	public void EachSettingsSliderReachesItsSettingInTheProfile()
	{
		World.New();
		MainSettings menu = World.MainMenuScene();
		Gui_interface_slider[] sliders = World.MenuSliders();
		// Air control runs from 2 to 12; the menu's own tune loops.
		sliders[2].exportAd = 2;
		// A clip length of 100 s outlasts the 1.5 s run further down, so the Same check shows the
		// radio still holds this clip.
		AudioClip tune = GameObject.Find("MineCart/CartRadio").audio.clip = new AudioClip { length = 100 };
		World.StartMenu(menu);
		World.MenuTap("Title/Settings1");
		playerSystemSettings ps = Player.currentPlayer.playerSystemSettings;
		// With exportAd at 2 the third slider maps its 0..1 position onto 2..12, and it opens
		// showing 6.
		Assert.Equal(6f, sliders[2].exportValue);
		Func<float>[] setting = { () => ps.soundfxVolume, () => ps.musicVolume, () => ps.airControl, () => ps.buttonsSize, () => ps.leverSize, () => ps.physicsLevel, () => ps.qualitySetting, () => ps.inputType };
		float[] tapAt = { 0.3f, 0.6f, 0.8f, 0.5f, 0.9f, 0.9f, 0.4f, 0.1f };
		// Worked values: air control tapped at 0.8 gives 2 + 0.8 × 10 = 10. The physics, quality
		// and input sliders give whole numbers, so 0.9, 0.4 and 0.1 land on 1, 2 and 0.
		float[] expected = { 0.3f, 0.6f, 10, 0.5f, 0.9f, 1, 2, 0 };
		// Index i of the three arrays belongs to the same slider. The frame after each tap lets
		// the value reach the profile before it is read.
		for (int i = 0; i < 8; i++)
		{
			World.Tap(World.SliderAt(sliders[i], tapAt[i]));
			Host.Step();
			Assert.Equal(expected[i], setting[i](), 3);
		}
		// The first two sliders also set the live audio: the sound effects level and the cart
		// radio's volume.
		Assert.Equal(0.3f, SoundFX.soundfxVol, 3);
		Assert.Equal(0.6f, GameObject.Find("MineCart/CartRadio").audio.volume, 3);
		Host.Run(1.5f);
		Assert.Same(tune, GameObject.Find("MineCart/CartRadio").audio.clip);
		// Input type 0 from the last slider is copied into Controller.inputType, and the accOn
		// marker is hidden.
		Assert.Equal(0, Controller.inputType);
		Assert.False(menu.accOn.renderer.enabled);

		// A drag off the sliders scrolls the list, down to its end.
		Input.SetAxis("Mouse Y", 40);
		// The mouse is held off the sliders for a second with a Y axis of 40, and the scroller
		// ends exactly at menu.endofMenu.
		Input.SetMouse(new Vector3(100, 100, 0), true);
		Host.Run(1f);
		Input.SetMouse(new Vector3(100, 100, 0), false);
		Host.Step();
		Assert.Equal(menu.endofMenu, GameObject.Find("SettingsPannel/Scroller").transform.localPosition.y, 3);
	}
}
