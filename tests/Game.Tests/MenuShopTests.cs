/*
 * Drives the theme select, the level select with its unlocks, and the mine shop through taps,
 * checking the profile's gold, level and inventory and what Settings holds. OpenLevels and
 * OpenShop build the main menu scene, attach the pickers or the shop, start the menu and open the
 * page. Each test therefore calls World.New first and then one of them. The shop test shows that
 * buying and selling change only the live profile: the saved gold stays at 500 until the shop is
 * left with back.
 */
using System;
using UnityEngine;
using Xunit;

// Theme and level select and the shop in the main menu, from the player's taps.
public class MenuShopTests
{
	static PlayerMain Player { get { return GameObject.Find("SYSTEM").GetComponent<PlayerMain>(); } }
	/// <summary>
	/// Returns the TextMesh on the object at a scene path; a path that finds nothing makes
	/// GetComponent throw.
	/// </summary>
	static TextMesh Text(string path) { return GameObject.Find(path).GetComponent<TextMesh>(); }

	/// <summary>
	/// Opens theme 1's level select. The before action runs after the menu starts but before
	/// PlayGame is tapped, so the pages are built from the profile it changed. The 1.5 s wait on
	/// the T1 tap lets the theme page go and LoadSelectLevel stack under PlayGame.
	/// </summary>
	static void OpenLevels(Action before)
	{
		MainSettings menu = World.MainMenuScene();
		World.MenuPickers(menu);
		World.StartMenu(menu);
		before();
		World.MenuTap("Title/PlayGame");
		Assert.Equal("Locked", Text("ThemeSelect(Clone)/Themes/T2/State").text);
		World.MenuTap("ThemeSelect(Clone)/Themes/T1", 1.5f);
		Assert.Null(GameObject.Find("ThemeSelect(Clone)"));
		Assert.Equal(new[] { "PlayGame", "LoadSelectLevel" }, World.MenuStack());
	}

	[Fact]
	public void ATappedThemeShowsItsLevelsWithLocksAndMedalsAndATappedLevelLoads()
	{
		World.New();
		// A time on the second level-time entry shows level 2 unlocked and a medal on level 1.
		// Level 3 shows locked, and its collider is off so it cannot be tapped.
		OpenLevels(() => Player.minesPlayerLevelTimes[1].levelTime = 50);
		Assert.Equal("Unlocked", Text("LevelSelect(Clone)/2/State").text);
		Assert.Equal("Locked", Text("LevelSelect(Clone)/3/State").text);
		Assert.False(GameObject.Find("LevelSelect(Clone)/3").collider.enabled);
		Assert.True(GameObject.Find("LevelSelect(Clone)/1/Medal2").renderer.enabled);
		Assert.False(GameObject.Find("LevelSelect(Clone)/2/Medal0").renderer.enabled);

		World.MenuTap("LevelSelect(Clone)/2");
		var screen = GameObject.Find("LoadingScreen(Clone)").GetComponent<LoadingScreens>();
		// The tip is the language file's line for the picture shown.
		string[] lines = { "Pickaxes break wooden blocks\non the track.", "Dynamite blasts through\nstone and steel." };
		// The expected tip is looked up by the index of the picture being shown, so the check
		// holds whichever picture the screen uses.
		Assert.Equal(lines[Array.IndexOf(screen.pictures, screen.showPicture.renderer.sharedMaterial)], screen.textDisplay.text);
		Assert.False(GameObject.Find("ItemCamera").camera.enabled);
		// The level is saved as last played at the tap, but the scene load is only requested
		// during the following 3.5 s, and the loading screen is still up after it.
		Assert.Equal(2, Settings.ReadNumber("lastplayedlevelPlayer1"));
		Assert.Null(Host.levelRequested);
		Host.Run(3.5f);
		Assert.Equal("M2", Host.levelRequested);
		Assert.NotNull(GameObject.Find("LoadingScreen(Clone)"));
	}

	[Fact]
	public void TheNextLevelIsBoughtForGoldButNotWithoutEnoughAndBackLeavesThePickers()
	{
		World.New();
		// With levelstate "unlockable", the next locked level, 3, shows as ready to unlock instead
		// of locked.
		OpenLevels(() => Player.currentPlayer.levelstate = "unlockable");
		Assert.Equal("Ready to unlock", Text("LevelSelect(Clone)/3/State").text);
		World.MenuTap("LevelSelect(Clone)/3");
		Assert.Equal(new[] { "PlayGame", "LoadSelectLevel", "LevelUnlock" }, World.MenuStack());
		// The unlock costs 300: gold goes from 500 to 200, the level becomes 3 and the state
		// returns to "locked".
		World.MenuTap("Unlocker(Clone)/unlocklevel");
		Assert.Equal(3, Player.currentPlayer.level);
		Assert.Equal(200, Settings.ReadNumber("goldPlayer1"));
		Assert.Equal("locked", Player.currentPlayer.levelstate);
		World.MenuTap("Unlocker(Clone)/unlockOKbutton");
		Assert.Null(GameObject.Find("Unlocker(Clone)"));
		Assert.Equal(new[] { "PlayGame", "LoadSelectLevel" }, World.MenuStack());

		Player.currentPlayer.levelstate = "unlockable";
		World.MenuTap("LevelSelect(Clone)/4");
		// Level 4 with 200 gold is refused: the question shows the gold held, and neither level
		// nor gold changes.
		World.MenuTap("Unlocker(Clone)/unlocklevel");
		Assert.StartsWith("Not enough gold!\nYou have 200", Text("Unlocker(Clone)/Question").text);
		Assert.Equal(3, Player.currentPlayer.level);
		Assert.Equal(200, Player.currentPlayer.gold);
		World.MenuTap("Unlocker(Clone)/unlockOKbutton");

		// Back from the level select needs 1.5 s for the theme page to return; a second back
		// closes it and empties the stack.
		World.MenuBack(1.5f);
		Assert.Null(GameObject.Find("LevelSelect(Clone)"));
		Assert.NotNull(GameObject.Find("ThemeSelect(Clone)"));
		Assert.Equal(new[] { "PlayGame" }, World.MenuStack());
		World.MenuBack();
		Assert.Null(GameObject.Find("ThemeSelect(Clone)"));
		Assert.Empty(World.MenuStack());
	}

	/// <summary>
	/// Builds the main menu with the shop attached and opens it from the title. The asserts check
	/// that the shop and its spotlight are on after the tap.
	/// </summary>
	static MineShop2 OpenShop()
	{
		MainSettings menu = World.MainMenuScene();
		MineShop2 shop = World.MenuShop();
		World.StartMenu(menu);
		World.MenuTap("Title/MineShop");
		Assert.True(shop.enabled);
		Assert.True(GameObject.Find("MineShop2/Spotlight").light.enabled);
		return shop;
	}

	[Fact]
	public void TheShopBuysWithTheQuantitySliderSellsAndSavesOnLeaving()
	{
		World.New();
		MineShop2 shop = OpenShop();
		// A swipe on the desk brings the second product to the front.
		Input.SetAxis("Mouse X", -20);
		// The swipe starts on the desk's screen point. A Mouse X of -20 held for six frames, then
		// a second to settle, leaves transportarray entry 1 as the product in front.
		Vector3 desk = Camera.main.WorldToScreenPoint(GameObject.Find("MineShop2/Desk").transform.position);
		Input.SetMouse(desk, true);
		for (int i = 0; i < 6; i++) Host.Step();
		Input.SetMouse(desk, false);
		Input.SetAxis("Mouse X", 0);
		Host.Run(1f);
		Assert.Equal(shop.transportarray[1], shop.trackTransform);

		// Buy stacks BuySellConfirm over MineShop; the 0.5 s wait lets the dialog settle before
		// its slider is used.
		World.MenuTap("MineShop2/Button_buyItem", 0.5f);
		Assert.Equal(new[] { "MineShop", "BuySellConfirm" }, World.MenuStack());
		// A drag to 0.3 along the quantity slider sets the amount to 3.
		Vector3 three = Camera.main.WorldToScreenPoint(World.SliderAt(shop.slider.GetComponent<Gui_interface_slider>(), 0.3f));
		Input.SetMouse(three, true);
		Host.Run(0.1f);
		Input.SetMouse(three, false);
		Host.Step();
		Assert.Equal(3, shop.amount);
		World.MenuTap("MineShop2/ConfirmBuySell/ConfirmBuy", 0.5f);
		// Three boosters cost 450: gold goes from 500 to 50 and the stock from 10 to 13, and a
		// dialog follows that OK closes.
		Assert.Equal(50, Player.currentPlayer.gold);
		Assert.Equal(13, Player.currentPlayer.inventory.booster);
		Assert.Equal(new[] { "MineShop", "ShopSellDialog" }, World.MenuStack());
		World.MenuTap("MineShop2/DialogWindow/OKButton");
		Assert.Equal(new[] { "MineShop" }, World.MenuStack());

		// Selling gives back one booster for 75 gold, taking gold from 50 to 125 and the stock
		// from 13 to 12.
		World.MenuTap("MineShop2/Button_sellItem", 0.5f);
		World.MenuTap("MineShop2/ConfirmBuySell/ConfirmBuy", 0.5f);
		Assert.Equal(125, Player.currentPlayer.gold);
		Assert.Equal(12, Player.currentPlayer.inventory.booster);
		World.MenuTap("MineShop2/DialogWindow/OKButton");
		// Disk still holds 500 after both trades. Only leaving the shop with back writes 125 gold
		// and 12 boosters and disables the shop.
		Assert.Equal(500, Settings.ReadNumber("goldPlayer1"));
		World.MenuBack();
		Assert.Empty(World.MenuStack());
		Assert.False(shop.enabled);
		Assert.Equal(125, Settings.ReadNumber("goldPlayer1"));
		Assert.Equal(12, Settings.ReadNumber("boosterPlayer1"));
	}

	[Fact]
	public void BuyingWithoutEnoughGoldIsRefused()
	{
		World.New();
		MineShop2 shop = OpenShop();
		// Gold is lowered to 50 after the shop opens, so the buy is refused. The question shows
		// the refusal, dynamite stays 15 and the confirm stays on the stack.
		Player.currentPlayer.gold = 50;
		World.MenuTap("MineShop2/Button_buyItem", 0.5f);
		World.MenuTap("MineShop2/ConfirmBuySell/ConfirmBuy", 0.2f);
		Assert.Equal("Sorry!\nYou need more gold!", Text("MineShop2/ConfirmBuySell/Question").text);
		Assert.Equal(50, Player.currentPlayer.gold);
		Assert.Equal(15, Player.currentPlayer.inventory.dynamite);
		Assert.Equal(new[] { "MineShop", "BuySellConfirm" }, World.MenuStack());
	}

	[Fact]
	public void TheInventoryViewOpensFromTheShopAndClosesAgain()
	{
		World.New();
		OpenShop();
		// The inventory view lowers the main camera to -0.7 and stacks Inventory on the shop. Its
		// CallInventory button closes it and returns the camera to 0.
		World.MenuTap("MineShop2/ShowInventory");
		var view = GameObject.Find("ShowInventory(Clone)").GetComponent<ShowInventory>();
		Assert.Equal("Showing", view.state);
		Assert.Equal(-0.7f, Camera.main.transform.localPosition.y, 3);
		Assert.EndsWith("X 500", view.invText[1].text);
		Assert.Equal(new[] { "MineShop", "Inventory" }, World.MenuStack());
		World.MenuTap("ShowInventory(Clone)/CallInventory");
		Assert.Null(GameObject.Find("ShowInventory(Clone)"));
		Assert.Equal(0f, Camera.main.transform.localPosition.y, 3);
		Assert.Equal(new[] { "MineShop" }, World.MenuStack());
	}
}
