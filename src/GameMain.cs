/*
 * Runs a level's game loop and the menu scene's startup. Start reads scene and player settings and
 * then branches: a playable level (thisLevel not 0) sets up the HUD, while the menu scene disables
 * Update and decides once per session whether ads are shown. Update advances the HUD and the
 * booster, gold magnet and time-stretch countdowns that Booster, StartGoldMagnet and TimeStretch
 * begin. Death, round end and exit pass through ResetPlayer and LoadMain. Public statics share
 * state across scenes, and the static Text and GuiPosition forward to the instance that Start
 * stores in _This, so they need Start to have run.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class GameMain : MonoBehaviour
{
	/// <summary>
	/// While true, Update blanks the HUD texts and no power-up timer or main timer advances. Start,
	/// PlayerDead, RoundFinish and LoadMain set it; Pause and CheckJoyStick2 also write it.
	/// </summary>
	[NonSerialized]
	public static bool gamePaused = true;

	[NonSerialized]
	public static string returnfromplaying = "MainMenu";

	/// <summary>
	/// Seconds of play, shown as m:ss by Update. ResetPlayer resumes counting only when this is
	/// already above zero.
	/// </summary>
	[NonSerialized]
	public static float mainTimer;

	/// <summary>
	/// Set true when a game scene starts and cleared by any death in PlayerDead.
	/// </summary>
	[NonSerialized]
	public static bool perfectRound = true;

	[NonSerialized]
	public static int[] poptextCount = new int[2];

	[NonSerialized]
	public static string currentProfile = "Player1";

	[NonSerialized]
	public static bool freeVersion = true;

	/// <summary>
	/// Overwritten by SetQualityLevel from the chosen qualitySet entry.
	/// </summary>
	[NonSerialized]
	public static int detailSetting = 3;

	[NonSerialized]
	public static bool chaseMode;

	[NonSerialized]
	public static bool movieMode;

	[NonSerialized]
	public static bool runMainTimer;

	[NonSerialized]
	public static bool playerDead;

	[NonSerialized]
	public static bool springJumping;

	[NonSerialized]
	public static bool demoMode;

	[NonSerialized]
	public static bool tutorialMode;

	/// <summary>
	/// Copied from SCENE/00LevelSettings in Start; 0 marks the menu scene and any other value a
	/// playable level.
	/// </summary>
	[NonSerialized]
	public static int thisLevel;

	[NonSerialized]
	public static int thisTheme;

	/// <summary>
	/// Static, so it survives scene loads: boot setup and the genuine check block in Start run at
	/// most once per process.
	/// </summary>
	[NonSerialized]
	public static bool booted;

	[NonSerialized]
	public static string gameLanguage = "English";

	/// <summary>
	/// Holds IniData entries parsed by ReadLanguageFile; ReadLine scans it in order and returns the
	/// first matching key.
	/// </summary>
	[NonSerialized]
	public static UnityScript.Lang.Array langArray = new UnityScript.Lang.Array();

	/// <summary>
	/// Flipped by every SpawnIcon call so that consecutive icons alternate between z = 0.15 and z =
	/// -0.15.
	/// </summary>
	[NonSerialized]
	public static bool iconLeft;

	[NonSerialized]
	public static bool activeGameScene;

	[NonSerialized]
	public static bool enableConsole;

	/// <summary>
	/// Chooses when UnLoadTest unloads unused assets: 0 in game scenes only, 1 in the menu scene
	/// only, 2 in every scene, any negative value never; other positive values do nothing.
	/// </summary>
	[NonSerialized]
	public static int unloadAssetsTest = 2;

	[NonSerialized]
	public static bool adsEnabled;

	[NonSerialized]
	public static bool booster;

	[NonSerialized]
	public static bool isTV;

	[NonSerialized]
	public static VR VrMode = VR.Disabled;

	[NonSerialized]
	public static bool VrEnabled;

	/// <summary>
	/// Localized text for the key "left", set by SetLanguage and placed after the remaining count
	/// on each spawned inventory icon.
	/// </summary>
	[NonSerialized]
	public static string _left;

	[NonSerialized]
	private static int adEvents;

	[NonSerialized]
	private static float adPeriod;

	/// <summary>
	/// The GameMain whose Start ran last; the static Text and the GuiPosition path both call
	/// through it.
	/// </summary>
	[NonSerialized]
	private static GameMain _This;

	public TextAsset mainLangText;

	public levelSettings currentLevelSettings = new levelSettings();

	/// <summary>
	/// Seconds left on the booster, set to 10 when one is used; its bar scale is this value divided
	/// by 10.
	/// </summary>
	public float boosterTimer;

	/// <summary>
	/// Seconds left on the gold magnet, set to 15 when used; its bar scale is this value divided by
	/// 15.
	/// </summary>
	public float magnetTimer;

	/// <summary>
	/// Seconds left on the time stretch, set to 10 when used; the final second is spent ramping
	/// time back to normal.
	/// </summary>
	public float stretchTimer;

	public Transform roundFinisher;

	public GameObject goldMagnet;

	public Transform speedo;

	public int gameType;

	public bool runtimer;

	public TextMesh[] infoText;

	public Transform magneticon;

	public Transform magnettimerbar;

	public Transform boostericon;

	public Transform boostertimerbar;

	public Transform timestretchicon;

	public Transform timestretchbar;

	public Transform helmeticon;

	public Transform loadingScreen;

	public Transform gameoverScreen;

	public Transform showInventory;

	public Transform activator;

	public Transform confirmExit;

	public PopText message1;

	public PopText message2;

	private PlayerMain playerMain;

	private string text;

	private int kmh;

	private Transform instance;

	private bool magnet;

	private bool timestretch;

	private int activeTimer;

	private int displayTimer;

	private FadeInOut fader;

	/// <summary>
	/// Stack of menu names; the last entry is the active menu that SetGuiState hands to GuiPointer.
	/// </summary>
	public UnityScript.Lang.Array guiPos = new UnityScript.Lang.Array();

	/// <summary>
	/// Counts back presses that closed the exit dialog in the menu scene; once it is 1 or more, the
	/// next back press on an open dialog calls Interface.CheckForQuit.
	/// </summary>
	private int backHits;

	public string[] guiState;

	public qualitySet[] qualityLevel;

	public bool showingAd;

	public GameObject AdserverObject;

	public VR VrOverride = VR.Disabled;

	/// <summary>
	/// Lets the closing tick sound of a time stretch play once; TimeStretch re-arms it.
	/// </summary>
	private bool tickTack = true;

	private bool wait;

	public virtual void Awake()
	{
		// Awake runs before any Start, so the inspector's VR choice is in the static VrMode before
		// other scripts start.
		VrMode = VrOverride;
	}

	public virtual void Start()
	{
		activeGameScene = false;
		// Every later step relies on playerMain, so the scene must have a SYSTEM object with a
		// PlayerMain component.
		playerMain = (PlayerMain)GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain));
		// Stored before SetLanguage and the rest of setup so that static Text and GuiPosition
		// calls reach this instance.
		_This = this;
		currentProfile = playerMain.GetCurrentProfile();
		playerMain.ReadPlayerStats();
		fader = (FadeInOut)GameObject.Find("SYSTEM/CamPositioner/Main Camera/ScreenFader").GetComponent(typeof(FadeInOut));
		playerDead = false;
		gamePaused = true;
		runMainTimer = false;
		thisLevel = ((LevelSettings)GameObject.Find("SCENE/00LevelSettings").GetComponent(typeof(LevelSettings))).thisLevel;
		thisTheme = ((LevelSettings)GameObject.Find("SCENE/00LevelSettings").GetComponent(typeof(LevelSettings))).thisTheme;
		// Loads the language table before any localized text is read, including the "left" word
		// for icons.
		SetLanguage();
		if (thisLevel != 0)
		{
			activeGameScene = true;
		}
		if (activeGameScene)
		{
			enabled = true;
			returnfromplaying = string.Empty;
			perfectRound = true;
			mainTimer = 0f;
			// Demo and tutorial runs keep the accelerometer off and skip ResetPlayer, so they
			// never have their input type restored from player settings.
			if (demoMode || tutorialMode)
			{
				Controller.accEnabled = false;
			}
			else
			{
				Controller.accEnabled = playerMain.currentPlayer.playerSystemSettings.useAccelerometer;
				StartCoroutine_Auto(ResetPlayer());
			}
			Controller.menuInput = true;
			boostertimerbar = GameObject.Find("SYSTEM/TimersAndTabButtons/TabShifter/BoosterTimer").transform;
			timestretchbar = GameObject.Find("SYSTEM/TimersAndTabButtons/TabShifter/TimeStretchTimer").transform;
			magnettimerbar = GameObject.Find("SYSTEM/TimersAndTabButtons/TabShifter/GoldMagnetTimer").transform;
			// buttonsSize and leverSize are uniform scale factors applied to all three axes of the
			// on-screen controls.
			float size = playerMain.currentPlayer.playerSystemSettings.buttonsSize;
			GameObject.Find("SYSTEM/GuiButtons/arrowkeys").transform.localScale = new Vector3(size, size, size);
			size = playerMain.currentPlayer.playerSystemSettings.leverSize;
			GameObject.Find("SYSTEM/GuiButtons/lever").transform.localScale = new Vector3(size, size, size);
			// infoText[3] is the speed readout that Update fills in km/h.
			infoText[3].renderer.material.color = Color.yellow;
			// The saved quality setting is used as an index into qualityLevel, so it must lie
			// within that array.
			SetQualityLevel(playerMain.currentPlayer.playerSystemSettings.qualitySetting);
			if (demoMode)
			{
				// Loads a prefab named after the scene plus "Demo"; a scene "Mine1" would load
				// "Mine1Demo" from Resources.
				UnityEngine.Object.Instantiate(Resources.Load(string.Empty + Application.loadedLevelName + "Demo"));
			}
		}
		else
		{
			// Disabling the component stops Update in the menu scene, where the HUD objects it
			// writes are not set up.
			enabled = false;
			// Always true here, since activeGameScene is false only when thisLevel is 0.
			if (thisLevel == 0)
			{
				if (!booted)
				{
					booted = true;
					StartCoroutine_Auto(BootSetUp());
					bool actChecked = Settings.ReadBoolean("actChecked");
					// The persisted actChecked flag makes the genuine check run only once per
					// install. Its stored result then decides adsEnabled below, in this session too.
					if (!actChecked && Application.genuineCheckAvailable)
					{
						if (Application.genuine)
						{
							// Logs the device report only on the first successful check, before
							// the result is saved.
							FirstBoot();
							Settings.WriteBoolean("actChecked", true);
							Settings.WriteBoolean("genuine", true);
							Settings.Save();
							if (freeVersion)
							{
								adsEnabled = true;
							}
							else
							{
								adsEnabled = false;
							}
						}
						else
						{
							adsEnabled = true;
							Settings.WriteBoolean("genuine", false);
							Settings.WriteBoolean("actChecked", true);
							Settings.Save();
						}
					}
				}
				// Runs on every menu-scene Start: a stored failed check means ads; a passed check
				// means ads only in the free version.
				if (!Settings.ReadBoolean("genuine"))
				{
					adsEnabled = true;
					Debug.Log("Genuine check failed.");
				}
				else if (freeVersion)
				{
					adsEnabled = true;
				}
				else
				{
					adsEnabled = false;
				}
			}
		}
		// Runs last, after the scene's objects have been created and looked up.
		UnLoadTest();
	}

	public virtual void Update()
	{
		if (!gamePaused)
		{
			if (runMainTimer)
			{
				mainTimer += Time.deltaTime;
			}
			infoText[0].text = string.Empty + SecondsToDisplayTime(mainTimer);
			infoText[1].text = string.Empty + playerMain.currentLevel.gold;
			// 3.6 converts m/s to km/h, so a cart speed of 10 shows as 36; the cast drops the
			// fraction.
			kmh = (int)(3.6f * MineCartEngine.speed);
			infoText[3].text = string.Empty + kmh;
			Quaternion localRotation = speedo.localRotation;
			// The needle turns one degree per km/h about its x axis, so 95 km/h turns it to -95
			// degrees.
			localRotation.eulerAngles = new Vector3(-kmh, 0f, 270f);
			speedo.localRotation = localRotation;
			if (booster)
			{
				boosterTimer -= Time.deltaTime;
				Vector3 localScale = boostertimerbar.localScale;
				localScale.y = boosterTimer / 10f;
				boostertimerbar.localScale = localScale;
				// For the first two seconds (timer 10 down to 8) engine power is forced to 30 and
				// the limit to 95 on each frame; at zero the limit drops back to the default 56.
				if (boosterTimer <= 8f)
				{
					if (boosterTimer <= 0f)
					{
						GameObject.Find("SYSTEM/TimersAndTabButtons/TabShifter/Gui_interface_Booster").transform.renderer.enabled = false;
						MineCartEngine.speedLimit = 56;
						Vector3 localScale2 = boostertimerbar.localScale;
						localScale2.y = 0;
						boostertimerbar.localScale = localScale2;
						booster = false;
					}
				}
				else
				{
					MineCartEngine.enginePower = 30;
					MineCartEngine.speedLimit = 95;
				}
			}
			if (magnet)
			{
				magnetTimer -= Time.deltaTime;
				Vector3 localScale3 = magnettimerbar.localScale;
				localScale3.y = magnetTimer / 15f;
				magnettimerbar.localScale = localScale3;
				if (magnetTimer <= 0f)
				{
					GameObject.Find("SYSTEM/TimersAndTabButtons/TabShifter/Gui_interface_GoldMagnet").transform.renderer.enabled = false;
					// Ends the magnet through the "GoldMagnet(Clone)" object that StartGoldMagnet
					// instantiates, so that object must still exist.
					StartCoroutine_Auto(((GoldMagnet)GameObject.Find("GoldMagnet(Clone)").transform.GetComponent(typeof(GoldMagnet))).EndMagnet());
					Vector3 localScale4 = magnettimerbar.localScale;
					localScale4.y = 0;
					magnettimerbar.localScale = localScale4;
					magnet = false;
				}
			}
			if (timestretch)
			{
				// During a spring jump the physics step stays at 0.02 s; otherwise it scales with
				// timeScale to keep 50 steps per game second, e.g. timeScale 0.5 gives 0.01 s.
				if (springJumping)
				{
					Time.fixedDeltaTime = 0.02f;
				}
				else
				{
					Time.fixedDeltaTime = Time.timeScale / 50f;
				}
				Vector3 localScale5 = timestretchbar.localScale;
				localScale5.y = stretchTimer / 10f;
				timestretchbar.localScale = localScale5;
				// While time remains, each frame lowers timeScale by 0.2 times the frame's delta,
				// and once it is at or below 0.5 it is pinned to 0.5.
				if (stretchTimer > 0f)
				{
					stretchTimer -= Time.deltaTime;
					if (Time.timeScale <= 0.5f)
					{
						Time.timeScale = 0.5f;
					}
					else
					{
						Time.timeScale -= 0.2f * Time.deltaTime;
					}
				}
				// In the last second this ramp-up runs in the same frame as the slow-down above;
				// timeScale rises by 0.3 times the delta until it passes 0.9, then it snaps to 1
				// and the effect ends.
				if (stretchTimer <= 1f)
				{
					Time.timeScale += 0.3f * Time.deltaTime;
					if (Time.timeScale > 0.9f)
					{
						Time.fixedDeltaTime = 0.02f;
						Time.timeScale = 1f;
						Vector3 localScale6 = timestretchbar.localScale;
						localScale6.y = 0;
						timestretchbar.localScale = localScale6;
						timestretch = false;
						GameObject.Find("SYSTEM/TimersAndTabButtons/TabShifter/Gui_interface_TimeStretcher").transform.renderer.enabled = false;
						((SoundFX)GameObject.Find("MineCart/SoundFX").GetComponent(typeof(SoundFX))).enabled = false;
					}
					// Plays sound 20 once when the ramp back to normal speed begins.
					if (tickTack)
					{
						tickTack = false;
						SoundFX.io(20, 1f);
					}
				}
			}
		}
		else
		{
			// The speed readout infoText[3] is not cleared, so it keeps its last value while
			// paused.
			infoText[0].text = string.Empty;
			infoText[1].text = string.Empty;
			infoText[2].text = string.Empty;
		}
	}

	public virtual void Booster()
	{
		// Using a booster while one runs consumes nothing and plays sound 21.
		if (!booster)
		{
			// Level inventory is spent before player inventory; if both are zero the call does
			// nothing.
			if (playerMain.currentLevel.inventory.booster > 0)
			{
				playerMain.currentLevel.inventory.booster = playerMain.currentLevel.inventory.booster - 1;
				GameObject.Find("SYSTEM/TimersAndTabButtons/TabShifter/Gui_interface_Booster").transform.renderer.enabled = true;
				boosterTimer = 10f;
				booster = true;
				MineCartEngine.speedLimit = 95;
				Vector3 localScale = boostertimerbar.localScale;
				localScale.y = 1;
				boostertimerbar.localScale = localScale;
				// The count shown is the combined total after spending, e.g. level 1 and player 2
				// shows 2.
				SpawnIcon(4, 7, 0, 0, playerMain.currentLevel.inventory.booster + playerMain.currentPlayer.inventory.booster);
				Burst();
			}
			else if (playerMain.currentPlayer.inventory.booster > 0)
			{
				playerMain.currentPlayer.inventory.booster = playerMain.currentPlayer.inventory.booster - 1;
				GameObject.Find("SYSTEM/TimersAndTabButtons/TabShifter/Gui_interface_Booster").transform.renderer.enabled = true;
				boosterTimer = 10f;
				booster = true;
				MineCartEngine.speedLimit = 95;
				Vector3 localScale2 = boostertimerbar.localScale;
				localScale2.y = 1;
				boostertimerbar.localScale = localScale2;
				SpawnIcon(4, 7, 0, 0, playerMain.currentLevel.inventory.booster + playerMain.currentPlayer.inventory.booster);
				Burst();
			}
		}
		else
		{
			SoundFX.io(21, 1f);
		}
	}

	public virtual void Burst()
	{
		// Looks for CartCam1 under SYSTEM first and then at the scene root; one of them must
		// exist.
		if (GameObject.Find("SYSTEM/CartCam1"))
		{
			StartCoroutine_Auto(((CamZoom)GameObject.Find("SYSTEM/CartCam1").GetComponent(typeof(CamZoom))).BoosterCamEffect());
		}
		else
		{
			StartCoroutine_Auto(((CamZoom)GameObject.Find("CartCam1").GetComponent(typeof(CamZoom))).BoosterCamEffect());
		}
	}

	public virtual void StartGoldMagnet()
	{
		if (!magnet)
		{
			if (playerMain.currentLevel.inventory.goldmagnet > 0)
			{
				playerMain.currentLevel.inventory.goldmagnet = playerMain.currentLevel.inventory.goldmagnet - 1;
				// The magnet prefab appears at this object's position; Update later ends it with
				// EndMagnet when magnetTimer reaches zero.
				UnityEngine.Object.Instantiate(goldMagnet, transform.position, transform.rotation);
				GameObject.Find("SYSTEM/TimersAndTabButtons/TabShifter/Gui_interface_GoldMagnet").transform.renderer.enabled = true;
				magnetTimer = 15f;
				magnet = true;
				Vector3 localScale = magnettimerbar.localScale;
				localScale.y = 1;
				magnettimerbar.localScale = localScale;
				SpawnIcon(3, 0, 0, 0, playerMain.currentLevel.inventory.goldmagnet + playerMain.currentPlayer.inventory.goldmagnet);
			}
			else if (playerMain.currentPlayer.inventory.goldmagnet > 0)
			{
				playerMain.currentPlayer.inventory.goldmagnet = playerMain.currentPlayer.inventory.goldmagnet - 1;
				UnityEngine.Object.Instantiate(goldMagnet, transform.position, transform.rotation);
				GameObject.Find("SYSTEM/TimersAndTabButtons/TabShifter/Gui_interface_GoldMagnet").transform.renderer.enabled = true;
				magnetTimer = 15f;
				magnet = true;
				Vector3 localScale2 = magnettimerbar.localScale;
				localScale2.y = 1;
				magnettimerbar.localScale = localScale2;
				SpawnIcon(3, 0, 0, 0, playerMain.currentLevel.inventory.goldmagnet + playerMain.currentPlayer.inventory.goldmagnet);
			}
		}
		else
		{
			SoundFX.io(21, 1f);
		}
	}

	public virtual void TimeStretch()
	{
		if (!timestretch)
		{
			// Either inventory branch only sets the flag, and the shared setup below runs once for
			// both.
			if (playerMain.currentLevel.inventory.timeStretch > 0)
			{
				playerMain.currentLevel.inventory.timeStretch = playerMain.currentLevel.inventory.timeStretch - 1;
				timestretch = true;
			}
			else if (playerMain.currentPlayer.inventory.timeStretch > 0)
			{
				playerMain.currentPlayer.inventory.timeStretch = playerMain.currentPlayer.inventory.timeStretch - 1;
				timestretch = true;
			}
			if (timestretch)
			{
				GameObject.Find("SYSTEM/TimersAndTabButtons/TabShifter/Gui_interface_TimeStretcher").transform.renderer.enabled = true;
				stretchTimer = 10f;
				Vector3 localScale = timestretchbar.localScale;
				localScale.y = 1;
				timestretchbar.localScale = localScale;
				SpawnIcon(5, 20, 0, 0, playerMain.currentLevel.inventory.timeStretch + playerMain.currentPlayer.inventory.timeStretch);
				((SoundFX)GameObject.Find("MineCart/SoundFX").GetComponent(typeof(SoundFX))).enabled = true;
				tickTack = true;
			}
		}
		else
		{
			SoundFX.io(21, 1f);
		}
	}

	public virtual void SpawnIcon(int icon, int sound, int effect, int effect2, int leftamount)
	{
		iconLeft = !iconLeft;
		// Icons spawn at a fixed point, offset to one side or the other by iconLeft.
		Vector3 position = (iconLeft ? new Vector3(0.5f, 32.55f, 0.15f) : new Vector3(0.5f, 32.55f, -0.15f));
		// Icon codes are 0 helmet, 3 magnet, 4 booster and 5 time stretch.
		if (icon == 0)
		{
			instance = (Transform)UnityEngine.Object.Instantiate(helmeticon, position, Quaternion.Euler(0f, 0f, 0f));
		}
		else if (icon == 3)
		{
			instance = (Transform)UnityEngine.Object.Instantiate(magneticon, position, Quaternion.Euler(0f, 0f, 0f));
		}
		else if (icon == 4)
		{
			instance = (Transform)UnityEngine.Object.Instantiate(boostericon, position, Quaternion.Euler(0f, 0f, 0f));
		}
		else if (icon == 5)
		{
			instance = (Transform)UnityEngine.Object.Instantiate(timestretchicon, position, Quaternion.Euler(0f, 0f, 0f));
		}
		if (icon > -1)
		{
			((InventoryIconPopUp)instance.GetComponent(typeof(InventoryIconPopUp))).SetText(string.Empty + leftamount + " " + _left);
		}
		// A sound of 0 means no sound, as PlayerDead passes for the helmet icon.
		if (sound != 0)
		{
			SoundFX.io(sound, 1f);
		}
	}

	public virtual void PlayerDead()
	{
		// Passed to ResetCart as an int, so the cart waits with a value of 2.
		float time = 2.1f;
		// playerDead blocks repeated calls; this method only sets it and never clears it.
		if (!playerDead)
		{
			playerDead = true;
			gamePaused = true;
			runMainTimer = false;
			StartCoroutine_Auto(ResetPlayer());
			// Asks for an ad only when the combined lives before this death exceed 2, e.g. 2 + 1 =
			// 3 shows one but 1 + 1 does not.
			if (playerMain.currentLevel.lifes + playerMain.currentPlayer.lifes > 2)
			{
				AdEvent(2);
			}
			perfectRound = false;
			// Level lives are spent before player lives; in demo or tutorial no life is spent, the
			// cart is not reset and no game over follows.
			if (playerMain.currentLevel.lifes > 0)
			{
				if (!demoMode && !tutorialMode)
				{
					playerMain.currentLevel.lifes = playerMain.currentLevel.lifes - 1;
					SpawnIcon(0, 0, 0, 0, playerMain.currentLevel.lifes + playerMain.currentPlayer.lifes);
					((FadeInOut)GameObject.Find("SYSTEM/CamPositioner/Main Camera/ScreenFader").GetComponent(typeof(FadeInOut))).FadeOut(1f);
					StartCoroutine_Auto(((MineCartEngine)GameObject.Find("MineCart").GetComponent(typeof(MineCartEngine))).ResetCart((int)time));
				}
			}
			else if (playerMain.currentPlayer.lifes > 0)
			{
				if (!demoMode && !tutorialMode)
				{
					playerMain.currentPlayer.lifes = playerMain.currentPlayer.lifes - 1;
					SpawnIcon(0, 0, 0, 0, playerMain.currentLevel.lifes + playerMain.currentPlayer.lifes);
					((FadeInOut)GameObject.Find("SYSTEM/CamPositioner/Main Camera/ScreenFader").GetComponent(typeof(FadeInOut))).FadeOut(1f);
					StartCoroutine_Auto(((MineCartEngine)GameObject.Find("MineCart").GetComponent(typeof(MineCartEngine))).ResetCart((int)time));
				}
			}
			else if (!demoMode && !tutorialMode)
			{
				StartCoroutine_Auto(PlayerGameOver());
			}
		}
	}

	public virtual IEnumerator ResetPlayer()
	{
		// An input type of -1 blocks player input for the two-second wait below.
		Controller.inputType = -1;
		stretchTimer = 0f;
		magnetTimer = 0f;
		boosterTimer = 0f;
		// Undoes any time stretch and booster: normal time, the 0.02 s physics step and the
		// default speed limit of 56.
		Time.timeScale = 1f;
		Time.fixedDeltaTime = 0.02f;
		MineCartEngine.speedLimit = 56;
		chaseMode = false;
		movieMode = false;
		// WaitForSeconds follows scaled time, which was set back to 1 just above.
		yield return new WaitForSeconds(2f);
		Input.ResetInputAxes();
		if (mainTimer > 0f)
		{
			runMainTimer = true;
		}
		if (!demoMode && !tutorialMode)
		{
			Controller.inputType = playerMain.currentPlayer.playerSystemSettings.inputType;
			Controller.accEnabled = playerMain.currentPlayer.playerSystemSettings.useAccelerometer;
		}
	}

	public virtual IEnumerator PlayerGameOver()
	{
		// Shows the game-over screen for two seconds before returning to the main menu.
		UnityEngine.Object.Instantiate(gameoverScreen, new Vector3(0.5f, 31.63f, 0f), Quaternion.Euler(0f, 0f, 0f));
		yield return new WaitForSeconds(2f);
		StartCoroutine_Auto(LoadMain());
	}

	public virtual IEnumerator RoundFinish()
	{
		runMainTimer = false;
		StartCoroutine_Auto(ResetPlayer());
		SoundFX.io(14, 1f);
		// The HUD keeps running for half a second before the pause, then the round finisher
		// appears two seconds later.
		yield return new WaitForSeconds(0.5f);
		gamePaused = true;
		yield return new WaitForSeconds(2f);
		UnityEngine.Object.Instantiate(roundFinisher, transform.position, transform.rotation);
	}

	public virtual void Pause(bool setpause, float delay)
	{
		gamePaused = setpause;
	}

	public virtual void TakeSnapShot()
	{
		string filename = "F:/ScreenShot.png";
		// A super-size of 10 captures at ten times the screen resolution.
		int superSize = 10;
		Application.CaptureScreenshot(filename, superSize);
	}

	public virtual IEnumerator LoadMain()
	{
		// Only normal play saves stats; demo and tutorial flags are cleared instead so the next
		// level starts in normal mode.
		if (!demoMode && !tutorialMode)
		{
			playerMain.WritePlayerStats();
		}
		else
		{
			demoMode = false;
			tutorialMode = false;
		}
		gamePaused = true;
		StartCoroutine_Auto(ResetPlayer());
		// The one-second fade matches the wait before the scene load.
		fader.FadeOut(1f);
		yield return new WaitForSeconds(1f);
		Application.LoadLevel("MainMenu");
	}

	public virtual void PopInventory()
	{
		// Acts as a toggle: an open inventory panel slides down with input blocked, and otherwise
		// a new panel is created.
		if ((bool)GameObject.Find("ShowInventory(Clone)"))
		{
			Controller.inputType = -1;
			ShowInventory showInventory = (ShowInventory)GameObject.Find("ShowInventory(Clone)").GetComponent(typeof(ShowInventory));
			showInventory.state = "PoppingDown";
			SoundFX.io(SoundFXlist.unInventory, 1f);
			showInventory.moveSpeed = new Vector3(0f, 2f, 0f);
			((ButtonTouchAnimation)GameObject.Find("ShowInventory(Clone)/CallInventory").GetComponent(typeof(ButtonTouchAnimation))).Wobble();
		}
		else
		{
			UnityEngine.Object.Instantiate(this.showInventory, transform.position, transform.rotation);
		}
	}

	public static void Text(string msg, Color color, float duration, int priority, bool box)
	{
		_This._Text(msg, color, duration, priority, box);
	}

	public virtual void _Text(string msg, Color color, float duration, int priority, bool box)
	{
		// A priority above 0 uses message1; zero or negative uses message2.
		if (priority > 0)
		{
			message1._Text(msg, color, duration, box);
		}
		else
		{
			message2._Text(msg, color, duration, box);
		}
	}

	public virtual IEnumerator AskExit()
	{
		Transform exitInstance = null;
		// In a game scene a new dialog is created on each call. In the menu scene presses cycle:
		// show the dialog, close it and set backHits to 1, show it again, then quit check.
		if (activeGameScene)
		{
			exitInstance = (Transform)UnityEngine.Object.Instantiate(confirmExit, new Vector3(0.048f, 32.4f, 0f), transform.rotation);
			exitInstance.GetComponentInChildren<TextMesh>().text = ReadLine("sureexit");
			GuiPosition("ExitIngame", false);
		}
		else if (!GameObject.Find("ConfirmExit(Clone)"))
		{
			exitInstance = (Transform)UnityEngine.Object.Instantiate(confirmExit, new Vector3(-0.225f, 0f, 0f), transform.rotation);
			exitInstance.GetComponentInChildren<TextMesh>().text = ReadLine("sureexit");
			fader.Half(true);
			GuiPosition("ExitGame", false);
		}
		else if (backHits >= 1)
		{
			Interface.CheckForQuit();
		}
		else
		{
			backHits++;
			fader.Half(false);
			print("backHits: " + backHits);
			UnityEngine.Object.Destroy(GameObject.Find("ConfirmExit(Clone)").gameObject);
			GuiPosition("ExitGame", false);
			fader.Half(false);
		}
		// After half a second menu input and the player's input type are restored on every path.
		yield return new WaitForSeconds(0.5f);
		Controller.menuInput = true;
		Controller.inputType = playerMain.currentPlayer.playerSystemSettings.inputType;
	}

	public virtual void GuiPosition(string addPos, bool user)
	{
		_This.SetGuiState(addPos, user);
	}

	public virtual void SetGuiState(object addPos, object user)
	{
		bool backToMainMenu = false;
		// Calls with user false push any name, or pop one on "back", without the per-menu handling
		// below.
		if (!RuntimeServices.ToBool(user))
		{
			if (RuntimeServices.EqualityOperator(addPos, "back"))
			{
				try
				{
					if (guiPos.length > 0)
					{
						guiPos.RemoveAt(guiPos.length - 1);
					}
					else
					{
						backToMainMenu = true;
					}
				}
				catch (Exception)
				{
					// Only logs; unlike the user path, a failure here does not return to the main
					// menu.
					Debug.Log("SetGuiState(" + addPos + " , " + user + ")");
				}
			}
			else
			{
				guiPos.Add(addPos);
			}
			// guiState is rebuilt from the stack, and its last entry becomes GuiPointer's active
			// menu, or "MainMenu" when empty.
			guiState = (string[])guiPos.ToBuiltin(typeof(string));
			if (guiState.Length > 0)
			{
				((GuiPointer)GetComponent(typeof(GuiPointer))).activeMenu = guiState[guiState.Length - 1];
			}
			else
			{
				((GuiPointer)GetComponent(typeof(GuiPointer))).activeMenu = "MainMenu";
			}
		}
		else if (Controller.menuInput)
		{
			// User calls are ignored entirely while Controller.menuInput is false.
			if (RuntimeServices.EqualityOperator(addPos, "back"))
			{
				try
				{
					if (guiPos.length > 0)
					{
						int top = guiPos.length - 1;
						// Backing out of any top-level menu clears the whole stack and resets the
						// exit press count.
						if (RuntimeServices.EqualityOperator(guiPos[top], "PlayGame") || RuntimeServices.EqualityOperator(guiPos[top], "Settings1") || RuntimeServices.EqualityOperator(guiPos[top], "MineShop") || RuntimeServices.EqualityOperator(guiPos[top], "More") || RuntimeServices.EqualityOperator(guiPos[top], "Profiles") || RuntimeServices.EqualityOperator(guiPos[top], "Tutorial"))
						{
							backToMainMenu = true;
							guiPos.Clear();
							backHits = 0;
						}
						else if (RuntimeServices.EqualityOperator(guiPos[top], "BuySellConfirm"))
						{
							((MineShop2)GameObject.Find("MineShop2").GetComponent(typeof(MineShop2))).ResetShop();
							guiPos.RemoveAt(top);
						}
						else if (RuntimeServices.EqualityOperator(guiPos[top], "ShopSellDialog"))
						{
							((MineShop2)GameObject.Find("MineShop2").GetComponent(typeof(MineShop2))).ResetShop();
							guiPos.RemoveAt(top);
						}
						else if (RuntimeServices.EqualityOperator(guiPos[top], "LoadSelectLevel"))
						{
							((MainSettings)GameObject.Find("SettingsPannel").GetComponent(typeof(MainSettings))).menuState = "LoadSelectTheme";
							guiPos.RemoveAt(top);
						}
						else if (RuntimeServices.EqualityOperator(guiPos[top], "LevelUnlock"))
						{
							UnityEngine.Object.Destroy(GameObject.Find("Unlocker(Clone)"));
							guiPos.RemoveAt(top);
						}
						else if (RuntimeServices.EqualityOperator(guiPos[top], "UnlockOk"))
						{
							UnityEngine.Object.Destroy(GameObject.Find("Unlocker(Clone)"));
							guiPos.RemoveAt(top);
						}
						else if (RuntimeServices.EqualityOperator(guiPos[top], "Credits"))
						{
							guiPos.RemoveAt(top);
							((MainSettings)GameObject.Find("SettingsPannel").GetComponent(typeof(MainSettings))).menuState = "More";
						}
						else if (RuntimeServices.EqualityOperator(guiPos[top], "ProfileSettings"))
						{
							if ((bool)GameObject.Find("ConfirmDelete(Clone)"))
							{
								UnityEngine.Object.Destroy(GameObject.Find("ConfirmDelete(Clone)"));
							}
							// Profile names are refreshed and stats saved before returning to the
							// Profiles menu.
							playerMain.GetProfilesNames();
							playerMain.WritePlayerStats();
							((MainSettings)GameObject.Find("SettingsPannel").GetComponent(typeof(MainSettings))).menuState = "Profiles";
							guiPos.RemoveAt(top);
						}
						else if (RuntimeServices.EqualityOperator(guiPos[top], "DeleteProfile"))
						{
							if ((bool)GameObject.Find("ConfirmDelete(Clone)"))
							{
								UnityEngine.Object.Destroy(GameObject.Find("ConfirmDelete(Clone)"));
							}
							((MainSettings)GameObject.Find("SettingsPannel").GetComponent(typeof(MainSettings))).menuState = "ProfilesSettings";
							guiPos.RemoveAt(top);
						}
						else if (RuntimeServices.EqualityOperator(guiPos[top], "AskDifficulty"))
						{
							// Back is refused on the difficulty prompt: a sound plays and the
							// stack is left as is.
							SoundFX.io(21, 1f);
						}
						else if (RuntimeServices.EqualityOperator(guiPos[top], "Inventory"))
						{
							ShowInventory showInventory = (ShowInventory)GameObject.Find("ShowInventory(Clone)").GetComponent(typeof(ShowInventory));
							SoundFX.io(SoundFXlist.unInventory, 1f);
							showInventory.state = "PoppingDown";
							showInventory.moveSpeed = new Vector3(0f, 1.5f, 0f);
							guiPos.RemoveAt(top);
						}
						else
						{
							// Any top entry not handled above sends the user to the main menu.
							Debug.Log("found no back-pos @ " + guiPos.join(" / "));
							backToMainMenu = true;
						}
					}
					else
					{
						// Back with an empty stack opens the exit dialog.
						StartCoroutine_Auto(AskExit());
					}
				}
				catch (Exception)
				{
					// Any exception in the handlers, such as a failed object lookup, falls back to
					// the main menu.
					Debug.Log("SetGuiState: " + guiPos.join(" / "));
					backToMainMenu = true;
				}
			}
			else
			{
				guiPos.Add(addPos);
			}
			guiState = (string[])guiPos.ToBuiltin(typeof(string));
			if (guiState.Length > 0)
			{
				((GuiPointer)GetComponent(typeof(GuiPointer))).activeMenu = guiState[guiState.Length - 1];
			}
			else
			{
				((GuiPointer)GetComponent(typeof(GuiPointer))).activeMenu = "MainMenu";
			}
		}
		if (!backToMainMenu)
		{
			return;
		}
		// In a game scene only the settings panel clone and exit dialog are reset; the menu scene
		// also resets GuiPointer, the settings panel and the two lights.
		if (activeGameScene)
		{
			if ((bool)GameObject.Find("SettingsPannel(Clone)"))
			{
				((MainSettings)GameObject.Find("SettingsPannel(Clone)").GetComponent(typeof(MainSettings))).menuState = "MainMenu";
			}
			if ((bool)GameObject.Find("ConfirmExit(Clone)"))
			{
				UnityEngine.Object.Destroy(GameObject.Find("ConfirmExit(Clone)"));
				Debug.Log("cleared menu");
			}
		}
		else
		{
			((GuiPointer)GetComponent(typeof(GuiPointer))).activeMenu = "MainMenu";
			((MainSettings)GameObject.Find("SettingsPannel").GetComponent(typeof(MainSettings))).menuState = "MainMenu";
			GameObject.Find("MineShop2/Spotlight").GetComponent(typeof(Light)).light.enabled = false;
			GameObject.Find("DirectionalLight").GetComponent(typeof(Light)).light.enabled = true;
			if ((bool)GameObject.Find("ConfirmExit(Clone)"))
			{
				UnityEngine.Object.Destroy(GameObject.Find("ConfirmExit(Clone)"));
				Debug.Log("cleared menu");
			}
		}
		guiPos.Clear();
		backToMainMenu = false;
	}

	public virtual void FirstBoot()
	{
		string message = null;
		// Builds a multi-line device report from SystemInfo for the log.
		message = string.Empty + "Operating System: " + SystemInfo.operatingSystem + "\nDeviceType: " + SystemInfo.deviceType + "\nProcessor: " + SystemInfo.processorType + "\nCPU's: " + SystemInfo.processorCount + "\nGPU Device Vendor: " + SystemInfo.graphicsDeviceVendor + "\nGraphic Memory: " + SystemInfo.graphicsMemorySize + " MB" + "\nPixel Fillrate: " + SystemInfo.graphicsPixelFillrate + " MPix/s";
		Debug.Log(message);
	}

	public virtual void SetLanguage()
	{
		// An empty language falls back to English; the TextAsset is loaded from Resources by the
		// language name.
		if (gameLanguage == string.Empty)
		{
			gameLanguage = "English";
		}
		mainLangText = (TextAsset)Resources.Load(gameLanguage);
		ReadLanguageFile();
		_left = ReadLine("left");
	}

	public virtual string ReadLine(string key)
	{
		// A missing key yields an empty string rather than null.
		string result = string.Empty;
		foreach (object item in langArray)
		{
			IniData iniData = (IniData)item;
			if (iniData.key == key)
			{
				result = iniData.val;
				break;
			}
		}
		return result;
	}

	public virtual void ReadLanguageFile()
	{
		string[] lines = null;
		string text = null;
		int i = default(int);
		IniData iniData = null;
		int separator = default(int);
		text = mainLangText.text;
		// Empty text leaves the previous langArray unchanged.
		if (text.Length > 0)
		{
			lines = text.Split("\n"[0]);
			langArray.Clear();
			i = 0;
			while (i < lines.Length)
			{
				if (!(lines[i] == string.Empty))
				{
					// Each line is key=value split at the first '=', so "a=b=c" gives key "a" and
					// value "b=c"; '*' in a value becomes a newline.
					separator = lines[i].IndexOf("=");
					if (separator != -1)
					{
						iniData = new IniData();
						iniData.key = lines[i].Substring(0, separator);
						iniData.val = lines[i].Substring(lines[i].IndexOf("=") + 1);
						iniData.val = iniData.val.Replace("*", "\n");
						langArray.Push(iniData);
					}
					else
					{
						// Lines without '=' are skipped with a warning that gives the zero-based
						// line index.
						Debug.LogWarning("Parse error\nFile : " + gameLanguage + "\nLine : " + i);
					}
				}
				i++;
			}
		}
	}

	public virtual void AdEvent(int type)
	{
		// Sends "showAdd" with the event type to AdserverObject only when ads are enabled.
		if (adsEnabled)
		{
			AdserverObject.SendMessage("showAdd", type);
		}
	}

	public virtual string SecondsToDisplayTimeSimple(float timeInSeconds)
	{
		return Mathf.FloorToInt(timeInSeconds).ToString();
	}

	public virtual string SecondsToDisplayTime(float timeInSeconds)
	{
		// Minutes are zero-padded only from 10 up: 125.7 s gives "2:05", 630 s gives "10:30".
		int minutes = Mathf.FloorToInt(timeInSeconds / 60f);
		int seconds = Mathf.FloorToInt(timeInSeconds - (float)(minutes * 60));
		return (minutes >= 10) ? $"{minutes:00}:{seconds:00}" : $"{minutes:0}:{seconds:00}";
	}

	public virtual string SecondsToDisplayTimeFrag(float timeInSeconds)
	{
		int minutes = Mathf.FloorToInt(timeInSeconds / 60f);
		int seconds = Mathf.FloorToInt(timeInSeconds - (float)(minutes * 60));
		// Adds the fraction of a second: 65.25 s gives minutes 1, seconds 5 and "01:05.25".
		float fraction = timeInSeconds - (float)(minutes * 60) - (float)seconds;
		return $"{minutes:00}:{seconds:00}{fraction:.00}";
	}

	public static Vector3 GetTextSize(Renderer textRenderer)
	{
		// The size is taken from the renderer's world-space bounds.
		return textRenderer.bounds.size;
	}

	public virtual void UnLoadTest()
	{
		if (unloadAssetsTest > -1)
		{
			if (unloadAssetsTest == 0 && thisLevel != 0)
			{
				Resources.UnloadUnusedAssets();
			}
			else if (unloadAssetsTest == 1 && thisLevel == 0)
			{
				Resources.UnloadUnusedAssets();
			}
			else if (unloadAssetsTest == 2)
			{
				Resources.UnloadUnusedAssets();
			}
		}
		else
		{
			Debug.Log("UnloadUnusedResources: skipped! It is disabled");
		}
	}

	public virtual void CheckJoyStick2()
	{
		bool connected = false;
		try
		{
			// Indexes joystick names with the saved joyNum; an index out of range lands in the
			// catch, which pauses the game too.
			if (Input.GetJoystickNames()[playerMain.currentPlayer.playerSystemSettings.joyNum] != string.Empty)
			{
				connected = true;
			}
			else
			{
				gamePaused = true;
			}
		}
		catch (Exception)
		{
			gamePaused = true;
		}
		if (!connected)
		{
			ShowMessage.DisplayText("Joystick warning!:\nPlease check connection or try configure it\ngo to: Main menu > Settings > GamePad Setup", 2.5f, false, new Vector3(0f, -0.25f, 0.227f), 0.015f);
		}
	}

	public virtual void CheckJoystick()
	{
		bool found = false;
		// Only runs for input type 2; with no joystick it switches the in-memory settings to touch
		// input (type 1) with the accelerometer.
		if (playerMain.currentPlayer.playerSystemSettings.inputType == 2)
		{
			try
			{
				// An empty joystick list throws on index 0, which is how the catch detects no
				// joystick.
				if (Input.GetJoystickNames()[0] != null)
				{
					Debug.Log("Joystick:" + Input.GetJoystickNames()[0]);
					ShowMessage.DisplayText("Joystick: " + Input.GetJoystickNames()[0], 1, false, new Vector3(-0.135f, -0.198f, 0.227f), 0.015f);
					found = true;
				}
			}
			catch (Exception)
			{
				Debug.Log("No primary joystick found return to Touch Input");
				found = false;
			}
			if (!found)
			{
				ShowMessage.DisplayText("No primary joystick found\nreturning to Touch Input !", 3, false, new Vector3(-0.135f, -0.198f, 0.227f), 0.015f);
				playerMain.currentPlayer.playerSystemSettings.inputType = 1;
				playerMain.currentPlayer.playerSystemSettings.useAccelerometer = true;
				GameObject.Find("SYSTEM/GuiButtons/arrowkeys").transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
				Controller.accEnabled = true;
			}
		}
	}

	public virtual void SetQualityLevel(int quality)
	{
		QualitySettings.SetQualityLevel(qualityLevel[quality].unityQuality, true);
		detailSetting = qualityLevel[quality].detailSetting;
		// Applies the view distance to CartCam1 through CartCam3, all three of which must exist.
		for (int i = 1; i < 4; i++)
		{
			GameObject.Find("CartCam" + i).GetComponent(typeof(Camera)).camera.farClipPlane = qualityLevel[quality].viewDistance;
		}
		((LevelSettings)GameObject.Find("SCENE/00LevelSettings").GetComponent(typeof(LevelSettings))).SetShader(qualityLevel[quality].shader);
		RenderSettings.fog = qualityLevel[quality].fog;
		// Quality levels above 5 start fog at 250 instead of 300.
		if (quality > 5)
		{
			RenderSettings.fogStartDistance = 250f;
		}
		else
		{
			RenderSettings.fogStartDistance = 300f;
		}
		Debug.Log("Quality[" + quality + $"], Screen[{Screen.currentResolution.width}X{Screen.currentResolution.height}]\n" + "Unity Quality[" + qualityLevel[quality].unityQuality + "]\n" + "Detail Setting[" + qualityLevel[quality].detailSetting + "]\n" + "View Distance[" + qualityLevel[quality].viewDistance + "]\n" + "Fog[" + qualityLevel[quality].fog.ToString() + "]\n" + "Shader Material[" + qualityLevel[quality].shader.ToString() + "]");
	}

	public virtual IEnumerator BootSetUp()
	{
		// Waits 0.2 s, then any saved rotation other than "LandscapeLeft" gives LandscapeRight.
		yield return new WaitForSeconds(0.2f);
		if (playerMain.currentPlayer.playerSystemSettings.screenRotation == "LandscapeLeft")
		{
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
		else
		{
			Screen.orientation = ScreenOrientation.LandscapeRight;
		}
	}
}
