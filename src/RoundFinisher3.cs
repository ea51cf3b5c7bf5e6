/*
 * Runs the end-of-round results screen as a sequence of steps driven by the infoStep table. Each
 * frame, Update advances to the next step only when the tab movement, the step timer, the step
 * action and the text fade all report done. On each advance it either spawns a tab from newTab or
 * reuses an earlier one, and LinkTab wires up that tab's text, picture, fade and sound. Per-step
 * actions then move level pickups into the player's inventory, pick a medal from the theme's time
 * table and build a gold total in countVal from bonuses, records and unlocks, which CountGold pays
 * into the player's gold. After the last infoStep entry, EndRoundFinisher starts
 * gameMain.LoadMain.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class RoundFinisher3 : MonoBehaviour
{
	private GameMain gameMain;
	private PlayerMain playerMain;
	/// <summary>
	/// Round time rounded to hundredths in Start, used for the medal and record checks.
	/// </summary>
	private float totalTime;
	/// <summary>
	/// Index into infoStep and tabList of the step on screen; some step actions bump it so the next
	/// advance skips a step.
	/// </summary>
	public int step = 0;
	/// <summary>
	/// Seconds left before this step may end; counts down faster when fast is raised.
	/// </summary>
	public float timer = 3;
	/// <summary>
	/// Speed factor for timers, lerps and gold counting; 1 normally, 4 after the skip object is
	/// touched.
	/// </summary>
	public int fast = 1;
	/// <summary>
	/// When set, LinkTab plays no sound for the next tab it links, then clears it.
	/// </summary>
	private bool silentSkip = false;
	public int currentTheme = 0;
	/// <summary>
	/// Running gold total for the round, built up from step 12 on and drained to zero by CountGold.
	/// </summary>
	private int countVal = 0;
	/// <summary>
	/// "Gold", "Silver", "Bronze" or "no", set by CheckMedal at step 11; unset before that.
	/// </summary>
	private string awarded;
	/// <summary>
	/// Gold per second of timeDistance at the time bonus step: 100, 20 or 10 by medal.
	/// </summary>
	private int mult = 0;
	public Transform instance;
	/// <summary>
	/// The four done flags below must all be true in the same frame before Update moves to the next
	/// step.
	/// </summary>
	public bool movementDone = true;
	public bool stepActionDone = true;
	public bool timerDone = true;
	public bool targetAlphaDone = true;
	private float _targetAlpha;
	public TextMesh activeText;
	public Transform activePicture;
	private TextMesh titleText;
	public infoTab[] infoStep;
	/// <summary>
	/// True on the first frame of each step, so actions guarded by it run once per step.
	/// </summary>
	private bool initStep = true;
	public Transform[] invIcons;
	private awardBonusTime[] levelTimes;
	private levelTimes[] playerTime;
	/// <summary>
	/// Tabs indexed by the step that created them; skipped steps leave their slot unset.
	/// </summary>
	public Transform[] tabList;
	public Transform newTab;
	public Material[] medalPic;
	private Material generalMedalPic;
	/// <summary>
	/// Seconds the round time was under the awarded medal's limit, rounded to hundredths.
	/// </summary>
	private float timeDistance;
	/// <summary>
	/// Step index of the round total tab, rewritten by the later gold steps.
	/// </summary>
	private int roundTotalTab = 0;
	public TextMesh invGold;
	private LevelSettings levelSettings;
	private string _gold;
	private string _roundtotal;

	public void Start()
	{
		// Both the game and the player component live on the SYSTEM object.
		gameMain = GameObject.Find("SYSTEM").GetComponent<GameMain>();
		playerMain = gameMain.GetComponent<PlayerMain>();

		transform.position = new Vector3(0.4f, 31.41508f, 0);
		levelSettings = GameObject.Find("SCENE/00LevelSettings").GetComponent<LevelSettings>();
		currentTheme = levelSettings.thisTheme;
		titleText = GameObject.Find(transform.name + "/Texts/TitelText").GetComponent<TextMesh>();
		titleText.text = gameMain.ReadLine(levelSettings.ThemeName()).ToUpper() + " " + GameMain.thisLevel;

		// Rounds to hundredths: 63.456 becomes 6345.6, rounds to 6346, and divides back to 63.46.
		totalTime = Mathf.Round(GameMain.mainTimer * 100) / 100;

		GameObject.Find("MineCart/CartRadio").GetComponent<Radio>().NewSong(5);
		// Default return target; CheckUnlock switches it to "LoadThemeSelect" when a new theme
		// opens.
		GameMain.returnfromplaying = "LevelSelect";
		GameObject.Find("SYSTEM").GetComponent<GuiPointer>().enabled = true;

		// link string variabls
		_gold = gameMain.ReadLine("gold");
		_roundtotal = gameMain.ReadLine("roundtotal").ToUpper();

		// Timescale must be 1 so the Time.deltaTime lerps and the WaitForSeconds in CountGold run
		// at normal speed.
		Time.timeScale = 1;
		gameMain.GuiPosition("FinishScreen", false);
	}

	public void Update()
	{
		// Runs every frame for the whole screen. The timer counts down by deltaTime times fast, so
		// a 3 second timer takes 0.75 s at fast 4; once below zero, timerDone is set.
		GameMain.gamePaused = true;
		//for skip de timer
		if (!(timer < 0)) timer -= Time.deltaTime * fast;
		else timerDone = true;

		//check for object touched (skip function etc.)
		if (fast == 1) {
			// Touches are only checked until the skip object named fast is hit; fast then stays at
			// 4.
			GameObject touched = Interface.ObjectFromHit();
			if (touched) {
				print(touched.name);
				if (touched.name == "fast") fast = 4;
				touched = null;
			}
		}

		//schift de camera naar beneden voor volledig zijn
		if (Camera.main.transform.localPosition.y > -0.97f) Camera.main.transform.Translate(new Vector3(0, -1, 0) * Time.deltaTime);
		else {
			// The camera slides down one unit per second and is clamped to a local y of -0.97 once
			// it gets there.
			Vector3 cameraPosition = Camera.main.transform.localPosition;
			cameraPosition.y = -0.97f;
			Camera.main.transform.localPosition = cameraPosition;
		}

		if (!movementDone) {
			// Moves a fixed share of the remaining distance each frame (4 times deltaTime times
			// fast), so it slows as it nears the target and snaps once within 0.001.
			instance.localPosition = Vector3.Lerp(instance.localPosition, infoStep[step].targetPos, 4 * Time.deltaTime * fast);
			if (Vector3.Distance(instance.localPosition, infoStep[step].targetPos) < 0.001f) {
				instance.localPosition = infoStep[step].targetPos;
				movementDone = true;
			}
		}
		// The text alpha eases toward _targetAlpha, snaps once within 0.05, and the picture copies
		// the text's alpha every frame of the fade.
		if (!targetAlphaDone) {
			Color textColor = activeText.renderer.material.color;
			textColor.a = Mathf.Lerp(activeText.renderer.material.color.a, _targetAlpha, fast * 8 * Time.deltaTime);
			activeText.renderer.material.color = textColor;

			if (Mathf.Abs(activeText.renderer.material.color.a - _targetAlpha) < 0.05f) {
				Color finalColor = activeText.renderer.material.color;
				finalColor.a = _targetAlpha;
				activeText.renderer.material.color = finalColor;
				targetAlphaDone = true;
			}

			Color pictureColor = activePicture.renderer.material.color;
			pictureColor.a = activeText.renderer.material.color.a;
			activePicture.renderer.material.color = pictureColor;
		}

		if (movementDone && timerDone && stepActionDone && targetAlphaDone) {
			// movementDone is cleared here even for tabs that won't move; the lerp above then
			// finds them at their target and marks them done on the next frame.
			movementDone = false;
			timerDone = false;
			stepActionDone = false;
			initStep = true;
			// Each step's timer comes from its infoStep entry; past the last entry the screen
			// ends.
			if (step < (infoStep.Length - 1)) {
				step += 1;
				timer = infoStep[step].nextStepTimer;
				// A jumpToTab of -1 spawns a new tab at startPos; any other value reuses the tab
				// made at that step index.
				if (infoStep[step].jumpToTab == -1) {
					instance = (Transform)Instantiate(newTab, transform.position, transform.rotation);
					instance.parent = transform;
					instance.localPosition = infoStep[step].startPos;
					tabList[step] = instance;
					LinkTab();
				} else {
					instance = tabList[infoStep[step].jumpToTab];
					LinkTab();
				}
			} else {
				EndRoundFinisher();
			}
		}

		//StepActions
		if (!stepActionDone) {
			// Each branch sets stepActionDone when its work is finished. A step++ before SkipStep
			// makes the next advance pass over the following step entirely, so no tab is made for
			// it.
			if (step == 0) {//Total Time
				activeText.text = gameMain.ReadLine("finishtime") + ": " + gameMain.SecondsToDisplayTimeFrag(totalTime);
				stepActionDone = true;
			} else if (step == 1) {//Medals
				stepActionDone = true;
			} else if (step == 2) {//Hats
				// Steps 2 to 9 each add one carried-over level item count to the player's stock
				// and show its icon; a zero count skips the step silently.
				if (playerMain.currentLevel.lifes > 0) {
					activeText.text = gameMain.ReadLine("safetyhat") + playerMain.currentLevel.lifes + " X";
					playerMain.currentPlayer.lifes = playerMain.currentPlayer.lifes + playerMain.currentLevel.lifes;
					invIconOff();
					invIcons[0].renderer.enabled = true;
				} else {
					// The silent flag mutes the next linked tab's sound, not this one's, because
					// LinkTab has already run for this step.
					SkipStep("silent");
				}

				stepActionDone = true;
			} else if (step == 3) {//Pickaxe
				if (playerMain.currentLevel.inventory.pickaxe > 0) {
					activeText.text = gameMain.ReadLine("pickaxe") + playerMain.currentLevel.inventory.pickaxe + " X";
					playerMain.currentPlayer.inventory.pickaxe = playerMain.currentPlayer.inventory.pickaxe + playerMain.currentLevel.inventory.pickaxe;
					invIconOff();
					invIcons[1].renderer.enabled = true;
				} else {
					SkipStep("silent");
				}
				stepActionDone = true;
			} else if (step == 4) {//Dynamite
				if (playerMain.currentLevel.inventory.dynamite > 0) {
					activeText.text = gameMain.ReadLine("dynamite") + playerMain.currentLevel.inventory.dynamite + " X";
					playerMain.currentPlayer.inventory.dynamite = playerMain.currentPlayer.inventory.dynamite + playerMain.currentLevel.inventory.dynamite;
					invIconOff();
					invIcons[2].renderer.enabled = true;
				} else {
					SkipStep("silent");
				}
				stepActionDone = true;
			} else if (step == 5) {//Booster
				if (playerMain.currentLevel.inventory.booster > 0) {
					activeText.text = gameMain.ReadLine("booster") + playerMain.currentLevel.inventory.booster + " X";
					playerMain.currentPlayer.inventory.booster = playerMain.currentPlayer.inventory.booster + playerMain.currentLevel.inventory.booster;
					invIconOff();
					invIcons[3].renderer.enabled = true;
				} else {
					SkipStep("silent");
				}
				stepActionDone = true;
			} else if (step == 6) {//GoldMagnet
				if (playerMain.currentLevel.inventory.goldmagnet > 0) {
					activeText.text = gameMain.ReadLine("goldmagnet") + playerMain.currentLevel.inventory.goldmagnet + " X";
					playerMain.currentPlayer.inventory.goldmagnet = playerMain.currentPlayer.inventory.goldmagnet + playerMain.currentLevel.inventory.goldmagnet;
					invIconOff();
					invIcons[4].renderer.enabled = true;
				} else {
					SkipStep("silent");
				}
				stepActionDone = true;
			} else if (step == 7) {//Radio
				if (playerMain.currentLevel.inventory.radio > 0) {
					activeText.text = gameMain.ReadLine("radio") + playerMain.currentLevel.inventory.radio + " X";
					playerMain.currentPlayer.inventory.radio = playerMain.currentPlayer.inventory.radio + playerMain.currentLevel.inventory.radio;
					invIconOff();
					invIcons[5].renderer.enabled = true;
				} else {
					SkipStep("silent");
				}
				stepActionDone = true;
			} else if (step == 8) {//LevelHint
				if (playerMain.currentLevel.inventory.levelhint > 0) {
					activeText.text = gameMain.ReadLine("levelhint") + playerMain.currentLevel.inventory.levelhint + " X";
					playerMain.currentPlayer.inventory.levelhint = playerMain.currentPlayer.inventory.levelhint + playerMain.currentLevel.inventory.levelhint;
					invIconOff();
					invIcons[6].renderer.enabled = true;
				} else {
					SkipStep("silent");
				}
				stepActionDone = true;
			} else if (step == 9) {//TimeStretcher
				if (playerMain.currentLevel.inventory.timeStretch > 0) {
					activeText.text = gameMain.ReadLine("timestretcher") + playerMain.currentLevel.inventory.timeStretch + " X";
					playerMain.currentPlayer.inventory.timeStretch = playerMain.currentPlayer.inventory.timeStretch + playerMain.currentLevel.inventory.timeStretch;
					invIconOff();
					// With no time stretchers the step is not skipped; it only hides the icons and
					// waits out its timer.
					invIcons[7].renderer.enabled = true;
				} else invIconOff();
				stepActionDone = true;
			} else if (step == 10) {//Gold
				stepActionDone = true;
			} else if (step == 11) {//Rounds
				invIconOff();
				// The theme's time tables must be linked before CheckMedal reads them; CheckMedal
				// also sets stepActionDone for this step.
				LinkPlayerLists();
				CheckMedal();
				if (awarded != "no") activeText.text = gameMain.ReadLine("awarded") + ": " + gameMain.ReadLine((awarded).ToLower()) + " " + gameMain.ReadLine("medal");
				else activeText.text = "";
			} else if (step == 12) {//Medal
				if (awarded != "no") activeText.text = gameMain.ReadLine("awarded") + ": " + gameMain.ReadLine((awarded).ToLower()) + " " + gameMain.ReadLine("medal");
				else activeText.text = "";

				// The medal's award from the level settings seeds countVal; with no medal countVal
				// stays as it was and step 13 is skipped.
				if (awarded == "Gold") countVal = levelSettings.levelAwards.gold;
				else if (awarded == "Silver") countVal = levelSettings.levelAwards.silver;
				else if (awarded == "Bronze") countVal = levelSettings.levelAwards.bronze;
				else {
					step++;
					SkipStep("silent");
				}

				//------ temp bug fix -------------
				activePicture.renderer.material = generalMedalPic;
				activeText.text = gameMain.ReadLine("collectedgold") + ": " + playerMain.currentLevel.gold + " \n+ " + countVal + " " + gameMain.ReadLine("medal") + " " + gameMain.ReadLine("bonus");
				invGold.text = playerMain.currentPlayer.gold + " " + _gold.ToUpper();

				stepActionDone = true;
			} else if (step == 13) {//0 Medal
				stepActionDone = true;
			} else if (step == 14) {//GoldBonus
				if (initStep) {
					initStep = false;
					// Adds the gold collected in the level, for example a gold award of 200 plus
					// 150 collected gives 350.
					countVal = countVal + playerMain.currentLevel.gold;
					activeText.text = _roundtotal + " = " + countVal + " " + _gold;
					// Later steps rewrite this tab's text as the total grows.
					roundTotalTab = step;
					//------ temp bug fix -------------
					activePicture.renderer.material = generalMedalPic;
					// Players at physics level 0 get the next tab linked without sound.
					if (playerMain.currentPlayer.playerSystemSettings.physicsLevel == 0) silentSkip = true;
				}
				stepActionDone = true;
			} else if (step == 15) {//ProMultiplier
				if (initStep) {
					initStep = false;
					// Only at physics level 1 with a medal is the total doubled, for example 350
					// to 700; otherwise step 16 is skipped.
					if (playerMain.currentPlayer.playerSystemSettings.physicsLevel == 1 && awarded != "no") {
						countVal = countVal * 2;
						activeText.text = "PRO BONUS 2X = " + countVal + " " + _gold;
					} else {
						activeText.text = "";
						step++;
						SkipStep("silent");
					}
				}
				stepActionDone = true;
			} else if (step == 16) {//GoldBonus RoundArea
				tabList[roundTotalTab].GetComponentInChildren<TextMesh>().text = _roundtotal.ToUpper() + " = " + countVal + " " + _gold.ToUpper();
				stepActionDone = true;
			} else if (step == 17) {//GoldBonus RoundArea
				tabList[roundTotalTab].GetComponentInChildren<TextMesh>().text = _roundtotal.ToUpper() + " = " + countVal + " " + _gold.ToUpper();
				// A perfect round adds 1000 at physics level 1, else 500; without one, step 18 is
				// skipped.
				if (GameMain.perfectRound) {
					if (playerMain.currentPlayer.playerSystemSettings.physicsLevel == 1) {
						activeText.text = gameMain.ReadLine("perfectround") + ":  1000 " + _gold;
						countVal = countVal + 1000;
					} else {
						activeText.text = gameMain.ReadLine("perfectround") + ": 500 " + _gold;
						countVal = countVal + 500;
					}
					activePicture.renderer.material = generalMedalPic;
				} else {
					activeText.text = "";
					step++;
					SkipStep("silent");
				}
				stepActionDone = true;
			} else if (step == 18) {//GoldBonus RoundArea
				tabList[roundTotalTab].GetComponentInChildren<TextMesh>().text = _roundtotal.ToUpper() + " = " + countVal + " " + _gold.ToUpper();
				stepActionDone = true;
			} else if (step == 19) {//TimeBonus
				tabList[roundTotalTab].GetComponentInChildren<TextMesh>().text = _roundtotal.ToUpper() + " = " + countVal + " " + _gold.ToUpper();
				if (awarded != "no") {

					// Example: gold with timeDistance 2.5 and mult 100 shows 250; the int cast
					// drops any fraction left in the product.
					activeText.text = gameMain.ReadLine("timebonus") + " = " + (timeDistance * mult) + " " + _gold;
					countVal = (int)(countVal + timeDistance * mult);
				} else {
					step++;
					SkipStep("silent");
				}
				stepActionDone = true;
			} else if (step == 20) {//GoldBonus RoundArea
				tabList[roundTotalTab].GetComponentInChildren<TextMesh>().text = _roundtotal.ToUpper() + " = " + countVal + " " + _gold.ToUpper();
				stepActionDone = true;
			} else if (step == 21) {//GoldBonus RoundArea
				tabList[roundTotalTab].GetComponentInChildren<TextMesh>().text = _roundtotal.ToUpper() + " = " + countVal + " " + _gold.ToUpper();
				// CheckRecords sets stepActionDone or skips on each of its paths, so this branch
				// does not set it.
				if (initStep) {
					initStep = false;
					CheckRecords();
				}
			} else if (step == 22) { //GoldBonus RoundArea
				tabList[roundTotalTab].GetComponentInChildren<TextMesh>().text = _roundtotal.ToUpper() + " = " + countVal + " " + _gold.ToUpper();
				stepActionDone = true;
			} else if (step == 23) {// total bar picture
				activePicture.renderer.material = generalMedalPic;
				stepActionDone = true;
			} else if (step == 24) {//transfer total level gold to info screen
				// The coroutine starts once and sets stepActionDone when it finishes, so this step
				// lasts as long as the payout.
				if (initStep) {
					initStep = false;
					activePicture.renderer.material = generalMedalPic;
					//count tot gold second
					StartCoroutine(CountGold());
				}
				// Refreshed every frame so both texts follow countVal and the player's gold while
				// CountGold drains one into the other.
				activeText.text = _roundtotal.ToUpper() + " = " + countVal + " " + _gold.ToUpper();
				invGold.text = playerMain.currentPlayer.gold + " " + _gold.ToUpper();
			} else if (step == 25) {
				stepActionDone = true;
			} else if (step == 26) {
				if (initStep) {
					initStep = false;
					// Runs once; CheckUnlock sets stepActionDone itself.
					CheckUnlock();
				}
				stepActionDone = true;
			} else if (step == 27) {
				stepActionDone = true;
			} else if (step == 28) {
				stepActionDone = true;
			}
		}
	}

	/// <summary>
	/// Picks the bonus time table and the player's record table for the level's theme, 0 to 3; any
	/// other theme leaves both fields as they were.
	/// </summary>
	public void LinkPlayerLists()
	{
		if (currentTheme == 0) {
			levelTimes = playerMain.minesBonusTimes;
			playerTime = playerMain.minesPlayerLevelTimes;
		} else if (currentTheme == 1) {
			levelTimes = playerMain.indusBonusTimes;
			playerTime = playerMain.indusPlayerLevelTimes;
		} else if (currentTheme == 2) {
			levelTimes = playerMain.templeBonusTimes;
			playerTime = playerMain.templePlayerLevelTimes;
		} else if (currentTheme == 3) {
			levelTimes = playerMain.bonusBonusTimes;
			playerTime = playerMain.bonusPlayerLevelTimes;
		}
	}

	/// <summary>
	/// Tests the limits from gold down with &lt;=, so a time equal to a limit earns that medal.
	/// Example: goldTime 60 and totalTime 57.5 give Gold, mult 100 and timeDistance 2.5.
	/// </summary>
	public void CheckMedal()
	{
		activePicture.renderer.enabled = true;
		// Both tables are indexed by GameMain.thisLevel, so each must have an entry at that index.
		if (totalTime <= levelTimes[GameMain.thisLevel].goldTime) {
			awarded = "Gold";
			mult = 100;
			timeDistance = Mathf.Round((levelTimes[GameMain.thisLevel].goldTime - totalTime) * 100) / 100;
			SoundFX.io(14, 1f);
			activePicture.renderer.material = medalPic[0];

		} else if (totalTime <= levelTimes[GameMain.thisLevel].silverTime) {
			awarded = "Silver";
			mult = 20;
			timeDistance = Mathf.Round((levelTimes[GameMain.thisLevel].silverTime - totalTime) * 100) / 100;
			SoundFX.io(14, 1f);
			activePicture.renderer.material = medalPic[1];

		} else if (totalTime <= levelTimes[GameMain.thisLevel].bronzeTime) {
			awarded = "Bronze";
			mult = 10;
			timeDistance = Mathf.Round((levelTimes[GameMain.thisLevel].bronzeTime - totalTime) * 100) / 100;
			SoundFX.io(14, 1f);
			activePicture.renderer.material = medalPic[2];
		} else {
			activePicture.renderer.enabled = false;
			awarded = "no";
		}

		// The awarded medal's material is kept so later tabs can show it.
		if (awarded != "no") generalMedalPic = activePicture.renderer.material;
		stepActionDone = true;
	}

	/// <summary>
	/// A faster time than the stored one records the new time and player name, adds 500 to the
	/// total and saves the theme's records.
	/// </summary>
	public void CheckRecords()
	{
		if (totalTime < playerTime[GameMain.thisLevel].levelTime) {
			activeText.text = gameMain.ReadLine("newrecord") + ": " + gameMain.SecondsToDisplayTimeFrag(totalTime);
			// The old time is only shown when it is below 99999; the same test decides below
			// whether a fastest time is shown.
			if (playerTime[GameMain.thisLevel].levelTime < 99999) activeText.text = activeText.text + "\n" + gameMain.ReadLine("oldrecord") + ": " + gameMain.SecondsToDisplayTimeFrag(playerTime[GameMain.thisLevel].levelTime);

			countVal = countVal + 500;

			playerTime[GameMain.thisLevel].levelTime = totalTime;
			playerTime[GameMain.thisLevel].levelName = playerMain.currentPlayer.name;

			Debug.Log("New Record !");
			stepActionDone = true;
			playerMain.SaveRecords(currentTheme);
		} else if (playerTime[GameMain.thisLevel].levelTime < 99999) {
			activeText.text = gameMain.ReadLine("fastesttime") + ": " + gameMain.SecondsToDisplayTimeFrag(playerTime[GameMain.thisLevel].levelTime) + " " + gameMain.ReadLine("by") + ": " + playerTime[GameMain.thisLevel].levelName;
			stepActionDone = true;
		} else {
			// No record to show: the following step is skipped silently.
			step++;
			SkipStep("silent");
		}
	}

	/// <summary>
	/// Unlocks progress after a level. The level counts as the theme's last when its index is the
	/// last one in the theme's bonus time table.
	/// </summary>
	public void CheckUnlock()
	{
		//last level of theme
		bool ok = false;
		// Finishing the last level of a theme unlocks the next theme only if this is the player's
		// current theme; theme 3 shows the win text instead.
		if (GameMain.thisLevel == (levelTimes.Length - 1)) {
			// When the level's theme is above the player's theme, nothing is unlocked and nothing
			// is skipped.
			if (currentTheme <= playerMain.currentPlayer.theme) {
				// Only the player's own current theme opens the next one; the theme reset below
				// sends the player to its level 1.
				ok = currentTheme == playerMain.currentPlayer.theme;
				if (currentTheme == 3) {
					ok = false;
					activeText.text = gameMain.ReadLine("wongame");
					Debug.Log("Show Game Credits");
				}

				if (ok) {
					playerMain.currentPlayer.theme = playerMain.currentPlayer.theme + 1;
					playerMain.currentPlayer.level = 1;
					playerMain.currentPlayer.playerSystemSettings.lastPlayedTheme = playerMain.currentPlayer.playerSystemSettings.lastPlayedTheme + 1;
					playerMain.currentPlayer.playerSystemSettings.lastPlayedLevel = 1;


					activeText.text = gameMain.ReadLine("unlockedtheme");
					GameMain.returnfromplaying = "LoadThemeSelect";
					SoundFX.io(17, 1f);
				} else {
					step++;
					SkipStep("silent");
				}
			}
		} else {
			// On other levels, only finishing the player's current level in the player's current
			// theme unlocks the next; any other case skips the following step.
			if (currentTheme == playerMain.currentPlayer.theme) {
				if (GameMain.thisLevel == playerMain.currentPlayer.level) {
					playerMain.currentPlayer.playerSystemSettings.lastPlayedLevel = playerMain.currentPlayer.playerSystemSettings.lastPlayedLevel + 1;
					playerMain.currentPlayer.levelstate = "unlockable";
					activeText.text = gameMain.ReadLine("enabledlevel");
					playerMain.currentPlayer.levelstate = "unlockable";


					SoundFX.io(17, 1f);
				} else {
					step++;
					SkipStep("silent");
				}
			} else {
				step++;
				SkipStep("silent");
				Debug.Log("end?");
			}
		}
		stepActionDone = true;
	}

	/// <summary>
	/// Marks all four done flags so the step ends on the next frame whatever its timer or fade
	/// state.
	/// </summary>
	public void SkipStep(string skipType)
	{
		// Any skipType other than "silent" still ends the step but keeps the next tab's sound.
		if (skipType == "silent") silentSkip = true;
		movementDone = true;
		timerDone = true;
		targetAlphaDone = true;
		stepActionDone = true;
	}

	/// <summary>
	/// Pays countVal into the player's gold in shrinking chunks, one tick per 0.14 s divided by
	/// fast. The tests use &gt;, so 2345 pays two 1000s, three 100s, four 10s and five 1s, while
	/// exactly 1000 pays nine 100s, nine 10s and ten 1s.
	/// </summary>
	public IEnumerator CountGold()
	{
		while (countVal > 1000)
		{
			yield return new WaitForSeconds(0.14f / fast);
			playerMain.currentPlayer.gold = playerMain.currentPlayer.gold + 1000;
			SoundFX.io(0, 0.5f);
			countVal = countVal - 1000;
		}
		while (countVal > 100)
		{
			yield return new WaitForSeconds(0.14f / fast);
			playerMain.currentPlayer.gold = playerMain.currentPlayer.gold + 100;
			SoundFX.io(0, 0.5f);
			countVal = countVal - 100;
		}
		while (countVal > 10)
		{
			yield return new WaitForSeconds(0.14f / fast);
			playerMain.currentPlayer.gold = playerMain.currentPlayer.gold + 10;
			SoundFX.io(0, 0.5f);
			countVal = countVal - 10;
		}
		while (countVal > 0)
		{
			yield return new WaitForSeconds(0.14f / fast);
			playerMain.currentPlayer.gold = playerMain.currentPlayer.gold + 1;
			SoundFX.io(0, 0.5f);
			countVal--;
		}

		// A last pause before countVal is zeroed and the step is released.
		yield return new WaitForSeconds(0.14f / fast);
		countVal = 0;
		stepActionDone = true;
	}

	/// <summary>
	/// Hides every inventory icon so only one item's icon shows at a time.
	/// </summary>
	public void invIconOff()
	{
		int i;
		for (i = 0; i < invIcons.Length; i++) {
			invIcons[i].renderer.enabled = false;
		}
	}

	/// <summary>
	/// Points activeText and activePicture at the current tab's parts and applies the current
	/// step's fade, picture, animation, movement, text and sound.
	/// </summary>
	public void LinkTab()
	{
		// Takes the first TextMesh under the tab.
		activeText = (TextMesh)instance.GetComponentInChildren(typeof(TextMesh));
		Component[] renderers = instance.GetComponentsInChildren(typeof(MeshRenderer));

		int i;

		for (i = 0; i < renderers.Length; i++) {
			// The picture is the MeshRenderer child named Picture; if several match, the last one
			// found is used.
			if (renderers[i].transform.name == "Picture") activePicture = renderers[i].transform;
		}

		// A fade starts from the opposite alpha; any other targetAlpha value leaves
		// targetAlphaDone as it was.
		if (infoStep[step].targetAlpha == "fadein") {
			Color fadeInColor = activeText.renderer.material.color;
			fadeInColor.a = 0;
			activeText.renderer.material.color = fadeInColor;
			_targetAlpha = 1;
			targetAlphaDone = false;
		} else if (infoStep[step].targetAlpha == "fadeout") {
			Color fadeOutColor = activeText.renderer.material.color;
			fadeOutColor.a = 1;
			activeText.renderer.material.color = fadeOutColor;
			_targetAlpha = 0;
			targetAlphaDone = false;
		}

		//reset the picture to null or it keeps the previous picture
		if (infoStep[step].picture) {
			activePicture.renderer.material = infoStep[step].picture;
			activePicture.renderer.enabled = true;

			//--iets verkeerd: er is geen medaille vermeldt, nooit wisten als er een is
			//geen medaille dus wegdoen
			if (infoStep[step].picture == medalPic[0]) {
				if (awarded != "no") infoStep[step].picture = generalMedalPic;
				else {
					activePicture.renderer.material = null;
					activePicture.renderer.enabled = false;
				}
			}
		} else {
			activePicture.renderer.material = null;
			activePicture.renderer.enabled = false;
		}

		//clip animatie afspelen
		if (infoStep[step].animate) activePicture.parent.GetComponent<Animation>().animation.Play();
		//check of de tab wel bewogen moet worden
		if (infoStep[step].startPos != infoStep[step].targetPos) movementDone = false;
		//vullen van de eerste line text
		if (infoStep[step].preText != string.Empty) activeText.text = infoStep[step].preText;
		//playsound
		if (infoStep[step].soundNr != -1 && silentSkip != true) SoundFX.io(infoStep[step].soundNr, 1f);
		// Cleared after each link, so one silent skip mutes exactly one tab's sound.
		silentSkip = false;
	}

	/// <summary>
	/// Hands control to gameMain.LoadMain as a coroutine run by this component.
	/// </summary>
	public void EndRoundFinisher()
	{
		Debug.Log("End of RoundFinisher");

		StartCoroutine(gameMain.LoadMain());
	}
}
