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
		World.Level lv = World.LevelScene(3, 0, l =>
		{
			Settings.WriteFloat("minesLevelTime3Player1", 55.5f);
			Settings.WriteString("minesLevelName3Player1", "Digger");
		});
		GameMain g = lv.game;
		// The profile's quality preset (4 for a new profile) on the way in.
		Assert.Equal(4, QualitySettings.GetQualityLevel());
		Assert.Equal(350f, lv.cam3.farClipPlane);
		Assert.Equal("Quality4", lv.levelSettings.sharedMaterials[0].shader.name);
		Assert.Equal(g.ReadLine("mine").ToUpper() + " 3", lv.start.textDisplay[0].text);
		Assert.Contains(g.ReadLine("silver") + " - 01:20.00", lv.start.textDisplay[1].text);
		Assert.StartsWith(g.ReadLine("fastesttime") + ": 00:55.50 " + g.ReadLine("by") + " Digger\n" + g.ReadLine("gold"), lv.start.textDisplay[2].text);
		Assert.True(lv.start.medals[0].renderer.enabled);
		Assert.False(lv.start.medals[1].renderer.enabled);
		Assert.True(GameMain.gamePaused);

		lv.player.currentPlayer.playerSystemSettings.inputType = 0;
		lv.Tap(lv.startScreen.transform.Find("StartRound").gameObject);
		Assert.False(GameMain.gamePaused);
		Assert.False(lv.body.isKinematic);
		Assert.False(lv.fader.fadeIn);
		Host.Run(1.3f);
		Assert.True(lv.body.velocity.x > 0f);
		Assert.Equal(0, Controller.inputType);
		Assert.True(lv.fader.fadeIn);
		Assert.True(lv.startScreen == null);
	}
}
