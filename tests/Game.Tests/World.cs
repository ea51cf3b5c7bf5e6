using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The shared scene-building helpers: a fresh world per test (the game's statics as at a new start
// of the player), objects by path or under a parent, taps and touches, the main menu scene and its
// pages, and the level scene with the ride, track, results, tutorial and demo pieces.
public static class World
{
	static List<KeyValuePair<FieldInfo, object>> statics;

	// Resets the host and the game's statics, and points persistentDataPath at a new folder.
	public static string New()
	{
		Host.Reset();
		Debug.echo = false;
		if (statics == null)
		{
			statics = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Type t in typeof(GameMain).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
			{
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) statics.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
			}
		}
		foreach (var s in statics)
			s.Key.SetValue(null, s.Value is UnityScript.Lang.Array a ? new UnityScript.Lang.Array((object[])a.ToBuiltin(typeof(object)))
				: s.Value is System.Array b ? b.Clone() : s.Value);
		string dir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Application.persistentDataPath = dir;
		return dir;
	}

	// Finds or creates the object at a path such as "SYSTEM/CamPositioner/Main Camera", adding the
	// given components to its last part.
	public static GameObject Make(string path, params Type[] components)
	{
		Transform parent = null;
		foreach (string part in path.Split('/'))
		{
			Transform found = parent == null ? GameObject.Find(part)?.transform : parent.Find(part);
			if (found == null)
			{
				found = new GameObject(part).transform;
				if (parent != null) found.parent = parent;
			}
			parent = found;
		}
		foreach (Type c in components) parent.gameObject.AddComponent(c);
		return parent.gameObject;
	}

	public static T Add<T>(string path) where T : Component { return (T)Make(path, typeof(T)).GetComponent(typeof(T)); }

	public static bool Logged(string text) { return Debug.messages.Any(m => m.Value.Contains(text)); }

	// A new start of the player that finds the save folder of an earlier run.
	public static void NextRun(string dir)
	{
		Directory.Delete(New());
		Application.persistentDataPath = dir;
	}

	// A child of parent at its origin (a root when parent is null), with components.
	public static GameObject Node(GameObject parent, string name, params Type[] components)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	// A shown text: a child with its TextMesh and renderer.
	public static TextMesh TextNode(GameObject parent, string name) { return Node(parent, name, typeof(TextMesh), typeof(MeshRenderer)).GetComponent<TextMesh>(); }

	// A tappable box at a local position; by default a thin one that faces the menu camera (along +x).
	public static GameObject TapBox(GameObject parent, string name, Vector3 local, Vector3 size = default)
	{
		GameObject b = Node(parent, name, typeof(BoxCollider), typeof(MeshRenderer));
		b.transform.localPosition = local;
		b.GetComponent<BoxCollider>().size = size == Vector3.zero ? new Vector3(0.01f, 0.1f, 0.25f) : size;
		return b;
	}

	// A prefab: an asset from the start (out of the scene, a template for Instantiate), so its
	// scripts wake only in the clones.
	public static GameObject Prefab(string name, params Type[] components)
	{
		var go = new GameObject(name);
		Host.MakePrefab(go);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	// A question prefab: its "Question" text, and the yes and no buttons at height y, at -z and +z.
	public static GameObject Question(string name, string yes, string no, float y, float z, Vector3 size = default)
	{
		GameObject q = Prefab(name);
		TextNode(q, "Question");
		TapBox(q, yes, new Vector3(0, y, -z), size);
		TapBox(q, no, new Vector3(0, y, z), size);
		return q;
	}

	// A camera tagged "MainCamera" at the path, looking along +z from the origin.
	public static Camera Cam(string path = "Main Camera")
	{
		GameObject go = Make(path, typeof(Camera));
		go.tag = "MainCamera";
		return go.camera;
	}

	static T[] MenuArray<T>(int n, Func<int, T> make) { return Enumerable.Range(0, n).Select(make).ToArray(); }
	static Material[] MenuMats(int n) { return MenuArray(n, i => new Material { name = "m" + i }); }

	// A tap on a world point or an object the player can see (on Camera.main's screen): the mouse
	// held on its screen point for a frame, then released.
	public static void Tap(Vector3 world)
	{
		Vector3 p = OnScreen(world);
		Input.SetMouse(p, true);
		Host.Step();
		Input.SetMouse(p, false);
		Host.Step();
	}
	public static void Tap(GameObject obj) { Tap(obj.transform.position); }

	// A touch held on an object for a frame, then lifted.
	public static void Touch(GameObject obj)
	{
		Input.SetTouches(new UnityEngine.Touch { position = OnScreen(obj.transform.position), phase = TouchPhase.Began });
		Host.Step();
		Input.SetTouches();
		Host.Step();
	}

	// The screen point of a world point the player can see.
	public static Vector3 OnScreen(Vector3 world)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		if (p.z <= 0f || p.x < 0f || p.y < 0f || p.x > Screen.width || p.y > Screen.height) throw new InvalidOperationException(world + " is not on screen");
		return p;
	}

	// The save store as a first run finds it: "SYSTEM" with Settings and PlayerMain, started, so
	// Settings has read the save file or made a new one.
	public static void SaveFileScene()
	{
		Make("SYSTEM", typeof(Settings), typeof(PlayerMain));
		Host.Step();
	}

	// The main menu scene (build scene 1, "MainMenu"; its LevelSettings say level 0) as its scripts
	// find it: "SYSTEM" with the save, profile, game and pointer scripts and the scene's pad inputs,
	// the camera with its fader, the ad service, the "SettingsPannel" menu driver, the page buttons
	// and the profiles menu, and a language asset of its own. The camera looks along +x; pages lie
	// along y and z, at their menuPositions.
	public static readonly string[] MenuPages = { "MainMenu", "PlayGame", "Settings1", "MineShop", "Profiles", "ProfileSettings", "More", "Credits", "Tutorial" };
	public static readonly Vector3[] MenuSpots = { new Vector3(0, 0, 0), new Vector3(0, 0, -4), new Vector3(0, -3, -3), new Vector3(0, 0, -6), new Vector3(0, -1, 2), new Vector3(0, -1, 2), new Vector3(0, 3, 0), new Vector3(0, 3, 3), new Vector3(0, 1.1f, 4) };
	// The pad inputs the Controller reads as "Joystick_<name>", with the scene's default bindings.
	public static readonly string[] PadInputs = { "ShiftLeft", "ShiftRight", "Throttle", "Booster", "TimeStretcher", "GoldMagnet", "Camera", "StartButton", "InventoryButton" };

	public static MainSettings MainMenuScene()
	{
		Application.loadedLevel = 1;
		Application.loadedLevelName = "MainMenu";
		GameObject sys = Make("SYSTEM", typeof(Settings), typeof(PlayerMain), typeof(GameMain), typeof(GuiPointer));
		var pm = sys.GetComponent<PlayerMain>();
		pm.playerInput = PadInputs.Select((n, i) => n == "Throttle"
			? new InputTypes { inputName = n, inputType = "axis", linkedKeyCode = "0", linkedAxis = "1" }
			: new InputTypes { inputName = n, inputType = "button", linkedKeyCode = (350 + i).ToString(), linkedAxis = "" }).ToArray();
		pm.minesPlayerLevelTimes = LevelTimes(); pm.indusPlayerLevelTimes = LevelTimes(); pm.templePlayerLevelTimes = LevelTimes(); pm.bonusPlayerLevelTimes = LevelTimes();
		pm.minesBonusTimes = BonusTimes();
		pm.confirmDifficulty = Question("ConfirmDifficulty", "Easy", "Pro", -0.1f, 0.2f).transform;
		var game = sys.GetComponent<GameMain>();
		game.confirmExit = Question("ConfirmExit", "Exit", "CancelExit", -0.1f, 0.3f).transform;
		game.AdserverObject = Make("AdServer", typeof(AdServer));
		Make("SCENE/00LevelSettings", typeof(LevelSettings));
		Camera cam = Cam("SYSTEM/CamPositioner/Main Camera");
		cam.transform.localPosition = new Vector3(-1, 0, 0);
		cam.transform.rotation = Quaternion.Euler(0, 90, 0);
		Make("SYSTEM/CamPositioner/Main Camera/ScreenFader", typeof(MeshRenderer), typeof(FadeInOut));
		Make("GuiPointer");
		Make("SYSTEM/SoundFX", typeof(SoundFX)).GetComponent<SoundFX>().soundList = MenuArray(25, i => new AudioClip());
		Make("MainMenuBackground", typeof(MeshRenderer));
		Make("MainMenuBackgroundGradient", typeof(MeshRenderer));
		Make("DirectionalLight", typeof(Light));
		Make("MineShop2", typeof(MineShop2)).transform.position = new Vector3(0, 0, -6);
		Make("MineShop2/Spotlight", typeof(Light));
		Make("ItemCamera", typeof(Camera)).GetComponent<Camera>().enabled = false;
		var radio = Add<Radio>("MineCart/CartRadio");
		radio.songList = MenuArray(2, i => new AudioClip { length = 100 });
		radio.songLengths = new[] { 100, 100 };
		radio.played = new bool[2];

		var menu = Add<MainSettings>("SettingsPannel");
		menu.gameObject.AddComponent<AudioSource>();
		GameObject scroller = Make("SettingsPannel/Scroller");
		menu.transform.position = new Vector3(0, -3, -3);
		menu.accOn = Make("SettingsPannel/AccOn", typeof(MeshRenderer)).transform;
		menu.menuNames = MenuPages;
		menu.menuPositions = MenuSpots;
		menu.swipeTrsHold = 0.001f;
		TapBox(scroller, "ControllerSetup", new Vector3(0, -0.45f, 0));
		GameObject title = Make("Title");
		string[] titleButtons = { "PlayGame", "Settings1", "MineShop", "Profiles", "More", "Tutorial" };
		for (int i = 0; i < titleButtons.Length; i++) TapBox(title, titleButtons[i], new Vector3(0, 0.375f - 0.15f * i, 0));
		TapBox(null, "Credits", new Vector3(0, 3, 0));
		GameObject creditsPage = Make("CreditsPage");
		creditsPage.transform.position = new Vector3(0, 3, 3);
		menu.credits = Node(creditsPage, "CreditsRoll", typeof(CreditsScroller)).GetComponent<CreditsScroller>();
		menu.credits.transform.localPosition = new Vector3(0.5f, 0, 0);
		menu.credits.end = 5;
		menu.credits.enabled = false;
		TapBox(null, "Tutorial1", new Vector3(0, 1.1f, 3.7f));
		TapBox(null, "Tutorial2", new Vector3(0, 1.1f, 4.3f));

		// The profiles page: four slot buttons with their marker and name, the inventory view, and
		// the rename and delete buttons with the delete question.
		GameObject profiles = Make("ProfilesMenu");
		for (int i = 1; i < 5; i++)
		{
			GameObject b = TapBox(profiles, "ProfileButton" + i, new Vector3(0, -0.75f, 0.8f + 0.4f * i));
			Node(b, "ActiveProfile" + i, typeof(MeshRenderer));
			TextNode(b, "Player" + i);
		}
		TextNode(profiles, "ChooseProfile");
		var inv = Add<ProfilesInventory>("ProfilesMenu/ProfilesSettingsMenu/ProfilesInventory");
		inv.invText = MenuArray(13, i => TextNode(inv.gameObject, "t" + i));
		TapBox(profiles, "ProfileSettings", new Vector3(0, -1.3f, 1.2f));
		TapBox(profiles, "AskName", new Vector3(0, -1.3f, 1.6f));
		TapBox(profiles, "DeleteProfile", new Vector3(0, -1.3f, 2.4f));
		menu.confirm = Question("ConfirmDelete", "Delete", "CancelDelete", -0.1f, 0.2f).transform;
		return menu;
	}

	// Starts the scene and waits until the menu takes input.
	public static MainSettings StartMenu(MainSettings menu)
	{
		Host.RunUntil(() => menu.menuReady && Controller.menuInput, 2f);
		Host.Run(0.2f);
		return menu;
	}

	// A tap on the object at a path, then the time the menu takes to follow it.
	public static void MenuTap(string path, float settle = 1f)
	{
		Tap(GameObject.Find(path));
		Host.Run(settle);
	}
	// The back key (Escape) pressed and released, then the time the menu takes to follow it.
	public static void MenuBack(float settle = 1f)
	{
		Input.SetKey(KeyCode.Escape, true);
		Host.Step();
		Input.SetKey(KeyCode.Escape, false);
		Host.Run(settle);
	}
	public static string[] MenuStack() { return GameObject.Find("SYSTEM").GetComponent<GameMain>().guiState; }
	public static Vector3 MenuCamAt() { return Camera.main.transform.position; }

	// A slider with its pointer and touch area, for an option type.
	static Gui_interface_slider Slider(GameObject parent, string name, Vector3 local, int optionType)
	{
		var s = Node(parent, name, typeof(Gui_interface_slider)).GetComponent<Gui_interface_slider>();
		s.transform.localPosition = local;
		s.optionType = optionType;
		s.myPointer = Node(s.gameObject, "Pointer");
		Node(s.gameObject, "Gui_sliderTouchArea", typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(0.01f, 0.05f, 0.3f);
		return s;
	}

	// The settings page: a slider per option type in the scrolled list, with the steps and export
	// range the option needs.
	public static Gui_interface_slider[] MenuSliders()
	{
		GameObject list = GameObject.Find("SettingsPannel/Scroller");
		float[] steps = { 10, 10, 10, 10, 10, 1, 5, 2 };
		return MenuArray(8, i =>
		{
			Gui_interface_slider s = Slider(list, "Slider" + i, new Vector3(0, 0.35f - 0.1f * i, 0), i);
			s.steps = steps[i];
			s.exportProd = i == 2 || i > 4 ? steps[i] : 1;
			return s;
		});
	}
	// The point of a slider's touch area that gives the value v (0 to 1).
	public static Vector3 SliderAt(Gui_interface_slider s, float v) { return s.transform.TransformPoint(new Vector3(0, 0, s.sliderlength / 2 - s.sliderlength * v)); }

	// The theme and level pickers: the "ThemeSelect" prefab with four theme tiles and the
	// backgrounds, and the mines "LevelSelect" prefab with five level tiles, the buy dialog and
	// the loading screen.
	public static void MenuPickers(MainSettings menu)
	{
		GameObject themes = Prefab("ThemeSelect");
		var select = Node(themes, "Themes", typeof(ThemeSelect2)).GetComponent<ThemeSelect2>();
		select.spacing = 0.5f;
		select.fader = GameObject.Find("SYSTEM/CamPositioner/Main Camera/ScreenFader").GetComponent<FadeInOut>();
		select.showBackground = MenuArray(4, i => Node(themes, "Background" + i, typeof(MeshRenderer)).transform);
		select.themeItems = MenuArray(4, i =>
		{
			GameObject t = MenuTile("T" + (i + 1));
			var item = t.AddComponent<ThemeItem>();
			item.myTheme = i;
			item.themeText = TextNode(t, "Name");
			item.stateText = TextNode(t, "State");
			item.stateDisplay = MenuMats(3);
			return t.transform;
		});
		menu.themeSelect = themes.transform;

		GameObject levels = Prefab("LevelSelect", typeof(LevelSelectItem2));
		levels.tag = "LevelSelect";
		var list = levels.GetComponent<LevelSelectItem2>();
		list.levelCount = 5;
		list.spacing = 0.3f;
		list.background = Node(levels, "Background").transform;
		GameObject tile = MenuTile("Tile");
		var level = tile.AddComponent<LevelItem>();
		level.levelText = TextNode(tile, "Level");
		level.stateText = TextNode(tile, "State");
		level.display = Node(tile, "Display", typeof(MeshRenderer)).transform;
		level.stateDisplay = MenuMats(3);
		level.awards = MenuArray(3, i => Node(tile, "Medal" + i, typeof(MeshRenderer)).transform);
		foreach (Transform medal in level.awards) medal.renderer.enabled = false;
		list.levelItems = new[] { tile.transform };
		GameObject unlocker = Question("Unlocker", "unlocklevel", "cancelunlock", -0.15f, 0.3f);
		GameObject ok = TapBox(unlocker, "unlockOKbutton", new Vector3(0, -0.3f, 0));
		ok.collider.enabled = ok.renderer.enabled = false;
		list.unlocker = unlocker.transform;
		list.unlockerPos = new Vector3(-0.3f, 0, -4);
		GameObject loading = Prefab("LoadingScreen", typeof(LoadingScreens));
		var screens = loading.GetComponent<LoadingScreens>();
		screens.tips = new[] { "Lean into the bends", "Mind the gaps" };
		screens.textDisplay = TextNode(loading, "Tip");
		screens.pictures = MenuMats(2);
		screens.showPicture = Node(loading, "Picture", typeof(MeshRenderer)).transform;
		list.loadingscreen = loading.transform;
		menu.levelSelect = new[] { levels.transform };
	}
	static GameObject MenuTile(string name)
	{
		GameObject t = Prefab(name, typeof(BoxCollider), typeof(MeshRenderer));
		t.GetComponent<BoxCollider>().size = new Vector3(0.01f, 0.2f, 0.25f);
		return t;
	}

	// The shop: two products on the cabinet, the desk to swipe them, the buy, sell and inventory
	// buttons, the confirm dialog with its quantity slider, the answer dialog (its own script off:
	// the shop drives it) and the inventory view.
	public static MineShop2 MenuShop()
	{
		var shop = GameObject.Find("MineShop2").GetComponent<MineShop2>();
		GameObject s = shop.gameObject;
		shop.itemSpacing = 0.3f;
		shop.itemsCabinet = Node(s, "Cabinet").transform;
		shop.itemsCabinet.localPosition = new Vector3(0.3f, 0.1f, 0);
		shop.products = new[] { "DYNAMITE", "BOOSTER" }.Select((t, i) => new productobject { productItem = Prefab(t).transform, productPrice = 100 + 50 * i, productTitle = t }).ToArray();
		shop.transportarray = new Transform[2];
		shop.infoText = MenuArray(4, i => TextNode(s, "Info" + i));
		GameObject desk = Node(s, "Desk", typeof(BoxCollider));
		desk.transform.localPosition = new Vector3(0.6f, 0, 0);
		desk.GetComponent<BoxCollider>().size = new Vector3(0.01f, 1, 1);
		TapBox(s, "Button_buyItem", new Vector3(0, -0.3f, -0.4f));
		TapBox(s, "Button_sellItem", new Vector3(0, -0.3f, 0.4f));
		TapBox(s, "ShowInventory", new Vector3(0, 0.3f, -0.6f));
		GameObject confirm = Node(s, "ConfirmBuySell");
		TextNode(confirm, "Question");
		Node(confirm, "Background2", typeof(MeshRenderer));
		TapBox(confirm, "ConfirmBuy", new Vector3(0, -0.2f, -0.2f));
		TapBox(confirm, "CancelBuy", new Vector3(0, -0.2f, 0.2f));
		Gui_interface_slider slider = Slider(confirm, "Slider", new Vector3(0, -0.08f, 0), 8);
		slider.exportProd = 10;
		shop.slider = slider.transform;
		var dialog = Node(s, "DialogWindow", typeof(DialogWindow)).GetComponent<DialogWindow>();
		dialog.enabled = false;
		dialog.myText = TextNode(dialog.gameObject, "Text");
		dialog.okBut = TapBox(dialog.gameObject, "OKButton", new Vector3(0, -0.2f, 0)).transform;
		dialog.canBut = TapBox(dialog.gameObject, "CancelButton", new Vector3(0, -0.2f, 0.3f)).transform;
		shop.confirmBuySell = confirm.transform;
		shop.dialogWindow = dialog.transform;
		confirm.transform.position = dialog.transform.position = new Vector3(-0.054f, 2, -6);
		GameObject view = Prefab("ShowInventory", typeof(ShowInventory));
		view.GetComponent<ShowInventory>().invText = MenuArray(9, i => TextNode(view, "t" + i));
		TapBox(view, "CallInventory", new Vector3(-0.1f, 0.2f, 0.4f));
		shop.showInventory = view.transform;
		foreach (string b in new[] { "Button_buyItem", "Button_sellItem", "ConfirmBuySell/ConfirmBuy" })
			s.transform.Find(b).gameObject.AddComponent<ButtonTouchAnimation>().enabled = false;
		return shop;
	}

	// The flag carousel: one tile per name, the first at the centre, the next ones 0.1 apart behind it.
	public static TileScoller Flags(params string[] names)
	{
		TileScoller scroller = Add<TileScoller>("LanguageFlags");
		scroller.flagsTrArray = new Transform[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			scroller.flagsTrArray[i] = Make("LanguageFlags/" + names[i]).transform;
			scroller.flagsTrArray[i].localPosition = new Vector3(0f, 0f, -0.1f * i);
		}
		return scroller;
	}

	// A level scene as it joins: "SYSTEM" (the game's controllers, the GUI camera and the HUD the
	// scripts find by path), "SCENE/00LevelSettings", "TRACK/StartPoint", "MineCart", the cart cameras,
	// the "Directional light" and the start screen, with the inspector fields and prefabs a scene holds.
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
		string sceneName = "MITB"[theme] + level.ToString();
		Host.sceneNames = new List<string> { "Logo", "MainMenu", sceneName };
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
		for (int i = 0; i < 4; i++) lv.game.infoText[i] = TextNode(hud, infoNames[i]);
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
		for (int i = 0; i < 9; i++) show.invText[i] = TextNode(inv, "Line" + i);
		Wobbly(TapBox(inv, "CallInventory", new Vector3(0f, 0.1f, 0f), Vector3.one * 0.04f));
		g.showInventory = inv.transform;
		GameObject exit = Question("ConfirmExit", "Exit", "CancelExit", -0.01f, -0.02f, Vector3.one * 0.01f);
		Wobbly(exit.transform.Find("Exit").gameObject);
		g.confirmExit = exit.transform;

		Controller c = lv.controller;
		GameObject centre = Prefab("CenterMenu", typeof(CenterMenu));
		CenterMenu cm = centre.GetComponent<CenterMenu>();
		cm.booster = TapBox(centre, "Booster", new Vector3(0f, 0.05f, 0f), Vector3.one * 0.03f).transform;
		cm.magnet = TapBox(centre, "GoldMagnet", new Vector3(0f, 0f, 0.05f), Vector3.one * 0.03f).transform;
		cm.timeStretch = TapBox(centre, "TimeStretcher", new Vector3(0f, 0f, -0.05f), Vector3.one * 0.03f).transform;
		cm.camswitch = TapBox(centre, "SwitchCam", new Vector3(0f, -0.05f, 0f), Vector3.one * 0.03f).transform;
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
		foreach (string text in new[] { "TrackText", "TrackTime", "VolumeValue" }) TextNode(remote, text);
		string[] options = { "NextOption", "BackOption", "PlusOption", "MinusOption", "EscapeOption" };
		for (int i = 0; i < options.Length; i++) TapBox(remote, options[i], new Vector3(0f, -0.1f, 0.2f - 0.1f * i), Vector3.one * 0.04f);
		c.radioRemote = remote;

		lv.vr.NormalModeObjects = new[] { buttons };
		lv.vr.NormalModeCameras = new[] { lv.cam1, lv.cam2, lv.cam3 };
		lv.vr.CardBoard1Objects = new[] { dive1, dive2, dive3 };

		PlayerMain p = lv.player;
		p.minesBonusTimes = BonusTimes(); p.indusBonusTimes = BonusTimes(); p.templeBonusTimes = BonusTimes(); p.bonusBonusTimes = BonusTimes();
		p.minesPlayerLevelTimes = LevelTimes(); p.indusPlayerLevelTimes = LevelTimes(); p.templePlayerLevelTimes = LevelTimes(); p.bonusPlayerLevelTimes = LevelTimes();

		// The start screen: the level texts, the three medals and the "StartRound" button.
		GameObject ss = lv.startScreen = Root("StartScreen", typeof(StartScreen));
		ss.transform.position = new Vector3(0.45f, 32.53f, 0f);
		lv.start = ss.GetComponent<StartScreen>();
		lv.start.textDisplay = new TextMesh[3];
		for (int i = 0; i < 3; i++) lv.start.textDisplay[i] = TextNode(ss, "Text" + i);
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

	// A tappable GUI button at a world point of the GUI plane in front of the level's camera.
	static GameObject Button(GameObject parent, string name, float y, float z, float x = 0.5f)
	{
		GameObject b = TapBox(parent, name, Vector3.zero, Vector3.one * 0.04f);
		b.transform.position = new Vector3(x, y, z);
		return b;
	}

	// A button's wobble: off until a tap starts it, its rest scale as the scene holds it.
	static void Wobbly(GameObject button)
	{
		ButtonTouchAnimation wobble = button.AddComponent<ButtonTouchAnimation>();
		wobble.sizeScale = wobble.sizeScaleCash = button.transform.localScale;
		wobble.enabled = false;
	}

	// An inventory popup icon: the amount text and its box.
	static Transform Icon(string name)
	{
		GameObject icon = Prefab(name, typeof(InventoryIconPopUp));
		TextNode(icon, "Text");
		icon.GetComponent<InventoryIconPopUp>().textBox = Node(icon, "Box").transform;
		return icon.transform;
	}

	static PopText Message(GameObject parent, string name)
	{
		GameObject m = Node(parent, name, typeof(PopText));
		PopText pop = m.GetComponent<PopText>();
		pop.display = TextNode(m, "Display");
		pop.textBox = Node(m, "Box").transform;
		pop.boxRenderer = pop.textBox.gameObject.AddComponent<MeshRenderer>();
		return pop;
	}

	// Medal times per level: gold 60 s, silver 80 s, bronze 100 s.
	static awardBonusTime[] BonusTimes() { return MenuArray(10, i => new awardBonusTime { goldTime = 60, silverTime = 80, bronzeTime = 100 }); }

	// The player's record per level: none yet.
	static levelTimes[] LevelTimes() { return MenuArray(10, i => new levelTimes { levelName = "" }); }

	// A level whose round has started: the profile's input type chosen (0 keyboard, 1 touch, 2 pad),
	// the start screen tapped, the cart rolling on the track with its front wheels in the air.
	public static Level Ride(int level = 1, Action<Level> setup = null, int inputType = 0)
	{
		Level lv = LevelScene(level, 0, setup);
		lv.player.currentPlayer.playerSystemSettings.inputType = inputType;
		Tap(lv.startScreen.transform.Find("StartRound").gameObject);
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

	// The object tagged "MineCart" that enters the track's triggers, where no level is built.
	public static Collider TrackCart()
	{
		GameObject cart = GameObject.Find("MineCart") ?? Make("MineCart", typeof(BoxCollider));
		cart.tag = "MineCart";
		return cart.GetComponent<Collider>() ?? cart.AddComponent<BoxCollider>();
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
		TextNode(Node(screen, "Texts"), "TitelText");
		GameObject first = Node(screen, "Tab0");
		r.activeText = TextNode(first, "Text");
		r.activePicture = Node(first, "Picture", typeof(MeshRenderer)).transform;
		r.stepActionDone = false;
		r.invGold = TextNode(screen, "InvGold");
		r.invIcons = MenuArray(8, i => Node(screen, "Item" + i, typeof(MeshRenderer)).transform);
		r.medalPic = new[] { new Material { name = "GoldMedal" }, new Material { name = "SilverMedal" }, new Material { name = "BronzeMedal" } };
		r.infoStep = MenuArray(29, i => new infoTab());
		r.tabList = new Transform[29];
		GameObject tab = Prefab("Tab");
		TextNode(tab, "Text");
		Node(tab, "Picture", typeof(MeshRenderer));
		r.newTab = tab.transform;
		lv.game.roundFinisher = screen.transform;
		Radio radio = lv.radio;
		radio.songList = radio.songList.Concat(new[] { new AudioClip { name = "Bonus" }, new AudioClip { name = "Finish", length = 30f } }).ToArray();
		radio.songLengths = radio.songLengths.Concat(new[] { 6, 30 }).ToArray();
		radio.played = new bool[6];
	}

	// The tutorial level as the menu starts it: GameMain.tutorialMode set (as the menu sets it
	// before loading), a level scene of the tutorial theme (-1) with the tutorial driver "co" at
	// its start, the hint text and pointer under the GUI camera and the "TutorialOK" button.
	public static co TutorialLevel(out Level lv)
	{
		GameMain.tutorialMode = true;
		co tutor = null;
		lv = LevelScene(1, 0, l =>
		{
			Application.loadedLevelName = "Tutorial1";
			l.levelSettings.thisTheme = -1;
			tutor = Make("TutorialStart", typeof(BoxCollider), typeof(co)).GetComponent<co>();
			tutor.transform.position = new Vector3(40f, 2f, 0f);
			tutor.messageText = new GameObject("TutorialText").transform;
			tutor.messageText.parent = l.main.transform;
			new GameObject("Text", typeof(TextMesh), typeof(MeshRenderer)).transform.parent = tutor.messageText;
			tutor.pointer = new GameObject("TutorialPointer", typeof(MeshRenderer)).transform;
			tutor.pointer.parent = l.main.transform;
			Button(l.main.gameObject, "TutorialOK", 32.2f, 0.3f);
		});
		return tutor;
	}

	// The demo level that the demo timer asked for: a level scene of that name, its demo prefab
	// (the scene name plus "Demo", served by Resources) with the "co" driver at the start, and the
	// "ExitTutorial" button on the screen.
	public static Level DemoLevel(string scene)
	{
		return LevelScene(1, 0, l =>
		{
			Application.loadedLevelName = scene;
			GameObject demo = Prefab(scene + "Demo", typeof(BoxCollider), typeof(co));
			demo.transform.position = new Vector3(40f, 2f, 0f);
			Resources.Register(scene + "Demo", demo);
			Button(l.main.gameObject, "ExitTutorial", 32.2f, 0.3f);
		});
	}

	// A mesh of one triangle around a point.
	public static Mesh Triangle(Vector3 at)
	{
		var m = new Mesh();
		m.vertices = new[] { at, at + Vector3.right, at + Vector3.up };
		m.triangles = new[] { 0, 1, 2 };
		return m;
	}
}
