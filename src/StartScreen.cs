/*
 * Drives the pre-level start panel: the Start coroutine fills three text meshes with the level
 * title, the medal target times and the stored best run, then enables the component so Update can
 * listen for a tap, click or key. That input, or demo or tutorial mode directly, calls StartRound,
 * which releases the mine cart, waits, sets VR mode and the player's controls, fades in and
 * destroys the panel. The locked flag is shared between Start and StartRound and keeps repeated
 * input from starting the round twice.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;

[System.Serializable]
public class StartScreen : MonoBehaviour
{
	public string[] text;
	/// <summary>
	/// Three entries are used: 0 for the title, 1 for the award times and 2 for the fastest time
	/// with its medal line.
	/// </summary>
	public TextMesh[] textDisplay;
	
	private PlayerMain playerMain;
	private GameMain gameMain;
	private GameObject touched;
	
	/// <summary>
	/// True while StartRound runs, so the calls that Update repeats each frame while input is held
	/// do nothing.
	/// </summary>
	private bool locked;
	
	public Camera cam;
    /// <summary>
    /// Indexed 0 gold, 1 silver, 2 bronze; only the renderer of the earned medal is switched on.
    /// </summary>
    public Transform[] medals;

    
    public virtual IEnumerator Start()
    {
    	// Keeps Update from reading input until the text and references below are ready; it is
    	// re-enabled at the end.
    	enabled=false;
		if (!GameMain.demoMode && !GameMain.tutorialMode)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, 32.53121f, transform.localPosition.z);
			((FadeInOut)GameObject.Find("SYSTEM/CamPositioner/Main Camera/ScreenFader").GetComponent(typeof(FadeInOut))).FadeOut(1);
			
			if(GameObject.Find("LoadingScreen(Clone)")) StartCoroutine(EndLoadingScreen());
		}

		playerMain = (PlayerMain)GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain));
		gameMain = (GameMain)GameObject.Find("SYSTEM").GetComponent(typeof(GameMain));
		cam = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
		
		yield return new WaitForSeconds(0.05f);
		locked = false;
		gameMain.GuiPosition("StartScreen",false);
		int currentTheme = ((LevelSettings)GameObject.Find("SCENE/00LevelSettings").GetComponent(typeof(LevelSettings))).thisTheme;
		
		var bonus = gameMain.ReadLine("bonus");
		var gold = gameMain.ReadLine("gold");
		var silver = gameMain.ReadLine("silver");
		var bronze = gameMain.ReadLine("bronze");
		var medal = gameMain.ReadLine("medal");
		var awardtimes = gameMain.ReadLine("awardtimes");
		var fastesttime = gameMain.ReadLine("fastesttime");
		var by = gameMain.ReadLine("by");
		var norecord = gameMain.ReadLine("norecord");
		
		string currentlevelPlayerTime=null;
		string currentlevelPlayerName=null;
		levelTimes[] currentlevelTimes=null;
		awardBonusTime[] currentlevelBonusTimes=null;
		string themeName=null;
		
		if(GameMain.demoMode)
		{
			StartCoroutine(StartRound("demo"));
			yield break;
		}
		// Negative theme values mean tutorial: the panel shows a fixed title, starts the round at
		// once and is moved 10 units up.
		if(currentTheme <= -1)
		{
			themeName=gameMain.ReadLine("tutorial");
			
			textDisplay[0].text="TUTORIAL";
			textDisplay[1].text=string.Empty;
			textDisplay[2].text=string.Empty;

			StartCoroutine(StartRound("tutorial"));

			transform.position = new Vector3(transform.position.x, transform.position.y + 10, transform.position.z);
			yield break;
		}

		else if(currentTheme==0)
		{
			// Each theme picks the key prefixes for saved settings and the matching in-memory time
			// tables; theme 3 reuses the bonus text as its name.
			themeName=gameMain.ReadLine("mine");
			currentlevelPlayerTime = "minesLevelTime";
			currentlevelPlayerName = "minesLevelName";
			currentlevelTimes=playerMain.minesPlayerLevelTimes;
			currentlevelBonusTimes=playerMain.minesBonusTimes;
		}
		
		else if(currentTheme==1)
		{
			themeName=gameMain.ReadLine("industrial");
			currentlevelPlayerTime = "indusLevelTime";
			currentlevelPlayerName = "indusLevelName";
			currentlevelTimes=playerMain.indusPlayerLevelTimes;
			currentlevelBonusTimes=playerMain.indusBonusTimes;
		}
		
		else if(currentTheme==2)
		{
			themeName=gameMain.ReadLine("temple");
			currentlevelPlayerTime = "templeLevelTime";
			currentlevelPlayerName = "templeLevelName";
			currentlevelTimes=playerMain.templePlayerLevelTimes;
			currentlevelBonusTimes=playerMain.templeBonusTimes;
		}
		
		else if(currentTheme==3)
		{
			themeName=gameMain.ReadLine("bonus");
			currentlevelPlayerTime = "bonusLevelTime";
			currentlevelPlayerName = "bonusLevelName";
			currentlevelTimes=playerMain.bonusPlayerLevelTimes;
			currentlevelBonusTimes=playerMain.bonusBonusTimes;
		}


		// The saved key is prefix + level number + profile, for example minesLevelTime + 4 +
		// profile; a stored value of 0 counts as nothing saved, so the in-memory entry is kept.
		if(Settings.ReadFloat(string.Empty + currentlevelPlayerTime + GameMain.thisLevel + GameMain.currentProfile) != 0)
		{
			currentlevelTimes[GameMain.thisLevel].levelTime = Settings.ReadFloat(currentlevelPlayerTime + GameMain.thisLevel + GameMain.currentProfile);
			currentlevelTimes[GameMain.thisLevel].levelName = Settings.ReadString(currentlevelPlayerName + GameMain.thisLevel + GameMain.currentProfile);

		}


		textDisplay[0].text=themeName.ToUpper() + " " + GameMain.thisLevel;
		
		// Each target time is formatted by SecondsToDisplayTimeFrag and indented under the award
		// heading.
		textDisplay[1].text=awardtimes + ":\n   " + gold + "  - " + gameMain.SecondsToDisplayTimeFrag(currentlevelBonusTimes[GameMain.thisLevel].goldTime) + " \n   " + silver + " - " + gameMain.SecondsToDisplayTimeFrag(currentlevelBonusTimes[GameMain.thisLevel].silverTime) + " \n   " + bronze + " - " + gameMain.SecondsToDisplayTimeFrag(currentlevelBonusTimes[GameMain.thisLevel].bronzeTime);
		
		// A time of 99999 or more means no run has been recorded for this level.
		if(currentlevelTimes[GameMain.thisLevel].levelTime < 99999)
		{
			textDisplay[2].text=fastesttime + ": " + gameMain.SecondsToDisplayTimeFrag(currentlevelTimes[GameMain.thisLevel].levelTime)  + " " + by +" "+ currentlevelTimes[GameMain.thisLevel].levelName;
		
			// Checked from gold down, so the best medal wins: with gold 30, silver 40 and bronze
			// 50, a time of 35 fails gold and matches silver, showing medals[1]; a time above 50
			// gets no medal line.
			if(currentlevelTimes[GameMain.thisLevel].levelTime <= currentlevelBonusTimes[GameMain.thisLevel].goldTime)
			{
				textDisplay[2].text += "\n" + gold + " " + medal;
				medals[0].renderer.enabled = true;
			}
		
			else if(currentlevelTimes[GameMain.thisLevel].levelTime <= currentlevelBonusTimes[GameMain.thisLevel].silverTime)
			{
				textDisplay[2].text += "\n" + silver + " " + medal;
				medals[1].renderer.enabled = true;
			}
		
			else if(currentlevelTimes[GameMain.thisLevel].levelTime <= currentlevelBonusTimes[GameMain.thisLevel].bronzeTime)
			{
				textDisplay[2].text += "\n" + bronze + " " + medal;
				medals[2].renderer.enabled = true;
			}
		}
		else
			textDisplay[2].text = fastesttime + ": " + norecord;

		// Only from here can Update start the round.
		enabled = true;
    }
    
    public virtual void Update()
    {
    	// (0,0) stands for no input, so a press at the exact screen origin is ignored.
    	Vector2 point = HitDetect();

		if(point!=new Vector2(0,0))
		{
	    // Get the object whose collider got hit
		touched = ObjectFromPosition(point);
		// Only a hit on the object named StartRound counts; other hits do nothing.
		if(touched && touched.name == "StartRound")
		{
			((ButtonTouchAnimation)touched.GetComponent(typeof(ButtonTouchAnimation))).Wobble();
			
			StartCoroutine(StartRound("normal"));
		}
		}
		
		else if(Input.anyKey)
		{
			((ButtonTouchAnimation)GetComponentInChildren(typeof(ButtonTouchAnimation))).Wobble();
			// With no pointer press, any held key starts the round as well.
			StartCoroutine(StartRound("normal"));
		}
    }

    public virtual IEnumerator StartRound(string startType)
    {
		if(locked==false)
		{
			locked = true;
			
			gameMain.GuiPosition("back",false);
			
			// Demo and tutorial starts skip this fade-out, and only normal starts copy the
			// player's input settings to Controller below.
			if(startType=="normal")
				((FadeInOut)GameObject.Find("SYSTEM/CamPositioner/Main Camera/ScreenFader").GetComponent(typeof(FadeInOut))).FadeOut(1);

			var cart = (MineCartEngine)GameObject.Find("MineCart").GetComponent(typeof(MineCartEngine));
			// Making the cart non-kinematic hands it to physics before its StartShift coroutine
			// runs.
			cart.transform.rigidbody.isKinematic=false;
			StartCoroutine(cart.StartShift());
			
			// The cart moves during this pause, before VR mode is set and the screen fades in.
			yield return new WaitForSeconds(1.2f);
			
			((VrSetting)GameObject.Find("SYSTEM").GetComponent(typeof(VrSetting))).SetVRMode();

			if(startType=="normal")
			{
				Controller.inputType = playerMain.currentPlayer.playerSystemSettings.inputType;
				Controller.accEnabled = playerMain.currentPlayer.playerSystemSettings.useAccelerometer;
			}
			
			((FadeInOut)GameObject.Find("SYSTEM/CamPositioner/Main Camera/ScreenFader").GetComponent(typeof(FadeInOut))).FadeIn(1);
			
			locked = false;
			
			// The panel destroys itself, so its Update can no longer start another round.
			Destroy(gameObject);
		}
    }
    
    public virtual IEnumerator EndLoadingScreen()
    {
    	// Waits one second before fading in and removing the loading screen object.
    	yield return new WaitForSeconds(1);
    	((FadeInOut)GameObject.Find("SYSTEM/CamPositioner/Main Camera/ScreenFader").GetComponent(typeof(FadeInOut))).FadeIn(1);
    	Destroy(GameObject.Find("LoadingScreen(Clone)"));
    }

	/// <summary>
	/// Casts a ray from cam through the screen point and returns the hit collider's object, or null
	/// on a miss.
	/// </summary>
	public virtual GameObject ObjectFromPosition(Vector2 position)
    {
    	GameObject obj = null;
		RaycastHit hit = new RaycastHit();
		var ray = cam.ScreenPointToRay(position);
		
     	if (Physics.Raycast(ray, out hit))
		obj = hit.collider.gameObject;

        return obj;
    }
    
    public virtual Vector2 HitDetect()
    {
		var point = new Vector2(0, 0);
		
		// Touch comes first; the mouse is read only when no finger is down, and only while the
		// left button is held.
		if (Input.touchCount > 0)
			point = Input.GetTouch(0).position;
		else
			if (Input.GetMouseButton(0))
				point = Input.mousePosition;

		return point;
    }
}
