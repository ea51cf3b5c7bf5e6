/*
 * Grows a radial item menu from zero scale and shows only the booster, magnet and time-stretch
 * items held in the player or level inventory. Their colliders are enabled once the menu is fully
 * open. Four seconds after Start it shrinks again. When it is nearly gone it waits briefly,
 * re-enables the collider of recallCMB and destroys its own object.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class CenterMenu : MonoBehaviour {

	private Transform myTransform;
	
	private PlayerMain playerMain;
	private bool spawn = true;
	private bool unSpawn;
	
	private float scale;
	
	
	public Transform booster;
	public Transform magnet; 
	public Transform timeStretch; 
	public Transform camswitch;
	
	public GameObject recallCMB;

 
	public IEnumerator Start () {
			myTransform = transform;
		// scale is still 0 here, so the menu starts invisible.
		transform.localScale = new Vector3(scale, scale, scale);
		
		playerMain = GameObject.Find("SYSTEM").GetComponent<PlayerMain>();
		
			if (playerMain.currentPlayer.inventory.goldmagnet > 0 || playerMain.currentLevel.inventory.goldmagnet > 0)	magnet.renderer.enabled = true; 
			if (playerMain.currentPlayer.inventory.booster > 0    || playerMain.currentLevel.inventory.booster > 0) 		booster.renderer.enabled = true; 
			if (playerMain.currentPlayer.inventory.timeStretch > 0|| playerMain.currentLevel.inventory.timeStretch > 0)	timeStretch.renderer.enabled = true;
			
			
		yield return new WaitForSeconds(4); //MENUTIME: time before it disappears if inactive
		
		UnSpawn();//count down
	}
	
	
	public void Update () {
		if (spawn){	
			// Growing at 3 per second, reaching 1.3 takes about 0.43 seconds, and colliders are
			// enabled only then, so items can't be hit while the menu is growing.
			scale = scale + 3 * Time.deltaTime;
			myTransform.localScale = new Vector3(scale, scale, scale);
			
			if (scale > 1.3f){
				scale = 1.3f;
				myTransform.localScale = new Vector3(scale, scale, scale);
				
				SetColliders();
				
				spawn = false;
			}
		}
		else if (unSpawn){
			scale = scale - 3 * Time.deltaTime;
			myTransform.localScale = new Vector3(scale, scale, scale);
			
			if (scale < 0.05f){
				unSpawn = false;
				
				StartCoroutine(HoldSecBeforeEnablingCenterButton());
			}
		}
		
	}
	
	public void SetColliders(){
		if (playerMain.currentPlayer.inventory.goldmagnet > 0 || playerMain.currentLevel.inventory.goldmagnet > 0) magnet.collider.enabled = true;
		if (playerMain.currentPlayer.inventory.booster > 0 	  || playerMain.currentLevel. inventory.booster > 0)   booster.collider.enabled = true;
		if (playerMain.currentPlayer.inventory.timeStretch > 0|| playerMain.currentLevel.inventory.timeStretch > 0)  timeStretch.collider.enabled = true;
	
		// The camera switch is always offered, unlike the three stock-dependent items.
		camswitch.collider.enabled = true;
	}
		
		
	public void UnSpawn(){
			magnet.collider.enabled = false;
			booster.collider.enabled = false;
			timeStretch.collider.enabled = false;
			camswitch.collider.enabled = false;
			
			unSpawn = true;
	}

	public IEnumerator HoldSecBeforeEnablingCenterButton (){
		// Waits 0.4 seconds after the menu has shrunk before the recall button becomes hittable
		// again.
		yield return new WaitForSeconds(0.4f);
		
		if (recallCMB)	recallCMB.collider.enabled = true;
		Destroy(gameObject);	
	}
}
