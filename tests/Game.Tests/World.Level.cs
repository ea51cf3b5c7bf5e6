using System;
using UnityEngine;

// A level scene as it joins: "SYSTEM" (the game's controllers, the GUI camera and the HUD the
// scripts find by path), "SCENE/00LevelSettings", "TRACK/StartPoint", "MineCart", the cart cameras,
// the "Directional light" and the start screen, with the inspector fields and prefabs a scene holds.
public static partial class World
{
	public class Level
	{
		public GameObject system, cart, startScreen, quickMenu, tabShifter, adServer;
		public GameMain game;
		public PlayerMain player;
		public Controller controller;
		public GuiPointer pointer;
		public VrSetting vr;
		public LevelSettings levelSettings;
		public MineCartEngine engine;
		public MineCartTrigger trigger;
		public Rigidbody body;
		public Radio radio;
		public SoundFX sound;
		public StartScreen start;
		public LeverGears lever;
		public FadeInOut fader;
		public Camera main, cam1, cam2, cam3;
		public FollowCam follow;
		public CamZoom zoom;
		public MovieScript movie;
		public SpaceCam spaceCam;
		public WorldLight worldLight;
		// The cart's wheels: the four inner wheels (left1, left2, right1, right2), the two top
		// wheels, then the four gravity wheels.
		public WheelCollider[] wheels;

		// A tap on an object as the player makes it: the mouse held on its screen point for a
		// frame, then released.
		public void Tap(GameObject obj)
		{
			Vector3 p = OnScreen(obj);
			Input.SetMouse(p, true);
			Host.Step();
			Input.SetMouse(p, false);
			Host.Step();
		}

		// The screen point of an object the player can see.
		public Vector3 OnScreen(GameObject obj)
		{
			Vector3 p = main.WorldToScreenPoint(obj.transform.position);
			if (p.z <= 0f || p.x < 0f || p.y < 0f || p.x > Screen.width || p.y > Screen.height) throw new InvalidOperationException(obj.name + " is not on screen");
			return p;
		}

		// A touch held on an object for a frame, then lifted.
		public void Touch(GameObject obj)
		{
			Input.SetTouches(new UnityEngine.Touch { position = OnScreen(obj), phase = TouchPhase.Began });
			Host.Step();
			Input.SetTouches();
			Host.Step();
		}

		// Sets the ground contact of the gravity wheels (the cart is on the track) and of the two
		// front inner wheels (a contact that gives back the three shifts).
		public void Ground(bool track, bool frontWheels)
		{
			for (int i = 6; i < 10; i++) wheels[i].isGrounded = track;
			wheels[0].isGrounded = frontWheels;
			wheels[2].isGrounded = frontWheels;
		}
	}

	// Builds a level scene (theme 0 mines, 1 industrial, 2 temple, 3 bonus) and steps it until it
	// has started: the start screen shows its texts and waits for the tap, the cart stands at the
	// start point, the game is paused. setup runs after the objects exist and before the first
	// frame (Awake and Start come after it).
	public static Level LevelScene(int level = 1, int theme = 0, Action<Level> setup = null)
	{
		if (Resources.Load("English") == null) Resources.Register("English", new TextAsset(LevelLanguage) { name = "English" });
		string sceneName = "MITB"[theme] + level.ToString();
		Host.sceneNames = new System.Collections.Generic.List<string> { "Logo", "MainMenu", sceneName };
		Application.loadedLevel = 2;
		Application.loadedLevelName = sceneName;
		var lv = new Level();

		GameObject scene = Root("SCENE");
		lv.levelSettings = Node(scene, "00LevelSettings", typeof(LevelSettings)).GetComponent<LevelSettings>();
		lv.levelSettings.thisLevel = level;
		lv.levelSettings.thisTheme = theme;
		lv.levelSettings.sharedMaterials = new[] { new Material { name = "Rock" } };
		GameObject track = Root("TRACK");
		Node(track, "StartPoint").transform.position = new Vector3(0f, 1f, 0f);
		GameObject light = Root("Directional light", typeof(Light), typeof(WorldLight));
		lv.worldLight = light.GetComponent<WorldLight>();
		lv.adServer = Root("AdServer", typeof(AdServer));

		// Cart cameras: CartCam1 follows the cart, CartCam2 and CartCam3 ride on it.
		GameObject cam1 = Root("CartCam1", typeof(Camera), typeof(FollowCam), typeof(CamZoom), typeof(MovieScript));
		GameObject dive1 = Node(cam1, "Dive_Camera", typeof(Camera));
		lv.cam1 = cam1.GetComponent<Camera>();
		lv.follow = cam1.GetComponent<FollowCam>();
		lv.zoom = cam1.GetComponent<CamZoom>();
		lv.zoom.cams = new Camera[1];
		lv.movie = cam1.GetComponent<MovieScript>();
		lv.movie.enabled = false;

		GameObject cart = lv.cart = Root("MineCart", typeof(Rigidbody), typeof(MineCartEngine), typeof(MineCartTrigger));
		cart.tag = "MineCart";
		cart.transform.position = new Vector3(0f, 1f, 0f);
		lv.body = cart.GetComponent<Rigidbody>();
		lv.engine = cart.GetComponent<MineCartEngine>();
		lv.trigger = cart.GetComponent<MineCartTrigger>();
		GameObject shape = Node(cart, "MineCartShape", typeof(BoxCollider));
		shape.tag = "MineCart";
		Node(shape, "CartWheelAxleFront");
		Node(shape, "CartWheelAxleBack");
		Node(cart, "CamFollowObj").transform.localPosition = new Vector3(0f, 0.87f, 0f);
		GameObject miner = Node(cart, "Miner", typeof(Animation));
		foreach (string clip in new[] { "Down", "Up", "BumpLeft", "BumpRight", "LeanLeft", "LeanRight", "GrabHat", "LookLeft", "LookRight", "BumpDown" })
			miner.GetComponent<Animation>().AddClip(new AnimationClip { name = clip, length = 0.5f }, clip);
		lv.engine.miner = miner.transform;
		string[] wheelNames = { "LeftWheel1", "LeftWheel2", "RightWheel1", "RightWheel2", "LeftTopWheel", "RightTopWheel", "LeftGravityWheel1", "LeftGravityWheel2", "RightGravityWheel1", "RightGravityWheel2" };
		lv.wheels = new WheelCollider[wheelNames.Length];
		for (int i = 0; i < wheelNames.Length; i++) lv.wheels[i] = Node(cart, wheelNames[i], typeof(WheelCollider)).GetComponent<WheelCollider>();
		MineCartEngine e = lv.engine;
		e.leftWheel1 = lv.wheels[0]; e.leftWheel2 = lv.wheels[1]; e.rightWheel1 = lv.wheels[2]; e.rightWheel2 = lv.wheels[3];
		e.leftTopWheel = lv.wheels[4]; e.rightTopWheel = lv.wheels[5];
		e.leftGravityWheel1 = lv.wheels[6]; e.leftGravityWheel2 = lv.wheels[7]; e.rightGravityWheel1 = lv.wheels[8]; e.rightGravityWheel2 = lv.wheels[9];
		e.shifts = new Renderer[3];
		lv.radio = Node(cart, "CartRadio", typeof(Radio)).GetComponent<Radio>();
		lv.radio.songList = new AudioClip[4];
		string[] songs = { "RadioStatic", "Deep_Mine", "Gold_Rush", "Rail_Song" };
		for (int i = 0; i < songs.Length; i++) lv.radio.songList[i] = new AudioClip { name = songs[i], length = 200f };
		lv.radio.songLengths = new[] { 5, 8, 6, 7 };
		lv.radio.played = new bool[4];
		lv.sound = Node(cart, "SoundFX", typeof(SoundFX)).GetComponent<SoundFX>();
		lv.sound.soundList = new AudioClip[25];
		for (int i = 0; i < 25; i++) lv.sound.soundList[i] = new AudioClip { name = "fx" + i, length = 0.2f };
		GameObject cam2 = Node(cart, "CartCam2", typeof(Camera));
		GameObject dive2 = Node(cam2, "Dive_Camera", typeof(Camera));
		GameObject cam3 = Node(cart, "CartCam3", typeof(Camera));
		GameObject dive3 = Node(cam3, "Dive_Camera", typeof(Camera));
		lv.cam2 = cam2.GetComponent<Camera>();
		lv.cam3 = cam3.GetComponent<Camera>();
		GameObject space = Root("SpaceCam", typeof(Camera), typeof(SpaceCam));
		lv.spaceCam = space.GetComponent<SpaceCam>();

		// SYSTEM: Settings first, so the profile is read before GameMain starts.
		GameObject sys = lv.system = Root("SYSTEM", typeof(Settings), typeof(PlayerMain), typeof(GameMain), typeof(Controller), typeof(GuiPointer), typeof(VrSetting));
		lv.game = sys.GetComponent<GameMain>();
		lv.player = sys.GetComponent<PlayerMain>();
		lv.controller = sys.GetComponent<Controller>();
		lv.pointer = sys.GetComponent<GuiPointer>();
		lv.vr = sys.GetComponent<VrSetting>();
		GameObject positioner = Node(sys, "CamPositioner");
		positioner.transform.position = new Vector3(0f, 32.4f, 0f);
		GameObject mainCam = Node(positioner, "Main Camera", typeof(Camera));
		mainCam.tag = "MainCamera";
		mainCam.GetComponent<Camera>().nearClipPlane = 0.01f;
		mainCam.transform.localRotation = Quaternion.Euler(0f, 90f, 0f);
		lv.main = mainCam.GetComponent<Camera>();
		lv.fader = Node(mainCam, "ScreenFader", typeof(MeshRenderer), typeof(FadeInOut)).GetComponent<FadeInOut>();
		Node(mainCam, "GuiPointer", typeof(MeshRenderer));
		lv.game.message1 = Message(mainCam, "Message1");
		lv.game.message2 = Message(mainCam, "Message2");

		// The HUD: time, gold, info and km/h texts and the speedo needle.
		GameObject hud = Node(sys, "HUD");
		lv.game.infoText = new TextMesh[4];
		string[] infoNames = { "TimeText", "GoldText", "InfoText", "KmhText" };
		for (int i = 0; i < 4; i++) lv.game.infoText[i] = Node(hud, infoNames[i], typeof(TextMesh), typeof(MeshRenderer)).GetComponent<TextMesh>();
		lv.game.speedo = Node(Node(hud, "Speedo"), "Needle").transform;
		for (int i = 1; i <= 3; i++) e.shifts[i - 1] = Node(sys, "Shift" + i, typeof(MeshRenderer)).GetComponent<Renderer>();

		// Shift buttons, throttle lever and the buttons of the driving screen.
		GameObject buttons = Node(sys, "GuiButtons");
		// GameMain scales arrowkeys and lever to the profile's sizes about their own centres.
		GameObject arrows = Node(buttons, "arrowkeys");
		arrows.transform.position = new Vector3(0.5f, 32.2f, 0f);
		Button(arrows, "LSFT", 32.2f, 0.4f);
		Button(arrows, "RSFT", 32.2f, -0.4f);
		GameObject lever = Node(buttons, "lever", typeof(LeverGears));
		lever.transform.position = new Vector3(0.5f, 32.36f, -0.46f);
		lv.lever = lever.GetComponent<LeverGears>();
		Node(Node(lever, "levercenter"), "Pointer");
		Node(lever, "GearRoller");
		string[] throttle = { "_th15", "_th9", "_th6", "_th0", "_th-15" };
		for (int i = 0; i < throttle.Length; i++) Button(lever, throttle[i], 32.5f - 0.07f * i, -0.46f);
		Button(buttons, "CenterMenuButton", 32.6f, 0f);
		Button(buttons, "CallQuickMenu", 32.65f, 0.46f);

		// The power-up tab with its timer bars and active icons.
		// The tab rests at local z 0 and slides in to -0.1.
		GameObject timers = Node(sys, "TimersAndTabButtons");
		timers.transform.position = new Vector3(0.5f, 32.45f, 0.46f);
		GameObject tab = lv.tabShifter = Button(timers, "TabShifter", 32.55f, 0.46f);
		tab.AddComponent<TabShifter>();
		TabShifter shifter = tab.GetComponent<TabShifter>();
		foreach (string bar in new[] { "BoosterTimer", "TimeStretchTimer", "GoldMagnetTimer" }) Node(tab, bar);
		foreach (string icon in new[] { "Gui_interface_Booster", "Gui_interface_GoldMagnet", "Gui_interface_TimeStretcher" }) Node(tab, icon, typeof(MeshRenderer));
		shifter.booster = Button(tab, "Booster", 32.45f, 0.36f).transform;
		shifter.magnet = Button(tab, "GoldMagnet", 32.39f, 0.36f).transform;
		shifter.timeStretch = Button(tab, "TimeStretcher", 32.33f, 0.36f).transform;
		shifter.camSwitch = Button(tab, "SwitchCam", 32.27f, 0.36f).transform;

		// The pause menu: hidden above the view, it slides down along its local forward.
		GameObject quick = lv.quickMenu = Node(sys, "QuickMenu", typeof(GuiQuickMenu));
		quick.transform.localPosition = new Vector3(0.45f, 33f, 0f);
		quick.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
		string[] quickButtons = { "Retry", "ExitGame", "CallPannel", "CallInventory", "CallRadio" };
		for (int i = 0; i < quickButtons.Length; i++) Button(quick, quickButtons[i], 33f, 0.3f - 0.15f * i, 0.45f);

		GameObject fx = Node(sys, "FXCam");
		Node(fx, "GoldParticleSingle", typeof(ParticleSystem));
		Node(fx, "GoldParticleMultiple", typeof(ParticleSystem));

		// Inspector fields of SYSTEM.
		GameMain g = lv.game;
		g.qualityLevel = new qualitySet[7];
		for (int i = 0; i < 7; i++)
			g.qualityLevel[i] = new qualitySet { shader = Shader.Find("Quality" + i), unityQuality = i, detailSetting = i < 3 ? i : 3, viewDistance = 150 + 50 * i, fog = i > 2 };
		g.AdserverObject = lv.adServer;
		g.helmeticon = Icon("HelmetIcon");
		g.magneticon = Icon("MagnetIcon");
		g.boostericon = Icon("BoosterIcon");
		g.timestretchicon = Icon("TimeStretchIcon");
		g.goldMagnet = Prefab("GoldMagnet", typeof(SphereCollider), typeof(GoldMagnet));
		g.goldMagnet.GetComponent<SphereCollider>().isTrigger = true;
		Node(g.goldMagnet, "MagnetParticles", typeof(ParticleSystem));
		GameObject over = Prefab("GameOverScreen", typeof(GameOverScreen));
		over.GetComponent<GameOverScreen>().gameOverScreens = new[] { new Material { name = "GameOver1" } };
		over.GetComponent<GameOverScreen>().screenDisplay = Node(over, "Display", typeof(MeshRenderer)).GetComponent<Renderer>();
		Node(over, "Sparks", typeof(ParticleSystem));
		g.gameoverScreen = over.transform;
		GameObject inv = Prefab("ShowInventory", typeof(ShowInventory));
		ShowInventory show = inv.GetComponent<ShowInventory>();
		show.popPos = new Vector3(0.5f, 31.7f, 0f);
		show.invText = new TextMesh[9];
		for (int i = 0; i < 9; i++) show.invText[i] = Node(inv, "Line" + i, typeof(TextMesh), typeof(MeshRenderer)).GetComponent<TextMesh>();
		Wobbly(PrefabButton(inv, "CallInventory", new Vector3(0f, 0.1f, 0f), 0.04f));
		g.showInventory = inv.transform;
		GameObject exit = Prefab("ConfirmExit");
		Node(exit, "Question", typeof(TextMesh), typeof(MeshRenderer));
		Wobbly(PrefabButton(exit, "Exit", new Vector3(0f, -0.01f, 0.02f), 0.01f));
		PrefabButton(exit, "CancelExit", new Vector3(0f, -0.01f, -0.02f), 0.01f);
		g.confirmExit = exit.transform;

		Controller c = lv.controller;
		GameObject centre = Prefab("CenterMenu", typeof(CenterMenu));
		CenterMenu cm = centre.GetComponent<CenterMenu>();
		cm.booster = PrefabButton(centre, "Booster", new Vector3(0f, 0.05f, 0f), 0.03f).transform;
		cm.magnet = PrefabButton(centre, "GoldMagnet", new Vector3(0f, 0f, 0.05f), 0.03f).transform;
		cm.timeStretch = PrefabButton(centre, "TimeStretcher", new Vector3(0f, 0f, -0.05f), 0.03f).transform;
		cm.camswitch = PrefabButton(centre, "SwitchCam", new Vector3(0f, -0.05f, 0f), 0.03f).transform;
		foreach (Transform b in new[] { cm.booster, cm.magnet, cm.timeStretch, cm.camswitch }) { b.collider.enabled = false; b.renderer.enabled = false; }
		c.centreMenu = centre;
		GameObject panel = Prefab("SettingsPannel", typeof(MainSettings));
		foreach (string part in new[] { "Scroller", "ControllerSetup", "SwitchOrientation" }) Node(panel, part);
		c.settingsPannel = panel;
		GameObject remote = Prefab("RadioRemote", typeof(RadioRemote));
		RadioRemote rr = remote.GetComponent<RadioRemote>();
		rr.startPosition = new Vector3(0.4f, 33f, 0f);
		rr.showPosition = 32.4f;
		rr.enableMouse = true;
		foreach (string text in new[] { "TrackText", "TrackTime", "VolumeValue" }) Node(remote, text, typeof(TextMesh), typeof(MeshRenderer));
		string[] options = { "NextOption", "BackOption", "PlusOption", "MinusOption", "EscapeOption" };
		for (int i = 0; i < options.Length; i++) PrefabButton(remote, options[i], new Vector3(0f, -0.1f, 0.2f - 0.1f * i), 0.04f);
		c.radioRemote = remote;

		lv.vr.NormalModeObjects = new[] { buttons };
		lv.vr.NormalModeCameras = new[] { lv.main };
		lv.vr.CardBoard1Objects = new[] { dive1, dive2, dive3 };

		PlayerMain p = lv.player;
		p.minesBonusTimes = BonusTimes(); p.indusBonusTimes = BonusTimes(); p.templeBonusTimes = BonusTimes(); p.bonusBonusTimes = BonusTimes();
		p.minesPlayerLevelTimes = LevelTimes(); p.indusPlayerLevelTimes = LevelTimes(); p.templePlayerLevelTimes = LevelTimes(); p.bonusPlayerLevelTimes = LevelTimes();

		// The start screen: the level texts, the three medals and the "StartRound" button.
		GameObject ss = lv.startScreen = Root("StartScreen", typeof(StartScreen));
		ss.transform.position = new Vector3(0.45f, 32.53f, 0f);
		lv.start = ss.GetComponent<StartScreen>();
		lv.start.textDisplay = new TextMesh[3];
		for (int i = 0; i < 3; i++) lv.start.textDisplay[i] = Node(ss, "Text" + i, typeof(TextMesh), typeof(MeshRenderer)).GetComponent<TextMesh>();
		lv.start.medals = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			lv.start.medals[i] = Node(ss, "Medal" + i, typeof(MeshRenderer)).transform;
			lv.start.medals[i].renderer.enabled = false;
		}
		Wobbly(Button(ss, "StartRound", 32.3f, 0f, 0.45f));

		if (setup != null) setup(lv);
		// The scene is loaded: Awake runs as the roots come on, in scene order.
		foreach (GameObject root in new[] { scene, track, light, lv.adServer, cam1, cart, space, sys, ss }) root.SetActive(true);
		Host.Run(2.1f);
		return lv;
	}

	static GameObject Root(string name, params Type[] components)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	static GameObject Node(GameObject parent, string name, params Type[] components)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	// A tappable GUI button at a world point of the GUI plane in front of the main camera.
	static GameObject Button(GameObject parent, string name, float y, float z, float x = 0.5f)
	{
		GameObject b = Node(parent, name, typeof(BoxCollider), typeof(MeshRenderer));
		b.transform.position = new Vector3(x, y, z);
		b.GetComponent<BoxCollider>().size = Vector3.one * 0.04f;
		return b;
	}

	// A button's wobble: off until a tap starts it, its rest scale as the scene holds it.
	static void Wobbly(GameObject button)
	{
		ButtonTouchAnimation wobble = button.AddComponent<ButtonTouchAnimation>();
		wobble.sizeScale = wobble.sizeScaleCash = button.transform.localScale;
		wobble.enabled = false;
	}

	static GameObject Prefab(string name, params Type[] components)
	{
		var go = new GameObject(name);
		Host.MakePrefab(go);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	static GameObject PrefabButton(GameObject prefab, string name, Vector3 local, float size)
	{
		GameObject b = Node(prefab, name, typeof(BoxCollider), typeof(MeshRenderer));
		b.transform.localPosition = local;
		b.GetComponent<BoxCollider>().size = Vector3.one * size;
		return b;
	}

	// An inventory popup icon: the amount text and its box.
	static Transform Icon(string name)
	{
		GameObject icon = Prefab(name, typeof(InventoryIconPopUp));
		Node(icon, "Text", typeof(TextMesh), typeof(MeshRenderer));
		icon.GetComponent<InventoryIconPopUp>().textBox = Node(icon, "Box").transform;
		return icon.transform;
	}

	static PopText Message(GameObject parent, string name)
	{
		GameObject m = Node(parent, name, typeof(PopText));
		PopText pop = m.GetComponent<PopText>();
		pop.display = Node(m, "Display", typeof(TextMesh), typeof(MeshRenderer)).GetComponent<TextMesh>();
		pop.textBox = Node(m, "Box").transform;
		pop.boxRenderer = pop.textBox.gameObject.AddComponent<MeshRenderer>();
		return pop;
	}

	// Medal times per level: gold 60 s, silver 80 s, bronze 100 s.
	static awardBonusTime[] BonusTimes()
	{
		var times = new awardBonusTime[10];
		for (int i = 0; i < times.Length; i++) times[i] = new awardBonusTime { goldTime = 60, silverTime = 80, bronzeTime = 100 };
		return times;
	}

	static levelTimes[] LevelTimes()
	{
		var times = new levelTimes[10];
		for (int i = 0; i < times.Length; i++) times[i] = new levelTimes { levelName = "" };
		return times;
	}

	// Used only when the build has no language file: the lines the ride reads.
	const string LevelLanguage = "left=left\nmine=mine\nindustrial=industrial\ntemple=temple\nbonus=bonus\ntutorial=tutorial\n"
		+ "gold=gold\nsilver=silver\nbronze=bronze\nmedal=medal\nawardtimes=award times\nfastesttime=fastest time\nby=by\n"
		+ "norecord=no record\nsureexit=Exit the level?\nsafetyhat=safety_hat\npickaxe=pickaxe\ndynamite=dynamite\nbooster=booster\n"
		+ "goldmagnet=gold_magnet\ntimestretcher=time_stretcher\nlevelhint=level_hint\nradio=radio\n";
}
