using System.IO;
using UnityEngine;
using Xunit;

public class PadSetupTests
{
	// The inputs the scene's PlayerMain holds, with their default bindings (a new profile saves
	// them): three buttons and the throttle stick.
	static InputTypes[] Inputs()
	{
		return new[]
		{
			new InputTypes { inputName = "ShiftLeft", inputType = "button", linkedKeyCode = "330" }, new InputTypes { inputName = "ShiftRight", inputType = "button", linkedKeyCode = "331" },
			new InputTypes { inputName = "Booster", inputType = "button", linkedKeyCode = "332" }, new InputTypes { inputName = "Throttle", inputType = "axis", linkedKeyCode = "0", linkedAxis = "0" },
		};
	}

	// The main menu on its settings page, whose pad setup window is a prefab.
	static MainSettings Menu(out PlayerMain player)
	{
		MainSettings menu = World.MainMenuScene();
		player = GameObject.Find("SYSTEM").GetComponent<PlayerMain>();
		player.playerInput = Inputs();
		GameObject window = World.Make("ControllerSetupWindow", typeof(ControllerSetup));
		window.GetComponent<ControllerSetup>().infoText = World.Add<TextMesh>("ControllerSetupWindow/Info");
		foreach (InputTypes i in Inputs()) World.Make("ControllerSetupWindow/" + i.inputType + i.inputName, typeof(MeshRenderer));
		menu.controllerSetupWindow = Host.MakePrefab(window).transform;
		World.StartMenu(menu);
		World.MenuTap("Title/Settings1");
		return menu;
	}

	static void Release(int keyCode)
	{
		Input.SetKey((KeyCode)keyCode, true);
		Host.Step();
		Input.SetKey((KeyCode)keyCode, false);
		Host.Step();
		Host.Run(0.6f);
	}

	// The wizard as the player opens it, by the settings page's "ControllerSetup" button: a button
	// on the second pad picks it, each input is bound in turn, the stick only once it is back in
	// the middle, and the bindings are saved. After a restart they are read back and the ride follows them.
	[Fact]
	public void PadSetupBindsSavesAndDrivesTheRide()
	{
		World.New();
		PlayerMain player;
		MainSettings menu = Menu(out player);
		World.MenuTap("SettingsPannel/Scroller/ControllerSetup", 0f);
		Assert.False(menu.enabled);
		ControllerSetup setup = GameObject.Find("ControllerSetupWindow(Clone)").GetComponent<ControllerSetup>();
		Host.Run(1.1f);
		Assert.StartsWith("PRESS ANY BUTTON TO START", setup.infoText.text);

		Release(373);
		Assert.Equal(1, player.currentPlayer.playerSystemSettings.joyNum);
		Assert.Equal("Press button for: ShiftLeft", setup.infoText.text);
		Assert.Equal(Color.red, GameObject.Find("buttonShiftLeft").renderer.material.color);
		Release(355);
		Assert.Equal("Press button for: ShiftLeft", setup.infoText.text);
		Release(372);
		Assert.Equal(Color.green, GameObject.Find("buttonShiftLeft").renderer.material.color);
		Release(371);
		Release(376);
		Assert.Equal("Move joystick direction for: Throttle", setup.infoText.text);
		Input.SetAxis("Joystick1_Hor", -0.9f);
		Host.Run(0.5f);
		Assert.Equal("getAxis", setup.recState);
		Input.SetAxis("Joystick1_Hor", 0f);
		Host.Step();
		Assert.Equal("CONTROLLER SETUP\nDONE", setup.infoText.text);
		Input.SetAxis("Joystick1_Hor", 0.6f);
		Assert.Equal(0.6f, SInput.GetAxis("Joystick_Throttle"));
		Assert.Equal("button;372", Settings.ReadString("Player1ShiftLeft"));
		Assert.Equal("axis;1;0", Settings.ReadString("Player1Throttle"));
		Host.Run(2.1f);
		Assert.Equal("Settings1", menu.menuState);
		Assert.True(menu.enabled);
		Assert.False(setup);

		// The input type chosen in the settings; the profile is written before a level is loaded.
		player.currentPlayer.playerSystemSettings.inputType = 2;
		player.WritePlayerStats();
		string file = Path.Combine(Application.persistentDataPath, "settings.cbs");
		File.Copy(file, Path.Combine(World.New(), "settings.cbs"));
		Input.SetJoystickNames("Pad A", "Pad B");
		World.Level lv = World.LevelScene(1, 0, l => l.player.playerInput = Inputs());
		World.Tap(lv.startScreen.transform.Find("StartRound").gameObject);
		Host.Run(1.3f);
		Assert.Equal(2, Controller.inputType);
		Assert.Equal("371", lv.player.playerInput[1].linkedKeyCode);

		Input.SetAxis("Joystick1_Hor", 0.6f);
		Host.Step();
		Assert.Equal(9f, MineCartEngine.enginePower, 3);
		Input.SetKey((KeyCode)372, true);
		Host.Step();
		Assert.True(lv.engine.miner.animation.IsPlaying("LookLeft"));
		Input.SetKey((KeyCode)376, true);
		Host.Step();
		Assert.True(GameMain.booster);
	}

	// With no pad button for 7 s the wizard cancels itself and the saved bindings come back.
	[Fact]
	public void PadSetupCancelsAfterSevenSecondsAndKeepsTheSavedBindings()
	{
		World.New();
		PlayerMain player;
		MainSettings menu = Menu(out player);
		foreach (string key in new[] { "ShiftLeft", "ShiftRight", "Booster" }) Settings.WriteString("Player1" + key, "button;35" + key.Length);
		Settings.WriteString("Player1Throttle", "axis;0;1");
		World.MenuTap("SettingsPannel/Scroller/ControllerSetup", 0f);
		ControllerSetup setup = GameObject.Find("ControllerSetupWindow(Clone)").GetComponent<ControllerSetup>();
		Host.Run(1.1f);
		Assert.Null(SInput.KeyGet("Joystick_ShiftLeft"));
		Host.Run(6.5f);
		Assert.Contains("auto cancel in 0 sec.", setup.infoText.text);
		Host.Run(0.6f);
		Assert.Equal("CONTROLLER SETUP\nCANCELLED", setup.infoText.text);
		Assert.Equal(359, SInput.KeyGet("Joystick_ShiftLeft").code);
		Input.SetAxis("Joystick0_Ver", -1f);
		Assert.Equal(-1f, SInput.GetAxis("Joystick_Throttle"));
		Host.Run(2.1f);
		Assert.True(menu.enabled);
		Assert.False(setup);
	}
}
