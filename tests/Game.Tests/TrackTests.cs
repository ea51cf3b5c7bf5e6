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
		GameObject nugget = World.Zone("TRACK/Nugget", "Gold", typeof(MeshRenderer), typeof(Gold));
		Gold gold = nugget.GetComponent<Gold>();
		gold.myTransform = nugget.transform;
		gold.bling = World.NewPrefab("Bling", typeof(ParticleSystem));
		GameObject pile = World.Zone("TRACK/Pile", "GoldPile");
		ParticleSystem single = GameObject.Find("SYSTEM/FXCam/GoldParticleSingle").particleSystem;
		ParticleSystem many = GameObject.Find("SYSTEM/FXCam/GoldParticleMultiple").particleSystem;
		single.enableEmission = many.enableEmission = false;

		lv.Enter(nugget);
		Assert.Equal(1, lv.player.currentLevel.gold);
		Assert.True(single.enableEmission && !many.enableEmission);
		Assert.NotNull(GameObject.Find("Bling(Clone)"));
		Assert.False(nugget.renderer.enabled);
		Host.Step();
		Assert.False(nugget);
		Assert.Equal("1", lv.game.infoText[1].text);
		lv.Enter(pile);
		Assert.InRange(lv.player.currentLevel.gold, 11, 50);
		Assert.True(many.enableEmission);
		Host.Run(0.6f);
		Assert.False(single.enableEmission || many.enableEmission || lv.trigger.enabled);
		Assert.False(pile);
	}

	[Fact]
	public void APickUpCrateGivesItsItemToTheLevelWithAPopupText()
	{
		World.New();
		World.Level lv = World.Ride();
		PickUpCrate crate = World.Zone("TRACK/Crate", "PickUpCrate", typeof(ParticleSystem), typeof(PickUpCrate)).GetComponent<PickUpCrate>();
		crate.selectType = pickupType.dynamite;
		crate.amount = 3;
		crate.woodParticle = World.NewPrefab("Splinters", typeof(ParticleSystem)).transform;
		Host.Step();
		lv.Enter(crate.gameObject);
		Assert.Equal(3, lv.player.currentLevel.inventory.dynamite);
		Assert.Equal("3 " + lv.game.ReadLine("dynamite"), lv.game.message1.display.text);
		Assert.NotNull(GameObject.Find("Splinters(Clone)"));
		Host.Step();
		Assert.False(crate);
	}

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
		lv.player.currentLevel.inventory.pickaxe = 1;
		GameObject wood = World.Zone("TRACK/Wood", "WoodBarier");
		lv.Enter(wood);
		Assert.Equal(0, lv.player.currentLevel.inventory.pickaxe);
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
		Assert.False(wood || wood2 || stone);
		Assert.False(GameMain.playerDead);

		GameObject steel = World.Zone("TRACK/Steel", "SteelBarier");
		lv.player.currentLevel.inventory.dynamite = 1;
		lv.Enter(steel);
		Assert.True(GameMain.playerDead);
		Assert.Equal(9, lv.player.currentPlayer.lifes);
		Assert.Equal(2, lv.player.currentLevel.inventory.dynamite + lv.player.currentPlayer.inventory.dynamite);
		Host.Step();
		Assert.True(steel);
	}

	[Fact]
	public void AnItemThatRunsOutWarnsOncePerRide()
	{
		World.Level lv = Barriers();
		string warning = "0 " + lv.game.ReadLine("pickaxe") + " " + GameMain._left;
		for (int i = 0; i < 2; i++)
		{
			lv.player.currentLevel.inventory.pickaxe = 1;
			lv.Enter(World.Zone("TRACK/Wood" + i, "WoodBarier"));
		}
		Assert.Equal(warning, World.Shown(lv.game.message1));
		Assert.Equal(Color.red, lv.game.message1.display.renderer.material.color);
		lv.player.currentPlayer.inventory.dynamite = 0;
		lv.player.currentLevel.inventory.dynamite = 2;
		lv.Enter(World.Zone("TRACK/Stone", "StoneBarier"));
		Assert.Equal(warning, World.Shown(lv.game.message1));
		lv.Enter(World.Zone("TRACK/Stone2", "StoneBarier"));
		Assert.Equal(warning + "|0 " + lv.game.ReadLine("dynamite") + " " + GameMain._left, World.Shown(lv.game.message1));
	}
}
