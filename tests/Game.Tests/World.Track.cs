using System;
using System.Linq;
using UnityEngine;

// Track pieces: the cart's collider as the track's triggers see it, trigger zones, prefabs, and a
// level whose round is running.
public static partial class World
{
	// The object tagged "MineCart" that enters the track's triggers.
	public static Collider TrackCart()
	{
		GameObject cart = GameObject.Find("MineCart") ?? Make("MineCart", typeof(BoxCollider));
		cart.tag = "MineCart";
		return cart.GetComponent<Collider>() ?? cart.AddComponent<BoxCollider>();
	}

	// A prefab built from the components given (out of the scene, a template for Instantiate).
	public static GameObject NewPrefab(string name, params Type[] components)
	{
		return Prefab(name, components);
	}

	// A level whose round has started: the start screen tapped, the cart rolling on the track.
	public static Level Ride(int level = 1, Action<Level> setup = null)
	{
		Level lv = LevelScene(level, 0, setup);
		lv.Tap(lv.startScreen.transform.Find("StartRound").gameObject);
		Host.Run(1.3f);
		lv.Ground(true, false);
		return lv;
	}

	// A tagged trigger on the track.
	public static GameObject Zone(string path, string tag, params Type[] components)
	{
		GameObject zone = Make(path, new[] { typeof(BoxCollider) }.Concat(components).ToArray());
		zone.tag = tag;
		zone.collider.isTrigger = true;
		return zone;
	}

	// The physics engine's part when the cart's body runs into a trigger: both get OnTriggerEnter.
	public static void Enter(this Level lv, GameObject zone)
	{
		zone.SendMessage("OnTriggerEnter", lv.cart.transform.Find("MineCartShape").collider, SendMessageOptions.DontRequireReceiver);
		lv.cart.SendMessage("OnTriggerEnter", zone.collider);
	}

	public static void Exit(this Level lv, GameObject zone)
	{
		zone.SendMessage("OnTriggerExit", lv.cart.transform.Find("MineCartShape").collider, SendMessageOptions.DontRequireReceiver);
	}

	// The cart trigger's prefabs as the scene sets them: the item popups and the debris effects.
	public static void CartPrefabs(Level lv)
	{
		MineCartTrigger t = lv.trigger;
		t.pickaxeicon = Icon("PickaxeIcon");
		t.dynamiteicon = Icon("DynamiteIcon");
		t.woodparticle = Prefab("WoodParticle", typeof(ParticleSystem)).transform;
		t.stoneparticle = Prefab("StoneParticle", typeof(ParticleSystem)).transform;
		t.steelparticle = Prefab("SteelParticle", typeof(ParticleSystem)).transform;
		t.explosionparticle = Prefab("Explosion", typeof(ParticleSystem)).transform;
	}

	// What a PopText shows now and has queued.
	public static string Shown(PopText pop) { return pop.messageList.join("|"); }

	// The results screen as the scene sets it (GameMain.roundFinisher): the title, the first tab
	// that shows the finish time, eight item icons, the gold text, the three medal pictures, one
	// entry per step (0..28) and the tab that each later step spawns; and the radio's finish song.
	public static void ResultsScreen(Level lv)
	{
		GameObject screen = Prefab("RoundFinisher", typeof(RoundFinisher3));
		RoundFinisher3 r = screen.GetComponent<RoundFinisher3>();
		Node(Node(screen, "Texts"), "TitelText", typeof(TextMesh), typeof(MeshRenderer));
		GameObject first = Node(screen, "Tab0");
		r.activeText = Node(first, "Text", typeof(TextMesh), typeof(MeshRenderer)).GetComponent<TextMesh>();
		r.activePicture = Node(first, "Picture", typeof(MeshRenderer)).transform;
		r.stepActionDone = false;
		r.invGold = Node(screen, "InvGold", typeof(TextMesh), typeof(MeshRenderer)).GetComponent<TextMesh>();
		r.invIcons = new Transform[8];
		for (int i = 0; i < 8; i++) r.invIcons[i] = Node(screen, "Item" + i, typeof(MeshRenderer)).transform;
		r.medalPic = new[] { new Material { name = "GoldMedal" }, new Material { name = "SilverMedal" }, new Material { name = "BronzeMedal" } };
		r.infoStep = new infoTab[29];
		for (int i = 0; i < 29; i++) r.infoStep[i] = new infoTab();
		r.tabList = new Transform[29];
		GameObject tab = Prefab("Tab");
		Node(tab, "Text", typeof(TextMesh), typeof(MeshRenderer));
		Node(tab, "Picture", typeof(MeshRenderer));
		r.newTab = tab.transform;
		lv.game.roundFinisher = screen.transform;
		Radio radio = lv.radio;
		radio.songList = radio.songList.Concat(new[] { new AudioClip { name = "Bonus" }, new AudioClip { name = "Finish", length = 30f } }).ToArray();
		radio.songLengths = radio.songLengths.Concat(new[] { 6, 30 }).ToArray();
		radio.played = new bool[6];
	}
}
