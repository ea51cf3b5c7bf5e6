using System.IO;
using System.Linq;
using UnityEngine;

// The menu scene (build scene 1, "MainMenu"; its LevelSettings say level 0) with what GameMain.Start
// and PlayerMain find there. Menu jobs add their own objects to it.
public static partial class World
{
	// The pad inputs the Controller reads as "Joystick_<name>", with the scene's default bindings.
	public static readonly string[] PadInputs = { "ShiftLeft", "ShiftRight", "Throttle", "Booster", "TimeStretcher", "GoldMagnet", "Camera", "StartButton", "InventoryButton" };

	// Builds the menu scene as loaded by index 1; its Start methods run on the next Host.Step().
	public static GameMain MenuScene()
	{
		if (Host.sceneNames.Count == 0) Host.sceneNames.AddRange(new[] { "Boot", "MainMenu" });
		Application.loadedLevel = 1;
		Application.loadedLevelName = "MainMenu";
		GameObject system = Make("SYSTEM", typeof(Settings), typeof(PlayerMain), typeof(GameMain), typeof(GuiPointer));
		Make("SYSTEM/CamPositioner/Main Camera", typeof(Camera)).tag = "MainCamera";
		Make("SYSTEM/CamPositioner/Main Camera/ScreenFader", typeof(MeshRenderer), typeof(FadeInOut));
		Make("SYSTEM/CamPositioner/Main Camera/GuiPointer");
		Make("SCENE/00LevelSettings", typeof(LevelSettings));
		for (int i = 1; i < 5; i++) Make("ProfilesMenu/ProfileButton" + i + "/ActiveProfile" + i, typeof(MeshRenderer));

		var player = system.GetComponent<PlayerMain>();
		player.playerInput = PadInputs.Select((n, i) => n == "Throttle"
			? new InputTypes { inputName = n, inputType = "axis", linkedKeyCode = "0", linkedAxis = "1" }
			: new InputTypes { inputName = n, inputType = "button", linkedKeyCode = (350 + i).ToString(), linkedAxis = "" }).ToArray();
		player.minesPlayerLevelTimes = LevelTimes();
		player.indusPlayerLevelTimes = LevelTimes();
		player.templePlayerLevelTimes = LevelTimes();
		player.bonusPlayerLevelTimes = LevelTimes();
		player.confirmDifficulty = Host.MakePrefab(Make("ConfirmDifficulty/Question", typeof(MeshRenderer), typeof(TextMesh)).transform.parent);

		var main = system.GetComponent<GameMain>();
		main.AdserverObject = Make("AdServer", typeof(AdServer));
		return main;
	}

	// A new start of the player that finds the save folder of an earlier run.
	public static void NextRun(string dir)
	{
		Directory.Delete(New());
		Application.persistentDataPath = dir;
	}
}
