/*
 * Builds a strip of level tiles for one theme and lets the player scroll it by swipe or joystick.
 * Taps or button presses on tiles and on unlock-dialog buttons become level loads or gold-paid
 * unlocks. Start finds GameMain and PlayerMain on SYSTEM, spawns levelCount tiles and places the
 * strip at the last played level. Update then switches between a swiping state, which moves and
 * clamps the strip, and an idle state, which handles the object under a released pointer. The
 * unlock dialog in instance is shared by the tile tap that opens it and the confirm, cancel or OK
 * taps that follow.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class LevelSelectItem2 : MonoBehaviour
{
	/// <summary>
	/// Object hit by the latest pointer release; it is cleared at the end of each handled hit.
	/// </summary>
	private GameObject obj;

	/// <summary>
	/// Unlock dialog spawned from unlocker; the confirm, cancel and OK taps read it again, so it
	/// must exist before those taps.
	/// </summary>
	private Transform instance;

	private PlayerMain playerMain;

	private GameMain gameMain;

	private Vector3 moveLevelsDir;

	/// <summary>
	/// Share of the background shift per level, 1/levelCount, set in Start.
	/// </summary>
	private float bgShiftPart;

	/// <summary>
	/// True while the strip follows input; taps are not matched to objects while it is set.
	/// </summary>
	public bool imSwiping;

	/// <summary>
	/// Smallest per-frame swipe movement that starts scrolling.
	/// </summary>
	public float swipeTrsHold;

	public int selectedLevel;

	public Transform unlocker;

	public Vector3 unlockerPos;

	public int price;

	public Transform loadingscreen;

	/// <summary>
	/// Strip offset along z; Start sets it from the last played level and ShiftLevels nudges it.
	/// </summary>
	public float stepPos;

	public float step;

	/// <summary>
	/// Only the first element is used, as the tile prefab.
	/// </summary>
	public Transform[] levelItems;

	public int levelCount;

	public int thisTheme;

	public float spacing;

	public Transform background;

	/// <summary>
	/// Text fragments for the unlock dialog, fetched by key from GameMain.ReadLine in Start.
	/// </summary>
	private string unlocklevel;

	private string unlockedLevel;

	private string cost;

	private string gold;

	private string failedUnlock;

	public LevelSelectItem2()
	{
		swipeTrsHold = 0.005f;
	}

	public new virtual void Start()
	{
		gameMain = (GameMain)GameObject.Find("SYSTEM").GetComponent(typeof(GameMain));
		float offset = 0f;
		playerMain = (PlayerMain)GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain));
		for (int i = 0; i < levelCount; i++)
		{
			// Each tile sits spacing further along negative z than the one before, starting at -4
			// from the strip.
			Transform tile = (Transform)Instantiate(levelItems[0], base.transform.localPosition + new Vector3(0.5f, 0f, -4f + offset), Quaternion.Euler(0f, 0f, 0f));
			tile.parent = base.transform;
			// The tile is named by its 1-based level number; that name is later parsed back as the
			// played level and added to the scene name.
			tile.name = RuntimeServices.op_Addition(i + 1, string.Empty);
			LevelItem levelItem = (LevelItem)tile.GetComponent(typeof(LevelItem));
			levelItem.myLevel = i + 1;
			levelItem.myTheme = thisTheme;
			// Price grows linearly: level 3 costs 300 gold.
			levelItem.levelPrice = levelItem.myLevel * 100;
			offset -= spacing;
		}
		// For example, 10 levels give 0.1; the background movement in Update uses it.
		bgShiftPart = 1f / (float)levelCount;
		// Opens on the last played level: level 3 with spacing 2 puts the strip at z = 4.
		stepPos = (playerMain.currentPlayer.playerSystemSettings.lastPlayedLevel - 1) * spacing;
		Vector3 position = base.transform.localPosition;
		position.z = stepPos;
		base.transform.localPosition = position;
		unlocklevel = gameMain.ReadLine("unlocklevel");
		unlockedLevel = gameMain.ReadLine("unlockedlevel");
		cost = gameMain.ReadLine("cost");
		gold = gameMain.ReadLine("gold");
		failedUnlock = gameMain.ReadLine("failedunlock");
	}

	public new virtual void Update()
	{
		float moveDelta = 0f;
		// Swipe input comes first; the joystick axis is read only when no horizontal swipe is
		// reported.
		if (Interface.CheckForSwipe().x != 0)
		{
			// Reverses the swipe and scales it by frame time: a swipe of 4 at 0.02 s gives -0.01,
			// beyond the 0.005 threshold, so scrolling starts.
			moveDelta = (0f - Interface.CheckForSwipe().x) * Time.deltaTime / 8f;
			if (moveDelta > swipeTrsHold || moveDelta < -swipeTrsHold)
			{
				imSwiping = true;
			}
		}
		else if (Input.GetAxis("Joystick1_Ver") != 0f)
		{
			// Deflections of 0.5 or less stop scrolling, which gives the stick a dead zone.
			if (Mathf.Abs(Input.GetAxis("Joystick1_Ver")) > 0.5f)
			{
				imSwiping = true;
				moveDelta = Input.GetAxis("Joystick1_Ver") * Time.deltaTime;
			}
			else
			{
				imSwiping = false;
			}
		}
		if (imSwiping)
		{
			base.transform.Translate(new Vector3(0f, 0f, moveDelta));
			// Keeps the strip between 0 and spacing*(levelCount-1); with 10 levels and spacing 2,
			// z stays within 0 to 18.
			if (base.transform.localPosition.z > spacing * (float)levelCount - spacing)
			{
				Vector3 position = base.transform.localPosition;
				position.z = spacing * (float)levelCount - spacing;
				base.transform.localPosition = position;
			}
			else if (base.transform.localPosition.z < 0f)
			{
				Vector3 position = base.transform.localPosition;
				position.z = 0f;
				base.transform.localPosition = position;
			}
			// Releasing the mouse or any select button ends the swipe, so that release never also
			// picks a tile.
			if (Input.GetMouseButtonUp(0) || SInput.GetButtonUp("Joystick_TimeStretcher") || SInput.GetButtonUp("Joystick_GoldMagnet") || Input.GetButtonUp("Submit"))
			{
				imSwiping = false;
			}
		}
		else
		{
			// Stays zero when nothing was released this frame.
			Vector2 pointerPos = default(Vector2);
			if (Input.GetMouseButtonUp(0))
			{
				pointerPos = (Vector2)Input.mousePosition;
			}
			else if (SInput.GetButtonUp("Joystick_TimeStretcher") || SInput.GetButtonUp("Joystick_GoldMagnet") || Input.GetButtonUp("Submit"))
			{
				// Controller presses use the on-screen GuiPointer, projected to screen
				// coordinates.
				Transform guiPointer = GameObject.Find("GuiPointer").transform;
				pointerPos = (Vector2)Camera.main.WorldToScreenPoint(guiPointer.position);
			}
			obj = Interface.ObjectFromHitUp(pointerPos);
			if (obj)
			{
				if ((bool)((ButtonTouchAnimation)obj.GetComponent(typeof(ButtonTouchAnimation))))
				{
					((ButtonTouchAnimation)obj.GetComponent(typeof(ButtonTouchAnimation))).Wobble();
				}
				if ((bool)((LevelItem)obj.GetComponent(typeof(LevelItem))))
				{
					this.selectedLevel = ((LevelItem)obj.GetComponent(typeof(LevelItem))).myLevel;
					// Tapping the level right after the player's current level, in the player's
					// theme, can open the unlock dialog; any other tile loads directly.
					if (playerMain.currentPlayer.level + 1 == this.selectedLevel && playerMain.currentPlayer.theme == ((LevelItem)obj.GetComponent(typeof(LevelItem))).myTheme)
					{
						// The dialog opens only in the unlockable state; otherwise the tap does
						// nothing.
						if (playerMain.currentPlayer.levelstate == "unlockable")
						{
							instance = (Transform)Instantiate(unlocker, unlockerPos, this.transform.rotation);
							instance.eulerAngles = Vector3.zero;
							this.price = ((LevelItem)obj.GetComponent(typeof(LevelItem))).levelPrice;
							((TextMesh)instance.GetComponentInChildren(typeof(TextMesh))).text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(unlocklevel, " "), this.selectedLevel), " ?"), "\n"), cost), this.price), " "), gold);
							((GameMain)GameObject.Find("SYSTEM").GetComponent(typeof(GameMain))).GuiPosition("LevelUnlock", true);
						}
					}
					else
					{
						// The tile is stored as last played, and the scene name is the theme's
						// prefix letter plus the tile name, e.g. level 5 in theme 0 loads M5.
						// Disabling this component blocks further input during the load.
						playerMain.currentPlayer.playerSystemSettings.lastPlayedLevel = UnityBuiltins.parseInt(obj.name);
						if (playerMain.currentPlayer.playerSystemSettings.lastPlayedTheme == 0)
						{
							enabled = false;
							StartCoroutine(LoadLevel(RuntimeServices.op_Addition("M", obj.name)));
						}
						else if (playerMain.currentPlayer.playerSystemSettings.lastPlayedTheme == 1)
						{
							enabled = false;
							StartCoroutine(LoadLevel(RuntimeServices.op_Addition("I", obj.name)));
						}
						else if (playerMain.currentPlayer.playerSystemSettings.lastPlayedTheme == 2)
						{
							enabled = false;
							StartCoroutine(LoadLevel(RuntimeServices.op_Addition("T", obj.name)));
						}
						else if (playerMain.currentPlayer.playerSystemSettings.lastPlayedTheme == 3)
						{
							enabled = false;
							StartCoroutine(LoadLevel(RuntimeServices.op_Addition("B", obj.name)));
						}
					}
				}
				else if (obj.name == "unlocklevel")
				{
					// Confirming spends price gold, raises the player's level to the selected one
					// and saves; with too little gold the dialog shows the failure text and the
					// current gold instead.
					if (playerMain.currentPlayer.gold >= price)
					{
						((TextMesh)instance.GetComponentInChildren(typeof(TextMesh))).text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(unlockedLevel, " "), this.selectedLevel);
						playerMain.currentPlayer.gold -= price;
						playerMain.currentPlayer.level = this.selectedLevel;
						SoundFX.io(10, 1f);
						playerMain.currentPlayer.levelstate = "locked";
						gameMain.GuiPosition("back", false);
						gameMain.GuiPosition("UnlockOk", false);
						playerMain.WritePlayerStats();
					}
					else
					{
						((TextMesh)instance.GetComponentInChildren(typeof(TextMesh))).text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(failedUnlock, " "), playerMain.currentPlayer.gold), " "), gold);
						SoundFX.io(21, 1f);
						UnityEngine.Object.Destroy(obj.gameObject);
					}
					UnityEngine.Object.Destroy(obj.gameObject);
					// In both cases the cancel button is removed and the OK button is shown, and a
					// later tap on OK closes the dialog.
					UnityEngine.Object.Destroy(GameObject.Find("cancelunlock"));
					GameObject okButton = GameObject.Find("unlockOKbutton");
					okButton.transform.collider.enabled = true;
					okButton.transform.renderer.enabled = true;
				}
				else if (obj.name == "cancelunlock")
				{
					// Cancel and OK both destroy the dialog and call GuiPosition for back.
					UnityEngine.Object.Destroy(instance.gameObject);
					gameMain.GuiPosition("back", false);
				}
				else if (obj.name == "unlockOKbutton")
				{
					UnityEngine.Object.Destroy(instance.gameObject);
					gameMain.GuiPosition("back", false);
				}
				else if (obj.name == "NextLevelButton")
				{
					// The arrow buttons step the strip through ShiftLevels.
					ShiftLevels("Left");
				}
				else if (obj.name == "LastLevelButton")
				{
					ShiftLevels("Right");
				}
				obj = null;
			}
		}
		// Eases the background toward a target that follows the strip's z scaled by bgShiftPart;
		// with strip z 18 and 10 levels the target is -0.5 + 18*3.333*0.1, about 5.5.
		float backgroundZ = Mathf.Lerp(background.localPosition.z, -0.5f + base.transform.localPosition.z * 3.333f * bgShiftPart, 3f * Time.deltaTime);
		Vector3 backgroundPos = background.localPosition;
		backgroundPos.z = backgroundZ;
		background.localPosition = backgroundPos;
	}

	public new virtual IEnumerator LoadLevel(string sceneName)
	{
		// Saves player stats first, then sets the settings panel to LoadScene and shows the
		// loading screen, and waits 4 s before loading.
		playerMain.WritePlayerStats();
		MainSettings mainsettings = (MainSettings)GameObject.Find("SettingsPannel").GetComponent(typeof(MainSettings));
		mainsettings.menuState = "LoadScene";
		UnityEngine.Object.Instantiate(loadingscreen, new Vector3(0.2f, 32.383f, 0f), Quaternion.Euler(0f, 0f, 0f));
		yield return new WaitForSeconds(4f);
		UnityEngine.Application.LoadLevel(sceneName);
	}

	public new virtual void ShiftLevels(string direction)
	{
		if (direction == "Left")
		{
			// Steps left only while stepPos is below spacing*(levelCount-2) and right only while
			// it is above 0; each step moves stepPos by 0.3.
			if (!(stepPos >= spacing * (float)levelCount - 2f * spacing))
			{
				moveLevelsDir = new Vector3(0f, 0f, 1f);
				stepPos += 0.3f;
			}
		}
		else if (direction == "Right")
		{
			if (!(stepPos <= 0f))
			{
				moveLevelsDir = new Vector3(0f, 0f, -1f);
				stepPos -= 0.3f;
			}
		}
	}

	/// <summary>
	/// Coroutine that destroys the whole level-select object after one second.
	/// </summary>
	public new virtual IEnumerator UnloadLevelSelect()
	{
		yield return new WaitForSeconds(1f);
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public new virtual void Main()
	{
	}
}
