/*
 * Runs a swipe-driven theme carousel: it spawns the same row of themes along local z, which touch
 * swipes or a vertical joystick drag, and which eases to rest at the theme whose background is
 * showing. While dragging, Update turns the row's z into a background index each frame, and
 * SetBackGround records it in lastPos. Once input stops, Update lerps z toward lastPos/2, so the
 * shown background also decides where the row settles. Taps on themes and on the purchase prompt
 * are handled the same way as dragging ends, and buying or opening a theme saves player stats.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ThemeSelect2 : MonoBehaviour
{
	// Our settings vars
	private GameObject obj;
	private Transform instance;
	private Transform cam;
	private PlayerMain playerMain;
	
	/// <summary>
	/// Background index last shown, stored as a float; the resting z is half of it.
	/// </summary>
	public float lastPos;
	public bool imSwiping;
	/// <summary>
	/// A frame's swipe step must be larger than this before a drag starts, so small movements still
	/// count as taps.
	/// </summary>
	public float swipeTrsHold = 0.01f;
	
	public bool enableInput = true;
	public int selectedTheme;	
	public Transform unlocker;
	public Vector3 unlockerPos;
	public int price;
	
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
		int count = 0;
		for(int items=0; items< themeItems.Length;items++) {
			Transform t = (Transform) Instantiate(themeItems[count],transform.localPosition + new Vector3(0.5f,0f,-4+posOffy), Quaternion.Euler(0,0,0));
			t.transform.parent = transform;
			t.name =  themeItems[count].name;
			count ++;
			posOffy -= spacing;
		}
		
		// The starting background is the last played theme, which also sets lastPos so the row
		// glides there.
		StartCoroutine(SetBackGround(playerMain.currentPlayer.playerSystemSettings.lastPlayedTheme));
			stepPos += playerMain.currentPlayer.playerSystemSettings.lastPlayedTheme * spacing;
	}
	
	// Update is called once per frame
	public void Update () {	
		
		float zStep = 0;
		float backgroundIndex = 0;
	
		// NEW SWIPE CODE
		if(Interface.CheckForSwipe().x != 0){
			// Swipe x is flipped, scaled by frame time and divided by 8; e.g. x -40 at 0.02 s per
			// frame gives 0.1, above the default threshold of 0.01.
			zStep = (-Interface.CheckForSwipe().x *Time.deltaTime) /8;
			if(zStep > swipeTrsHold || zStep < -swipeTrsHold)imSwiping = true;			
					}else if(Input.GetAxis("Joystick1_Ver") != 0){
						// The joystick drags only beyond half deflection, moving z by the axis
						// value per second; inside that dead zone dragging ends.
						if(Mathf.Abs(Input.GetAxis("Joystick1_Ver")) >0.5f){
									imSwiping = true;
									zStep = Input.GetAxis("Joystick1_Ver") *Time.deltaTime;										
											} else imSwiping = false;
					}
	
	     if(imSwiping){
			
			// The release that ends a drag is not also read as a tap, because this frame takes the
			// swiping branch.
			if(Input.GetMouseButtonUp(0) 
			|| SInput.GetButtonUp("Joystick_TimeStretcher")
			|| SInput.GetButtonUp("Joystick_GoldMagnet")
			|| Input.GetButtonUp("Submit")){
				imSwiping = false;
				
				
			}
						
	}else{	    // END SWIPE CODE	
	        
	        // The tap point is the mouse position on release, or for a button release the screen
	        // point of GuiPointer; otherwise it stays (0,0).
	        Vector2 swipeOrTap = new Vector2();
			 if(Input.GetMouseButtonUp(0)){
				 swipeOrTap = Input.mousePosition;
			 }else {
					if( Input.GetMouseButtonUp(0) 
						|| SInput.GetButtonUp("Joystick_TimeStretcher") 
						|| SInput.GetButtonUp("Joystick_GoldMagnet") 
						|| Input.GetButtonUp("Submit")
						){
				 Transform gp = GameObject.Find("GuiPointer").transform;
				 swipeOrTap = Camera.main.WorldToScreenPoint(gp.position);
			 }}
			 obj = Interface.ObjectFromHitUp(swipeOrTap);
			 
			  
			 if(obj){

				  if(obj.GetComponent(typeof(ButtonTouchAnimation)))
				((ButtonTouchAnimation)obj.GetComponent(typeof(ButtonTouchAnimation))).Wobble();
		        if(obj.GetComponent(typeof(ThemeItem)))//you selected theme
		        {

			       selectedTheme = ((ThemeItem)obj.GetComponent(typeof(ThemeItem))).myTheme;
		         // Only the next theme can be bought, and only while "unlockable"; other themes
		         // open level select, name "T3" giving theme 3.
		         if(playerMain.currentPlayer.theme +1 == selectedTheme){ //next theme to unlock
		             if(playerMain.currentPlayer.levelstate  == "unlockable"){
		              print("Start Unlocking Stuff");
				      instance = (Transform)Instantiate(unlocker, unlockerPos, transform.rotation);
		              instance.eulerAngles = Vector3.zero;
                      price = ((ThemeItem)obj.GetComponent(typeof(ThemeItem))).themePrice;
              		  ((TextMesh)instance.GetComponentInChildren(typeof(TextMesh))).text = "Unlock theme "+selectedTheme+" ?"+"\ncost "+price+" gold";
		            }
                     }else{
				      string nr = obj.name;
				      nr = nr.Replace("T",string.Empty);
				      int theme = (int)float.Parse(nr);				
				     //load level select
					this.enabled = false;
					StartCoroutine(LoadLevelSelect(theme));
			       }
              
		        }else if(obj.name == "unlocklevel"){    // YES UNLOCK
		                  
		                  // A purchase takes the gold, makes the theme the player's level, sets
		                  // levelstate to "locked" and saves; with too little gold only the
		                  // balance is shown.
		                  if(playerMain.currentPlayer.gold >= price){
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
                      	// becomes clickable to close the prompt.
                      	Destroy(obj.gameObject);
		              	Destroy(GameObject.Find("cancelunlock"));
                      	GameObject okbutton = GameObject.Find("unlockOKbutton");
                      	okbutton.transform.collider.enabled = true;
              			okbutton.transform.renderer.enabled = true;
		              }else if(obj.name == "cancelunlock"){   // NO donnot
		              Destroy(instance.gameObject);

		              }else if(obj.name == "unlockOKbutton"){  // OKAY
		              Destroy(instance.gameObject);
		              
		              }
		      
		      
		        obj = null;
	 }
	}
	
	
	
	if(imSwiping){
		transform.Translate(new Vector3(0,0,zStep));
		// z*2+0.5 truncated rounds z to the nearest half unit, e.g. z 0.8 gives 2.1 and index 2;
		// SetBackGround is started every frame but does nothing until the index changes.
		backgroundIndex = transform.localPosition.z * 2 + 0.5f;
		

		StartCoroutine(SetBackGround((int)backgroundIndex));
	}
		else{

			Vector3 lp = transform.localPosition;
			// Each frame z moves the fraction 4*deltaTime of the remaining way, about 6.7% at 60
			// fps, so the motion slows near the target.
			lp.z = Mathf.Lerp(transform.localPosition.z,lastPos/2,4*Time.deltaTime);
			transform.localPosition = lp;

		}
	

	// Both kinds of move end clamped between 0 and spacing*(themeItems.Length-1).
	if(transform.localPosition.z > spacing*themeItems.Length - spacing){
	Vector3 maxPos = transform.localPosition;
	maxPos.z = spacing*themeItems.Length - spacing;
	transform.localPosition = maxPos;
	zStep = 0;
	}
	else if(transform.localPosition.z< 0){
	
	Vector3 minPos = transform.localPosition;
	minPos.z = 0;
	transform.localPosition = minPos;
	zStep = 0;
	}
	
	}
	
	
/// <summary>
/// Saves the theme zero-based, resetting lastPlayedLevel to 1 when it changed; after 0.4 s
/// MainSettings shows level select, and 0.5 s later the parent is destroyed.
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
	

	
public IEnumerator SetBackGround(int nr){
		// fadeout
		if(nr != lastPos){
		lastPos = nr;
		fader.FadeOut(0.3f);
		
		yield return new WaitForSeconds(0.3f);
		
		//turn all off
		showBackground[0].renderer.enabled = false;
		showBackground[1].renderer.enabled = false;
		showBackground[2].renderer.enabled = false;
		showBackground[3].renderer.enabled = false;
	
		//check which is on
		showBackground[nr].renderer.enabled = true;

		
		//fadein
		fader.FadeIn(0.3f);
		}
		
	}

	
	/// <summary>
	/// Destroys this object after one second.
	/// </summary>
	public IEnumerator UnloadThemeSelect(){

	
		yield return new WaitForSeconds(1);
				Destroy(gameObject);

	}
}
