using UnityEngine;
using Xunit;

public class TutorialTests
{
	// A ride through the tutorial: the start places and stocks the cart, a hint trigger slows
	// time to a pause with a growing hint and a blinking pointer, "TutorialOK" resumes it with the
	// step's shift and side-menu action, and "Finish" returns to the menu without saving the
	// stocked values.
	[Fact]
	public void TutorialPausesOnHintsResumesOnOkAndEndsUnsaved()
	{
		World.New();
		World.Level lv;
		co tutor = World.TutorialLevel(out lv);
		Assert.Equal(tutor.transform.position, lv.cart.transform.position);
		Assert.Equal(1000, lv.player.currentPlayer.gold);
		Assert.Equal(10, lv.player.currentPlayer.inventory.booster);
		Assert.Equal(-1, Controller.inputType);
		Assert.Equal("Tutorial", GameMain.returnfromplaying);

		Collider item = World.Zone("Hint1", "TutorialInfoItem", typeof(TutorialTrigger)).collider;
		item.GetComponent<TutorialTrigger>().info = new tutorialInfo
		{
			pauseLength = 1f, message = "Tap right to shift", messagePos = new Vector3(0.5f, 32.5f, 0f),
			pointerPos = new Vector3(0.5f, 32.3f, -0.3f), switchDir = "R", sideMenu = 2
		};
		tutor.SendMessage("OnTriggerEnter", item);
		Host.Step();
		Assert.True(Time.timeScale < 1f);
		Assert.False(GameMain.gamePaused);
		Assert.True(Host.RunUntil(() => GameMain.gamePaused, 5f));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(item);
		Assert.Equal("Tap right to shift", tutor.messageText.GetComponentInChildren<TextMesh>().text);
		Assert.Equal(0.73f, tutor.messageText.localScale.x);
		bool on = false, off = false;
		for (int i = 0; i < 40; i++) { Host.Step(); if (tutor.pointer.renderer.enabled) on = true; else off = true; }
		Assert.True(on && off);
		Host.Run(1f);
		Assert.True(GameMain.booster);
		Assert.Equal(9, lv.player.currentPlayer.inventory.booster);
		Assert.True(GameMain.gamePaused);
		Assert.False(lv.engine.miner.animation.IsPlaying("LookRight"));

		World.Tap(GameObject.Find("TutorialOK"));
		Assert.False(GameMain.gamePaused);
		Assert.True(Host.RunUntil(() => lv.engine.miner.animation.IsPlaying("LookRight"), 3f));
		Assert.Equal(1f, Time.timeScale);
		Host.Run(0.3f);
		Assert.Equal(0.001f, tutor.messageText.localScale.x);

		// Submit while riding changes nothing; in a pause it resumes. A step with no pause met
		// while resuming shifts at once, and the end of the resume does not shift again.
		Input.SetButton("Submit", true);
		Host.Step();
		Input.SetButton("Submit", false);
		Assert.Equal(1f, Time.timeScale);
		Collider stop = World.Zone("Hint2", "TutorialInfoItem", typeof(TutorialTrigger)).collider;
		stop.GetComponent<TutorialTrigger>().info = new tutorialInfo { pauseLength = 1f };
		tutor.SendMessage("OnTriggerEnter", stop);
		Assert.True(Host.RunUntil(() => GameMain.gamePaused, 5f));
		Input.SetButton("Submit", true);
		Host.Step();
		Input.SetButton("Submit", false);
		Assert.False(GameMain.gamePaused);
		Collider shift = World.Zone("Hint3", "TutorialInfoItem", typeof(TutorialTrigger)).collider;
		shift.GetComponent<TutorialTrigger>().info = new tutorialInfo { switchDir = "L" };
		tutor.SendMessage("OnTriggerEnter", shift);
		Assert.True(lv.engine.miner.animation.IsPlaying("LookLeft") && lv.engine.shiftLocked);
		lv.engine.shiftLocked = false;
		Assert.True(Host.RunUntil(() => Time.timeScale == 1f, 3f));
		Assert.False(lv.engine.shiftLocked);

		tutor.SendMessage("OnTriggerEnter", World.Zone("Finish", "Finish").collider);
		Assert.True(Host.RunUntil(() => Host.levelRequested != null, 2f));
		Assert.Equal("MainMenu", Host.levelRequested);
		Assert.False(GameMain.tutorialMode);
		Settings.ReadFile();
		Assert.Equal(500, Settings.ReadNumber("goldPlayer1"));
		Assert.Equal(10, Settings.ReadNumber("boosterPlayer1"));
	}

	// A crash in the tutorial costs no life, shows the crash message and returns to the menu
	// unsaved.
	[Fact]
	public void ACrashEndsTheTutorialWithoutSaving()
	{
		World.New();
		World.Level lv;
		co tutor = World.TutorialLevel(out lv);
		lv.game.PlayerDead();
		Host.Step();
		Assert.Equal("OOPS!..  CRASHED!\nTutorial not completed!", tutor.messageText.GetComponentInChildren<TextMesh>().text);
		Assert.Equal(10, lv.player.currentPlayer.lifes);
		Assert.True(Host.RunUntil(() => Host.levelRequested != null, 2f));
		Assert.Equal("MainMenu", Host.levelRequested);
		Settings.ReadFile();
		Assert.Equal(500, Settings.ReadNumber("goldPlayer1"));
	}
}
