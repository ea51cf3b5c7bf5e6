/*
 * Checks the main menu's page flow. Each page has a camera spot in World.MenuSpots, tapped buttons
 * push page names onto the stack that World.MenuStack returns, and back pops them. A back on the
 * empty stack opens the exit question, and a further back requests quit. The tests also drive the
 * key pointer, the tutorial start, both kinds of credits, and the idle timer that starts a demo
 * ride until its exit brings back the main menu.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The main menu driven by the player's taps and keys: pages, back, exit, the tutorial, credits
// and the demo.
public class MenuTests
{
	[Fact]
	public void APageOpensFromItsButtonAndBackReturnsToTheTitle()
	{
		World.New();
		World.StartMenu(World.MainMenuScene());
		World.MenuTap("Title/Settings1");
		// Opening Settings1 moves the menu camera to spot 2; back returns it to y 0 and z 0.
		Assert.Equal(World.MenuSpots[2].y, World.MenuCamAt().y, 3);
		Assert.Equal(new[] { "Settings1" }, World.MenuStack());
		Assert.Equal("Settings1", GameObject.Find("SYSTEM").GetComponent<GuiPointer>().activeMenu);
		World.MenuBack();
		Assert.Equal(0f, World.MenuCamAt().y, 3);
		Assert.Equal(0f, World.MenuCamAt().z, 3);
		Assert.Empty(World.MenuStack());
	}

	[Fact]
	public void KeysMoveThePointerSubmitPicksAndBackAsksToExitThenQuits()
	{
		World.New();
		MainSettings menu = World.MainMenuScene();
		var pointer = GameObject.Find("SYSTEM").GetComponent<GuiPointer>();
		// The pointer needs a menus table. Eighteen sets with single columns are made, and the
		// first is filled with Title's children, so one Down press moves the pointer to Settings1.
		pointer.snapPointer = true;
		pointer.menus = Enumerable.Range(0, 18).Select(i => new MenuSet { collumAr = new[] { new Collums { collumn = new Transform[1], posAlt = new Vector3[1] } } }).ToArray();
		pointer.menus[0].collumAr[0].collumn = GameObject.Find("Title").transform.Cast<Transform>().ToArray();
		World.StartMenu(menu);
		Host.Run(0.5f); // the pointer steps once its timer has run out
		Input.SetButton("Down", true);
		Host.Step();
		Input.SetButton("Down", false);
		Host.Step();
		Assert.Equal("Settings1", pointer.activeItem.name);
		// Submit picks the pointed item, and the following second of frames opens its page.
		Input.SetButton("Submit", true);
		Host.Step();
		Input.SetButton("Submit", false);
		Host.Run(1f);
		Assert.Equal(new[] { "Settings1" }, World.MenuStack());

		// The first back leaves Settings1. The second, on the title, opens the exit question as
		// its own level, and a third back with it open requests quit.
		World.MenuBack();
		World.MenuBack();
		Assert.Equal("Are you sure\nyou want to quit?", GameObject.Find("ConfirmExit(Clone)").GetComponentInChildren<TextMesh>().text);
		Assert.Equal(new[] { "ExitGame" }, World.MenuStack());
		Assert.False(Host.quitRequested);
		World.MenuBack();
		Assert.True(Host.quitRequested);
	}

	[Fact]
	public void ATutorialButtonStartsItsSceneInTutorialMode()
	{
		World.New();
		World.StartMenu(World.MainMenuScene());
		World.MenuTap("Title/Tutorial");
		// The tutorial page sits at spot 8. Tapping a scene button there sets tutorialMode and
		// requests the scene of that name.
		Assert.Equal(World.MenuSpots[8].z, World.MenuCamAt().z, 3);
		World.MenuTap("Tutorial2");
		Assert.True(GameMain.tutorialMode);
		Assert.Equal("Tutorial2", Host.levelRequested);
	}

	[Fact]
	public void TheCreditsPageRollsTheCreditsAndBackStopsThem()
	{
		World.New();
		MainSettings menu = World.StartMenu(World.MainMenuScene());
		World.MenuTap("Title/More");
		// Credits is a page under More. The 3 s tap wait lets the credits roll, seen as an offset
		// above 0.02.
		World.MenuTap("Credits", 3f);
		Assert.Equal(new[] { "More", "Credits" }, World.MenuStack());
		Assert.Equal(World.MenuSpots[7].z, World.MenuCamAt().z, 3);
		Assert.True(menu.credits.enabled);
		Assert.True(menu.credits.transform.localPosition.y > 0.02f);
		// Back stops the roll, puts the offset back to 0 and returns the camera to More's spot 6.
		World.MenuBack();
		Assert.Equal(new[] { "More" }, World.MenuStack());
		Assert.Equal(World.MenuSpots[6].z, World.MenuCamAt().z, 3);
		Assert.False(menu.credits.enabled);
		Assert.Equal(0f, menu.credits.transform.localPosition.y);
		World.MenuBack();
		Assert.Empty(World.MenuStack());
		Assert.Equal(0f, World.MenuCamAt().y, 3);
	}

	[Fact]
	public void MovieCreditsShowTheirLinesInTurnThenGo()
	{
		World.New();
		GameMain.gamePaused = false;
		var credits = World.Add<MovieLikeCredits>("Credits");
		credits.textDisplay = World.TextNode(null, "Text");
		// Two lines of 4 s each. The 10 s limits leave room for the second line to come and then
		// for the object to destroy itself; !credits sees the destroyed object as null.
		credits.creditList = new[] { "Made by", "Thanks" }.Select(l => new movieCredit { line = l, displTime = 4 }).ToArray();
		Host.Step();
		Assert.Equal("Made by", credits.textDisplay.text);
		Assert.True(Host.RunUntil(() => credits.textDisplay.text == "Thanks", 10f));
		Assert.True(Host.RunUntil(() => !credits, 10f));
	}

	[Fact]
	public void AfterTheIdleTimeADemoLevelRidesByItselfUntilItsExitIsTapped()
	{
		World.New();
		MainSettings menu = World.MainMenuScene();
		World.Add<DemoTimer>("DemoTimer");
		World.StartMenu(menu);
		// Frames of 0.1 s: the demo must not have started after 29 s, but must start within the
		// next 2.
		Host.frameTime = 0.1f;
		Host.Run(29f);
		Assert.False(GameMain.demoMode);
		Assert.True(Host.RunUntil(() => GameMain.demoMode, 2f));
		// Starting the demo disables the menu and, within 2 s, requests one of the six listed
		// scenes.
		Assert.False(menu.enabled);
		Assert.True(Host.RunUntil(() => Host.levelRequested != null, 2f));
		Assert.Contains(Host.levelRequested, new[] { "Tutorial2", "I9", "M5", "I5", "T2", "M10" });

		// The demo level: its prefab rides the cart with the player's controller off; only a tap
		// on "ExitTutorial" ends the demo.
		string scene = Host.levelRequested;
		// The request is cleared, so the later check sees only a new load.
		Host.levelRequested = null;
		Host.frameTime = 0.02f;
		// DemoLevel builds the requested scene, and its demo prefab is found under the scene name
		// plus "Demo(Clone)".
		World.Level lv = World.DemoLevel(scene);
		co demo = GameObject.Find(scene + "Demo(Clone)").GetComponent<co>();
		Assert.False(lv.controller.enabled);
		Assert.Equal(demo.transform.position, lv.cart.transform.position);
		Host.Run(1.5f);
		Assert.True(lv.body.velocity.magnitude > 0f);
		// A tap at another point leaves demoMode on and requests no level.
		World.Tap(new Vector3(0.5f, 32.2f, 0.2f));
		Host.Run(1.5f);
		Assert.True(GameMain.demoMode);
		Assert.Null(Host.levelRequested);
		// The exit tap clears demoMode at once, and the MainMenu load follows within 2 s.
		World.Tap(GameObject.Find("ExitTutorial"));
		Assert.False(GameMain.demoMode);
		Assert.True(Host.RunUntil(() => Host.levelRequested != null, 2f));
		Assert.Equal("MainMenu", Host.levelRequested);
	}
}
