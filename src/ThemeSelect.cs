/*
 * Runs a theme carousel: it spawns one child per theme prefab in a row along local z, slides the
 * row one spacing step at a time, and swaps the background to match the current step. Taps on a
 * theme either open a purchase prompt for the theme after the player's current one, or save the
 * chosen theme and pass control to the level-select menu through MainSettings. stepPos holds the
 * target z: ShiftLevels changes it, Update slides the transform toward it, and SetBackGround
 * divides it by spacing to pick the background.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ThemeSelect : MonoBehaviour
{
	// Our settings vars
	private GameObject obj;
	private Transform instance;
	private Transform cam;
	private PlayerMain playerMain;
	
	/// <summary>
	/// Unit direction along local z while a slide runs, zero when idle; ShiftLevels sets it and
	/// Update clears it on arrival.
	/// </summary>
	private Vector3 moveThemeDir;
	public bool enableInput = true;
	
	public int selectedTheme;	
	public Transform unlocker;
	public Vector3 unlockerPos;
	public int price;
	
	/// <summary>
	/// Target local z of the row; ShiftLevels keeps it between 0 and spacing*(themeItems.Length-1).
	/// </summary>
	public float stepPos;
	public Transform[] themeItems;
	public Transform[] levelSelect;
	public float spacing;
	
	public FadeInOut fader;
	public Transform[] showBackground;

	
	public void Start () {
		playerMain = (PlayerMain) GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain));	
		cam = GameObject.Find("Main Camera").transform;
		
		// Instantiate all levels
		float posOffy = 0;
		for(int i=0; i< themeItems.Length;i++) {
			// Copies start four units back and half a unit aside, each one spacing further back,
			// so with spacing 2 the third theme sits at z offset -8.
			Transform t = (Transform) Instantiate(themeItems[i],transform.localPosition + new Vector3(0.5f,0f,-4+posOffy), Quaternion.Euler(0,0,0));
			t.transform.parent = transform;
			t.name =  themeItems[i].name;
			posOffy -= spacing;
		}

		// The last played theme is restored by moving the row forward one spacing per theme, e.g.
		// lastPlayedTheme 2 with spacing 2 adds 4; stepPos gets the same offset so no slide
		// starts.
		float lastLevelPos = (transform.localPosition.z + playerMain.currentPlayer.playerSystemSettings.lastPlayedTheme * spacing);
		Vector3 loadPos = transform.localPosition;
		loadPos.z = lastLevelPos;
		transform.localPosition = loadPos;
		stepPos += playerMain.currentPlayer.playerSystemSettings.lastPlayedTheme * spacing;

		StartCoroutine(SetBackGround());
	}
	
	// Update is called once per frame
	public void Update () {	

		 if(Input.GetMouseButtonUp(0) || Input.GetButton("Submit")){
			obj = Interface.ObjectFromHit();
			 
			// enableInput stays false until no touch, mouse button or Submit is held, so one
			// press triggers one action only.
			if(enableInput && obj) {
				 enableInput=false;

				  if(obj.GetComponent(typeof(ButtonTouchAnimation)))
				((ButtonTouchAnimation)obj.GetComponent(typeof(ButtonTouchAnimation))).Wobble();
		        // Only the theme right after the player's current one can be bought, and only
		        // while levelstate is "unlockable"; that theme does nothing in any other state,
		        // and every other theme opens level select.
		        if(obj.GetComponent(typeof(ThemeItem)))//you selected theme
		        {

			       selectedTheme = ((ThemeItem)obj.GetComponent(typeof(ThemeItem))).myTheme;
		         if(playerMain.currentPlayer.theme +1 == selectedTheme){ //next theme to unlock
		             if(playerMain.currentPlayer.levelstate  == "unlockable"){
		              print("Start Unlocking Stuff");
				      instance = (Transform)Instantiate(unlocker, unlockerPos, transform.rotation);
		              instance.eulerAngles = Vector3.zero;
                      price = ((ThemeItem)obj.GetComponent(typeof(ThemeItem))).themePrice;
              		  ((TextMesh)instance.GetComponentInChildren(typeof(TextMesh))).text = "Unlock theme "+selectedTheme+" ?"+"\ncost "+price+" gold";
		            }
                     }else{
				      // The theme number comes from the object name with every T removed, so "T3"
				      // gives 3.
				      string nr = obj.name;
				      nr = nr.Replace("T",string.Empty);
				      int themeNumber = (int)float.Parse(nr);				
				     //load level select
					this.enabled = false;
					// Update was disabled just before this, so further taps are ignored; the
					// coroutine still runs on the disabled behaviour.
					StartCoroutine(LoadLevelSelect(themeNumber));
			       }
              
		        }else if(obj.name == "unlocklevel"){    // YES UNLOCK		                  
		                  // A purchase takes the gold, makes the theme the player's level, sets
		                  // levelstate to "locked" and saves; with too little gold only the
		                  // balance is shown.
		                  if(playerMain.currentPlayer.gold >= price){
		                  print("UNLOCK");
		                  ((TextMesh)instance.GetComponentInChildren(typeof(TextMesh))).text = "Unlocked Level "+selectedTheme;
		                  playerMain.currentPlayer.gold -= price;
            			  playerMain.currentPlayer.level = selectedTheme;
           				  SoundFX.io(10,1);
           				  playerMain.currentPlayer.levelstate  = "locked";
						  playerMain.WritePlayerStats();
				           }else{
				           // Complain !  not enough gold
				           ((TextMesh)instance.GetComponentInChildren(typeof(TextMesh))).text = "Sorry!\nYou only have\n"+playerMain.currentPlayer.gold+" gold";
				           SoundFX.io(21,1.0f);
				           Destroy(obj.gameObject);
                       }
                       
                      	// After either result the cancel button goes and the hidden OK button
                      	// becomes visible and clickable to close the prompt.
                      	Destroy(obj.gameObject);
		              	Destroy(GameObject.Find("cancelunlock"));
                      	GameObject okbutton = GameObject.Find("unlockOKbutton");
                      	okbutton.transform.collider.enabled = true;
              			okbutton.transform.renderer.enabled = true;
		              }else if(obj.name == "cancelunlock"){   // NO donnot
		              Destroy(instance.gameObject);

		              }else if(obj.name == "unlockOKbutton"){  // OKAY
		              Destroy(instance.gameObject);
		              
		              }else if(obj.name == "NextThemeButton")ShiftLevels("Left");
		      else if(obj.name == "LastThemeButton")ShiftLevels("Right");
		        
	 }
	}
	if(moveThemeDir != Vector3.zero){
		transform.Translate(moveThemeDir * Time.deltaTime);
		
		// Translate moves one unit per second in local space; a forward slide snaps once z passes
		// stepPos - 0.05, e.g. stepPos 4 snaps at 3.96, and the backward case mirrors it.
		if(moveThemeDir == new Vector3(0f,0f,1f))if(transform.localPosition.z > -0.05f + stepPos){
			Vector3 lp = transform.localPosition;
			lp.z = stepPos;
			transform.localPosition = lp;
			moveThemeDir = Vector3.zero;
		}
		if(moveThemeDir == new Vector3(0f,0f,-1f))if(transform.localPosition.z < 0.05f + stepPos){
			Vector3 lp = transform.localPosition;
			lp.z = stepPos;
			transform.localPosition = lp;
			moveThemeDir = Vector3.zero;
		}	
	}
	
	// Input is re-armed only after every touch, mouse button and Submit is released.
	if(Input.touchCount==0 && !Input.GetMouseButton(0) && !Input.GetButton("Submit"))enableInput = true;

	}
	
	
/// <summary>
/// Saves the theme zero-based (theme 3 as 2), resetting lastPlayedLevel to 1 only when the theme
/// changed; after 0.4 s MainSettings shows level select, and 0.5 s later the parent object is
/// destroyed along with this carousel.
/// </summary>
public IEnumerator LoadLevelSelect(int number){
       if(playerMain.currentPlayer.playerSystemSettings.lastPlayedTheme != number -1)playerMain.currentPlayer.playerSystemSettings.lastPlayedLevel = 1;
       playerMain.currentPlayer.playerSystemSettings.lastPlayedTheme = number -1;
       playerMain.WritePlayerStats();
       
       yield return new WaitForSeconds(0.4f);
        	MainSettings mainsettings = (MainSettings) GameObject.Find("SettingsPannel").GetComponent(typeof(MainSettings));
       mainsettings.menuState = "LoadSelectLevel";
       
       yield return new WaitForSeconds(0.5f);
       Destroy( transform.parent.gameObject );
}
	
	/// <summary>
	/// With four themes and spacing 2, stepPos moves through 0, 2, 4 and 6; a step past either end
	/// is ignored and starts no fade.
	/// </summary>
	public void ShiftLevels(string direction){
	
	if(direction == "Left"){
		if(stepPos < spacing*themeItems.Length - spacing){
			moveThemeDir = new Vector3(0f,0f,1f);
			stepPos += spacing;
			StartCoroutine(SetBackGround());
		}
	}else if(direction == "Right"){
		if(stepPos > 0){
			moveThemeDir = new Vector3(0f,0f,-1f);
			stepPos -= spacing;
			StartCoroutine(SetBackGround());
		}
	}
	}
	
/// <summary>
/// Fades out for half a second, then shows only background stepPos/spacing, e.g. stepPos 4 with
/// spacing 2 shows index 2; showBackground needs at least four entries.
/// </summary>
public IEnumerator SetBackGround(){
		// fadeout
		fader.FadeOut(0.5f);
		
		yield return new WaitForSeconds(0.5f);
		
		//turn all off
		showBackground[0].renderer.enabled = false;
		showBackground[1].renderer.enabled = false;
		showBackground[2].renderer.enabled = false;
		showBackground[3].renderer.enabled = false;
	
		//check which is on
		showBackground[(int)(stepPos/spacing)].renderer.enabled = true;

		
		//fadein
		fader.FadeIn(0.5f);
		
	}

	
	/// <summary>
	/// Destroys this object after one second.
	/// </summary>
	public IEnumerator UnloadThemeSelect(){

	
		yield return new WaitForSeconds(1);
				Destroy(gameObject);

	}
}
