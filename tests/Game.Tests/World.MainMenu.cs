using System;
using System.Linq;
using UnityEngine;

// The main menu scene as its scripts find it: "SYSTEM" with the save, profile, game and pointer
// scripts, the camera with its fader, the "SettingsPannel" menu driver, the page buttons and the
// profiles menu. The camera looks along +x; pages lie along y and z, at their menuPositions.
public static partial class World
{
	public static readonly string[] MenuPages = { "MainMenu", "PlayGame", "Settings1", "MineShop", "Profiles", "ProfileSettings", "More", "Credits", "Tutorial" };
	public static readonly Vector3[] MenuSpots = { new Vector3(0, 0, 0), new Vector3(0, 0, -4), new Vector3(0, -3, -3), new Vector3(0, 0, -6), new Vector3(0, -1, 2), new Vector3(0, -1, 2), new Vector3(0, 3, 0), new Vector3(0, 3, 3), new Vector3(0, 1.1f, 4) };

	// A child of parent (a root when null) at a local position, with components.
	public static GameObject Part(Transform parent, string name, Vector3 pos, params Type[] components)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.localPosition = pos;
		foreach (Type c in components) go.AddComponent(c);
		return go;
	}
	// A tappable thin box facing the camera.
	public static GameObject TapBox(Transform parent, string name, Vector3 pos)
	{
		var b = Part(parent, name, pos, typeof(BoxCollider), typeof(MeshRenderer));
		b.GetComponent<BoxCollider>().size = new Vector3(0.01f, 0.1f, 0.25f);
		return b;
	}
	public static TextMesh TextPart(Transform parent, string name) { return Part(parent, name, Vector3.zero, typeof(TextMesh)).GetComponent<TextMesh>(); }
	// A prefab root: it is an asset from the start, so its scripts wake only in the clones.
	public static Transform AssetRoot(string name) { return Host.MakePrefab(new GameObject(name)).transform; }
	static T[] MenuArray<T>(int n, Func<int, T> make) { return Enumerable.Range(0, n).Select(make).ToArray(); }
	static Material[] MenuMats(int n) { return MenuArray(n, i => new Material { name = "m" + i }); }

	public static MainSettings MainMenuScene()
	{
		Application.loadedLevel = 1;
		Application.loadedLevelName = "MainMenu";
		Resources.Register("English", new TextAsset("sureexit=Quit?\ndeleteprofile=Delete?\nchoosepro=Pro?\nshopnbuy=Sorry!*No gold\nunlocked=OPEN\nlocked=LOCKED\nunlockthis=BUY\nfailedunlock=You have\n"));
		GameObject sys = Make("SYSTEM", typeof(Settings), typeof(PlayerMain), typeof(GameMain), typeof(GuiPointer));
		var pm = sys.GetComponent<PlayerMain>();
		pm.minesPlayerLevelTimes = MenuArray(6, i => new levelTimes());
		pm.minesBonusTimes = MenuArray(6, i => new awardBonusTime { goldTime = 60, silverTime = 80, bronzeTime = 100 });
		Transform ask = AssetRoot("ConfirmDifficulty");
		TextPart(ask, "Question");
		TapBox(ask, "Easy", new Vector3(0, -0.1f, -0.2f));
		TapBox(ask, "Pro", new Vector3(0, -0.1f, 0.2f));
		pm.confirmDifficulty = ask;
		Transform exit = AssetRoot("ConfirmExit");
		TextPart(exit, "Question");
		TapBox(exit, "Exit", new Vector3(0, -0.1f, -0.3f));
		TapBox(exit, "CancelExit", new Vector3(0, -0.1f, 0.3f));
		sys.GetComponent<GameMain>().confirmExit = exit;
		Make("SCENE/00LevelSettings", typeof(LevelSettings));
		GameObject cam = Make("SYSTEM/CamPositioner/Main Camera", typeof(Camera));
		cam.tag = "MainCamera";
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
		Make("SettingsPannel/Scroller");
		menu.transform.position = new Vector3(0, -3, -3);
		menu.accOn = Make("SettingsPannel/AccOn", typeof(MeshRenderer)).transform;
		menu.menuNames = MenuPages;
		menu.menuPositions = MenuSpots;
		menu.swipeTrsHold = 0.001f;
		TapBox(menu.transform.Find("Scroller"), "ControllerSetup", new Vector3(0, -0.45f, 0));
		Transform title = Make("Title").transform;
		string[] titleButtons = { "PlayGame", "Settings1", "MineShop", "Profiles", "More", "Tutorial" };
		for (int i = 0; i < titleButtons.Length; i++) TapBox(title, titleButtons[i], new Vector3(0, 0.375f - 0.15f * i, 0));
		TapBox(null, "Credits", new Vector3(0, 3, 0));
		Make("CreditsPage").transform.position = new Vector3(0, 3, 3);
		menu.credits = Part(GameObject.Find("CreditsPage").transform, "CreditsRoll", new Vector3(0.5f, 0, 0), typeof(CreditsScroller)).GetComponent<CreditsScroller>();
		menu.credits.end = 5;
		menu.credits.enabled = false;
		TapBox(null, "Tutorial1", new Vector3(0, 1.1f, 3.7f));
		TapBox(null, "Tutorial2", new Vector3(0, 1.1f, 4.3f));

		// The profiles page: four slot buttons with their marker and name, the inventory view, and
		// the rename and delete buttons with the delete question.
		Transform profiles = Make("ProfilesMenu").transform;
		for (int i = 1; i < 5; i++)
		{
			Transform b = TapBox(profiles, "ProfileButton" + i, new Vector3(0, -0.75f, 0.8f + 0.4f * i)).transform;
			Part(b, "ActiveProfile" + i, Vector3.zero, typeof(MeshRenderer));
			TextPart(b, "Player" + i);
		}
		TextPart(profiles, "ChooseProfile");
		var inv = Add<ProfilesInventory>("ProfilesMenu/ProfilesSettingsMenu/ProfilesInventory");
		inv.invText = MenuArray(13, i => TextPart(inv.transform, "t" + i));
		TapBox(profiles, "ProfileSettings", new Vector3(0, -1.3f, 1.2f));
		TapBox(profiles, "AskName", new Vector3(0, -1.3f, 1.6f));
		TapBox(profiles, "DeleteProfile", new Vector3(0, -1.3f, 2.4f));
		Transform confirm = AssetRoot("ConfirmDelete");
		TextPart(confirm, "Question");
		TapBox(confirm, "Delete", new Vector3(0, -0.1f, -0.2f));
		TapBox(confirm, "CancelDelete", new Vector3(0, -0.1f, 0.2f));
		menu.confirm = confirm;
		return menu;
	}

	// The settings page: a slider per option type in the scrolled list, each with its pointer and
	// touch area, and the steps and export range the option needs.
	public static Gui_interface_slider[] MenuSliders()
	{
		Transform list = GameObject.Find("SettingsPannel/Scroller").transform;
		float[] steps = { 10, 10, 10, 10, 10, 1, 5, 2 };
		return MenuArray(8, i =>
		{
			var s = Part(list, "Slider" + i, new Vector3(0, 0.35f - 0.1f * i, 0), typeof(Gui_interface_slider)).GetComponent<Gui_interface_slider>();
			s.optionType = i;
			s.steps = steps[i];
			s.exportProd = i == 2 || i > 4 ? steps[i] : 1;
			s.myPointer = Part(s.transform, "Pointer", Vector3.zero);
			Part(s.transform, "Gui_sliderTouchArea", Vector3.zero, typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(0.01f, 0.05f, 0.3f);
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
		Transform themes = AssetRoot("ThemeSelect");
		var select = Part(themes, "Themes", Vector3.zero, typeof(ThemeSelect2)).GetComponent<ThemeSelect2>();
		select.spacing = 0.5f;
		select.fader = GameObject.Find("SYSTEM/CamPositioner/Main Camera/ScreenFader").GetComponent<FadeInOut>();
		select.showBackground = MenuArray(4, i => Part(themes, "Background" + i, Vector3.zero, typeof(MeshRenderer)).transform);
		select.themeItems = MenuArray(4, i =>
		{
			Transform t = MenuTile("T" + (i + 1));
			var item = t.gameObject.AddComponent<ThemeItem>();
			item.myTheme = i;
			item.themeText = TextPart(t, "Name");
			item.stateText = TextPart(t, "State");
			item.stateDisplay = MenuMats(3);
			return t;
		});
		menu.themeSelect = themes;

		Transform levels = AssetRoot("LevelSelect");
		levels.gameObject.tag = "LevelSelect";
		var list = levels.gameObject.AddComponent<LevelSelectItem2>();
		list.levelCount = 5;
		list.spacing = 0.3f;
		list.background = Part(levels, "Background", Vector3.zero).transform;
		Transform tile = MenuTile("Tile");
		var level = tile.gameObject.AddComponent<LevelItem>();
		level.levelText = TextPart(tile, "Level");
		level.stateText = TextPart(tile, "State");
		level.display = Part(tile, "Display", Vector3.zero, typeof(MeshRenderer)).transform;
		level.stateDisplay = MenuMats(3);
		level.awards = MenuArray(3, i => Part(tile, "Medal" + i, Vector3.zero, typeof(MeshRenderer)).transform);
		foreach (Transform medal in level.awards) medal.renderer.enabled = false;
		list.levelItems = new[] { tile };
		Transform unlocker = AssetRoot("Unlocker");
		TextPart(unlocker, "Question");
		TapBox(unlocker, "unlocklevel", new Vector3(0, -0.15f, -0.3f));
		TapBox(unlocker, "cancelunlock", new Vector3(0, -0.15f, 0.3f));
		GameObject ok = TapBox(unlocker, "unlockOKbutton", new Vector3(0, -0.3f, 0));
		ok.collider.enabled = ok.renderer.enabled = false;
		list.unlocker = unlocker;
		list.unlockerPos = new Vector3(-0.3f, 0, -4);
		Transform loading = AssetRoot("LoadingScreen");
		var screens = loading.gameObject.AddComponent<LoadingScreens>();
		screens.tips = new[] { "Lean into the bends", "Mind the gaps" };
		screens.textDisplay = TextPart(loading, "Tip");
		screens.pictures = MenuMats(2);
		screens.showPicture = Part(loading, "Picture", Vector3.zero, typeof(MeshRenderer)).transform;
		list.loadingscreen = loading;
		menu.levelSelect = new[] { levels };
	}
	static Transform MenuTile(string name)
	{
		Transform t = AssetRoot(name);
		t.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.01f, 0.2f, 0.25f);
		t.gameObject.AddComponent<MeshRenderer>();
		return t;
	}

	// The shop: two products on the cabinet, the desk to swipe them, the buy, sell and inventory
	// buttons, the confirm dialog with its quantity slider, the answer dialog (its own script off:
	// the shop drives it) and the inventory view.
	public static MineShop2 MenuShop()
	{
		var shop = GameObject.Find("MineShop2").GetComponent<MineShop2>();
		Transform s = shop.transform;
		shop.itemSpacing = 0.3f;
		shop.itemsCabinet = Part(s, "Cabinet", new Vector3(0.3f, 0.1f, 0)).transform;
		shop.products = new[] { "DYNAMITE", "BOOSTER" }.Select((t, i) => new productobject { productItem = AssetRoot(t), productPrice = 100 + 50 * i, productTitle = t }).ToArray();
		shop.transportarray = new Transform[2];
		shop.infoText = MenuArray(4, i => TextPart(s, "Info" + i));
		Part(s, "Desk", new Vector3(0.6f, 0, 0), typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(0.01f, 1, 1);
		TapBox(s, "Button_buyItem", new Vector3(0, -0.3f, -0.4f));
		TapBox(s, "Button_sellItem", new Vector3(0, -0.3f, 0.4f));
		TapBox(s, "ShowInventory", new Vector3(0, 0.3f, -0.6f));
		Transform confirm = Part(s, "ConfirmBuySell", Vector3.zero).transform;
		TextPart(confirm, "Question");
		Part(confirm, "Background2", Vector3.zero, typeof(MeshRenderer));
		TapBox(confirm, "ConfirmBuy", new Vector3(0, -0.2f, -0.2f));
		TapBox(confirm, "CancelBuy", new Vector3(0, -0.2f, 0.2f));
		var slider = Part(confirm, "Slider", new Vector3(0, -0.08f, 0), typeof(Gui_interface_slider)).GetComponent<Gui_interface_slider>();
		slider.optionType = 8;
		slider.exportProd = 10;
		slider.myPointer = Part(slider.transform, "Pointer", Vector3.zero);
		Part(slider.transform, "Gui_sliderTouchArea", Vector3.zero, typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(0.01f, 0.05f, 0.3f);
		shop.slider = slider.transform;
		var dialog = Part(s, "DialogWindow", Vector3.zero, typeof(DialogWindow)).GetComponent<DialogWindow>();
		dialog.enabled = false;
		dialog.myText = TextPart(dialog.transform, "Text");
		dialog.okBut = TapBox(dialog.transform, "OKButton", new Vector3(0, -0.2f, 0)).transform;
		dialog.canBut = TapBox(dialog.transform, "CancelButton", new Vector3(0, -0.2f, 0.3f)).transform;
		shop.confirmBuySell = confirm;
		shop.dialogWindow = dialog.transform;
		confirm.position = dialog.transform.position = new Vector3(-0.054f, 2, -6);
		Transform view = AssetRoot("ShowInventory");
		view.gameObject.AddComponent<ShowInventory>().invText = MenuArray(9, i => TextPart(view, "t" + i));
		TapBox(view, "CallInventory", new Vector3(-0.1f, 0.2f, 0.4f));
		shop.showInventory = view;
		foreach (string b in new[] { "Button_buyItem", "Button_sellItem", "ConfirmBuySell/ConfirmBuy" })
			s.Find(b).gameObject.AddComponent<ButtonTouchAnimation>().enabled = false;
		return shop;
	}

	// Starts the scene and waits until the menu takes input.
	public static MainSettings StartMenu(MainSettings menu)
	{
		Host.RunUntil(() => menu.menuReady && Controller.menuInput, 2f);
		Host.Run(0.2f);
		return menu;
	}

	// A tap: the mouse pressed on the screen point of a world position for a frame, then released.
	public static void MenuTap(Vector3 world)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		Input.SetMouse(p, true);
		Host.Step();
		Input.SetMouse(p, false);
		Host.Step();
	}
	public static void MenuTap(string path, float settle = 1f)
	{
		MenuTap(GameObject.Find(path).transform.position);
		Host.Run(settle);
	}
	public static void MenuBack(float settle = 1f)
	{
		Input.SetKey(KeyCode.Escape, true);
		Host.Step();
		Input.SetKey(KeyCode.Escape, false);
		Host.Run(settle);
	}
	public static string[] MenuStack() { return GameObject.Find("SYSTEM").GetComponent<GameMain>().guiState; }
	public static Vector3 MenuCamAt() { return Camera.main.transform.position; }
}
