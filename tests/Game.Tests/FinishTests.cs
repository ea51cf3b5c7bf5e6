/*
 * Drives whole rides to the finish and checks both what the results screen shows and what is
 * written to the settings file. Each test builds a level with World.Ride, whose setup callback
 * puts the results screen in place and can seed a saved record before the ride starts.
 * CrossTheLine then sets the race clock, enters the finish zone and waits for the spawned
 * RoundFinisher3, whose step counter the tests poll. Settings.ReadFile is called only after the
 * main menu has been requested, so the saved values are read once the finisher has finished.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Round finish and results: the "Finish" trigger, GameMain.RoundFinish and the RoundFinisher3 steps.
public class FinishTests
{
	/// <summary>
	/// Sets the clock before entering the zone, because the finish time the results show comes from
	/// GameMain.mainTimer. Fails the test if no RoundFinisher(Clone) appears within 3 seconds of
	/// simulated time.
	/// </summary>
	static RoundFinisher3 CrossTheLine(World.Level lv, float time)
	{
		GameMain.mainTimer = time;
		lv.Enter(World.Zone("TRACK/Finish", "Finish"));
		Assert.True(Host.RunUntil(() => GameObject.Find("RoundFinisher(Clone)"), 3f));
		return GameObject.Find("RoundFinisher(Clone)").GetComponent<RoundFinisher3>();
	}

	[Fact]
	public void AGoldMedalRecordRunPaysEveryBonusSavesTheRecordAndUnlocksTheNextLevel()
	{
		World.New();
		World.Level lv = World.Ride(2, l =>
		{
			World.ResultsScreen(l);
			Settings.WriteFloat("minesLevelTime2Player1", 50f);
		});
		PlayerMain p = lv.player;
		p.currentPlayer.playerSystemSettings.physicsLevel = 1;
		p.currentLevel.gold = 30;
		p.currentLevel.inventory.pickaxe = 2;
		p.currentLevel.inventory.dynamite = 1;
		int lastLevel = p.currentPlayer.playerSystemSettings.lastPlayedLevel;
		// 36.754 seconds is shown as 00:36.75 and saved as 36.75. That is under the seeded
		// 50-second record, so this run sets a new record.
		GameMain.mainTimer = 36.754f;
		lv.Enter(World.Zone("TRACK/Finish", "Finish"));
		// Crossing the line stops the race clock and leaves only the first cart camera on, before
		// any results appear.
		Assert.False(GameMain.runMainTimer || lv.cam2.enabled || lv.cam3.enabled || lv.follow.enabled);
		Assert.True(lv.cam1.enabled);
		Host.Run(0.6f);
		Assert.True(GameMain.gamePaused);
		Assert.True(Host.RunUntil(() => GameObject.Find("RoundFinisher(Clone)"), 2f));
		RoundFinisher3 r = GameObject.Find("RoundFinisher(Clone)").GetComponent<RoundFinisher3>();
		Host.Step();
		// The title is the localized mine word in capitals followed by the level number, 2 here.
		Assert.Equal(lv.game.ReadLine("mine").ToUpper() + " 2", GameObject.Find("RoundFinisher(Clone)/Texts/TitelText").GetComponent<TextMesh>().text);
		Assert.Equal(lv.game.ReadLine("finishtime") + ": 00:36.75", GameObject.Find("RoundFinisher(Clone)/Tab0/Text").GetComponent<TextMesh>().text);
		Assert.True(Host.RunUntil(() => r.step == 12, 5f));
		Assert.StartsWith("GoldMedal", r.tabList[11].Find("Picture").renderer.sharedMaterial.name);
		Assert.True(Host.RunUntil(() => r.step == 24, 5f));
		// 4885 is this run's gold total. The save below adds it to the 500 gold the profile
		// already holds, giving 5385.
		Assert.EndsWith(" = 4885 " + lv.game.ReadLine("gold").ToUpper(), r.tabList[14].GetComponentInChildren<TextMesh>().text);
		Assert.True(Host.RunUntil(() => Host.levelRequested == "MainMenu", 10f));

		Settings.ReadFile();
		Assert.Equal(500 + 4885, Settings.ReadNumber("goldPlayer1"));
		Assert.Equal(22, Settings.ReadNumber("pickAxePlayer1"));
		Assert.Equal(16, Settings.ReadNumber("dynamitePlayer1"));
		Assert.Equal(36.75f, Settings.ReadFloat("minesLevelTime2Player1"));
		Assert.Equal(p.currentPlayer.name, Settings.ReadString("minesLevelName2Player1"));
		// This run marks the level state unlockable and moves lastplayedlevel on by one. The slow
		// run below leaves the state alone.
		Assert.Equal("unlockable", Settings.ReadString("levelstatePlayer1"));
		Assert.Equal(lastLevel + 1, Settings.ReadNumber("lastplayedlevelPlayer1"));
	}

	[Fact]
	public void ASlowRunWithADeathEarnsNothingAndKeepsTheRecord()
	{
		World.New();
		World.Level lv = World.Ride(1, l =>
		{
			World.ResultsScreen(l);
			Settings.WriteFloat("minesLevelTime1Player1", 50f);
			Settings.WriteString("minesLevelName1Player1", "Digger");
		});
		// Hitting the rock collider kills the player. The wait lets the respawn complete, so the
		// ride can still reach the finish.
		lv.Enter(World.Zone("TRACK/Rock", "BoxCollider"));
		Assert.True(GameMain.playerDead);
		Assert.True(Host.RunUntil(() => !GameMain.playerDead, 4f));
		RoundFinisher3 r = CrossTheLine(lv, 150f);
		// At 150 seconds the run is far over the 50-second record. Tab 21 therefore still shows
		// the seeded time and its holder, and tab 11's medal picture stays hidden.
		Assert.True(Host.RunUntil(() => r.step >= 22, 8f));
		Assert.Equal(lv.game.ReadLine("fastesttime") + ": 00:50.00 " + lv.game.ReadLine("by") + ": Digger", r.tabList[21].GetComponentInChildren<TextMesh>().text);
		Assert.False(r.tabList[11].Find("Picture").renderer.enabled);
		Assert.True(Host.RunUntil(() => Host.levelRequested == "MainMenu", 10f));
		Settings.ReadFile();
		Assert.Equal(500, Settings.ReadNumber("goldPlayer1"));
		Assert.Equal(50f, Settings.ReadFloat("minesLevelTime1Player1"));
		Assert.NotEqual("unlockable", Settings.ReadString("levelstatePlayer1"));
	}

	// The last level of a theme already passed unlocks no further theme when it is played again.
	[Fact]
	public void ReplayingTheLastLevelOfAnEarlierThemeUnlocksNothing()
	{
		World.New();
		World.Level lv = World.Ride(9, World.ResultsScreen);
		lv.player.currentPlayer.theme = 1;
		CrossTheLine(lv, 150f);
		Assert.True(Host.RunUntil(() => Host.levelRequested == "MainMenu", 20f));
		Settings.ReadFile();
		Assert.Equal(1, Settings.ReadNumber("themePlayer1"));
	}
}
