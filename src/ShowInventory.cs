/*
 * Shows an inventory panel by sliding the main camera down over it and back up. Inside a level,
 * Awake stops player input, moves the panel to popPos and pauses the game, remembering whether it
 * was already paused; in MainMenu the input and pause state are left alone. Both cases fill the
 * nine text meshes. Update moves the camera by moveSpeed each frame and uses state to snap it into
 * place, restore input and pause state, and finally destroy this object.
 */
using UnityEngine;

[System.Serializable]
public class ShowInventory : MonoBehaviour // used to show Inventory on Pause
{
	public Vector3 moveSpeed;
	public Vector3 popPos;
	public string state;
	public Transform cam;
	public bool ingame;
	public TextMesh[] invText;
	private bool wasPaused;
	private GameMain gameMain;
	private PlayerMain playerMain;

	public ShowInventory()
	{
		ingame = true;
	}

	public virtual void Awake()
	{
		if (Application.loadedLevelName == "MainMenu")
		{
			ingame = false;
		}
		else
		{
			Controller.inputType = -1;//stop input
			this.transform.position = popPos;
			if (GameMain.gamePaused == false)
			{
				GameMain.gamePaused = true;
				wasPaused = false;
			}
			else
			{
				wasPaused = true;
			}
		}
		playerMain = GameObject.Find ("SYSTEM").GetComponent (typeof(PlayerMain)) as PlayerMain;
		cam = GameObject.Find("Main Camera").transform;
		state = "PoppingUp";
		// Starting from a local y of 0, at 2 units per second the camera takes about 0.35 s to
		// reach -0.7.
		moveSpeed = new Vector3(0,-2,0);
		SoundFX.io(SoundFXlist.inventory,1);
		gameMain =GameObject.Find ("SYSTEM").GetComponent (typeof(GameMain)) as GameMain;
		// Counts shown are the player's stored amount plus the current level's amount, except gold,
		// which shows the player's amount only.
		string label = gameMain.ReadLine ("safetyhat") + " X " + (playerMain.currentPlayer.lifes+ playerMain.currentLevel.lifes);
		label = label.Replace ("_", " "); //replace "_" with space
		// invText must hold at least nine entries, filled in this order.
		invText[0].text = label;

		invText[1].text = gameMain.ReadLine ("gold") + " X " + playerMain.currentPlayer.gold;
		invText[2].text = gameMain.ReadLine ("pickaxe") + " X " + (playerMain.currentPlayer.inventory.pickaxe + playerMain.currentLevel.inventory.pickaxe);
		invText[3].text = gameMain.ReadLine ("dynamite") + " X " + (playerMain.currentPlayer.inventory.dynamite + playerMain.currentLevel.inventory.dynamite);
		invText[4].text = gameMain.ReadLine ("booster") + " X " + (playerMain.currentPlayer.inventory.booster + playerMain.currentLevel.inventory.booster);

		label = gameMain.ReadLine ("goldmagnet") + " X " + (playerMain.currentPlayer.inventory.goldmagnet + playerMain.currentLevel.inventory.goldmagnet);
		label = label.Replace ("_", " "); //replace "_" with space
		invText[5].text = label;

		label = gameMain.ReadLine ("timestretcher") + " X " + (playerMain.currentPlayer.inventory.timeStretch + playerMain.currentLevel.inventory.timeStretch);
		label = label.Replace ("_", " "); //replace "_" with space
		invText[6].text = label;

		label = gameMain.ReadLine ("levelhint") + " X " + (playerMain.currentPlayer.inventory.levelhint + playerMain.currentLevel.inventory.levelhint);
		label = label.Replace ("_", " "); //replace "_" with space
		invText[7].text = label;

		invText[8].text = gameMain.ReadLine ("radio") + " X " + (playerMain.currentPlayer.inventory.radio + playerMain.currentLevel.inventory.radio);
	}

	public virtual void Update()
	{
		// The camera moves before the checks below, so the frame that crosses a limit overshoots
		// and the branch snaps it back.
		cam.Translate(moveSpeed * Time.deltaTime);
		if (ingame)
		{
			// In a level, Escape or Cancel starts closing, even while the panel is still popping
			// up.
			if (Input.GetKeyUp(KeyCode.Escape) || Input.GetButtonUp("Cancel"))
			{
				state = "PoppingDown";
				SoundFX.io(SoundFXlist.unInventory,1);
				moveSpeed = new Vector3(0,2,0);
			}
		}
		if (state == "PoppingUp")
		{
			// Once the camera passes below -0.7 it is clamped there, stops moving and menu input
			// is enabled.
			if (!(cam.localPosition.y >= -0.7f))
			{
				Vector3 camPos = cam.localPosition;
				camPos.y = -0.7f;
				cam.localPosition = camPos;
				moveSpeed = Vector3.zero;
				if (ingame)
				{
					Controller.inputType = playerMain.currentPlayer.playerSystemSettings.inputType; // allow input
				}
				Controller.menuInput = true;
				state = "Showing";
				return;
			}
			return;
		}
		if (state == "PoppingDown")
		{
			if (!(cam.localPosition.y <= 0))
			{
				moveSpeed = Vector3.zero;
				Vector3 camPos = cam.localPosition;
				camPos.y = 0;
				cam.localPosition = camPos;
				if (ingame)
				{
					// The game stays paused if it was paused before the panel opened; otherwise
					// play resumes and menu input is turned off.
					if (wasPaused == true)
					{
						GameMain.gamePaused = true;
					}
					else
					{
						GameMain.gamePaused = false;
						Controller.menuInput = false;
					}
					Controller.inputType = playerMain.currentPlayer.playerSystemSettings.inputType; // allow input
				}
				else
				{
					Controller.menuInput = true;
				}
				// Destroying the object ends the cycle and leaves the camera at local y 0.
				UnityEngine.Object.Destroy(gameObject);
			}
		}
	}
}
