using UnityEngine;

// Scene-building for the language jobs: the menu objects GameMain.Start and the flag carousel find.
public static partial class World
{
	// The menu scene's SYSTEM (Settings, PlayerMain, GameMain), its camera at z = 2 (where the
	// carousel runs), the level settings of level 0 and the profile inventory with its 13 texts.
	public static ProfilesInventory Menu()
	{
		Make("SYSTEM", typeof(Settings), typeof(PlayerMain), typeof(GameMain));
		GameObject cam = Make("SYSTEM/CamPositioner/Main Camera", typeof(Camera));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0f, 0f, 2f);
		Make("SYSTEM/CamPositioner/Main Camera/ScreenFader", typeof(MeshRenderer), typeof(FadeInOut));
		Make("SCENE/00LevelSettings", typeof(LevelSettings));
		Make("ProfilesMenu/ChooseProfile", typeof(TextMesh));
		ProfilesInventory inv = Add<ProfilesInventory>("ProfilesMenu/ProfilesSettingsMenu/ProfilesInventory");
		inv.invText = new TextMesh[13];
		for (int i = 0; i < 13; i++) inv.invText[i] = Add<TextMesh>("ProfilesMenu/ProfilesSettingsMenu/ProfilesInventory/Text" + i);
		return inv;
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
}
