/*
 * Slides a tab of power-up buttons in, keeps it open for a fixed time and slides it back out.
 * Spawn shows the buttons for items the player or level holds and starts the cycle; Update moves
 * the tab and, once it is in place, SetColliders makes those buttons clickable. UnSpawn hides and
 * disables the buttons and starts the slide back, and Update re-enables the tab's own collider
 * once it has returned.
 */
using UnityEngine;

[System.Serializable]
public class TabShifter : MonoBehaviour {
	
	private Transform myTransform;
	
	private bool shiftIn = true;
	
	private PlayerMain playerMain;
	
	private float waitTimer = 4;
	
	public Transform magnet;
	public Transform booster;
	public Transform timeStretch;
	public Transform camSwitch;
	
	public virtual void Start ()
	{
		myTransform = transform;
		playerMain = (PlayerMain)GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain));
		this.enabled = false;
		magnet.collider.enabled = false;
		magnet.renderer.enabled = false;
		booster.collider.enabled = false;
		booster.renderer.enabled = false;
		timeStretch.collider.enabled = false;
		timeStretch.renderer.enabled = false;
		// camSwitch only has its collider turned off here; its renderer is left as it is.
		camSwitch.collider.enabled = false;
	}
	
	public virtual void Spawn ()
	{
		this.enabled = true;
		
		// The tab's own collider stays off until the tab has fully returned, so it cannot be
		// triggered again mid-cycle.
		myTransform.collider.enabled = false;
		shiftIn = true;
		if (playerMain.currentPlayer.inventory.goldmagnet > 0 || playerMain.currentLevel.inventory.goldmagnet > 0)
			magnet.renderer.enabled = true;
		if (playerMain.currentPlayer.inventory.booster > 0 || playerMain.currentLevel.inventory.booster > 0)
			booster.renderer.enabled = true;
		if (playerMain.currentPlayer.inventory.timeStretch > 0 || playerMain.currentLevel.inventory.timeStretch > 0)
			timeStretch.renderer.enabled = true;
		
		// The 4 s wait counts from Spawn, so it includes the slide-in.
		waitTimer = 4;
	}

	public virtual void Update ()
	{
		waitTimer -= Time.deltaTime;
		if (shiftIn) {
			Vector3 localPosition = myTransform.localPosition;
			// Slides in at 0.25 units per second from z 0 to -0.1, about 0.4 s, then clamps and
			// enables the buttons.
			localPosition.z = localPosition.z - 0.25f*Time.deltaTime;
			myTransform.localPosition = localPosition;
			if (myTransform.localPosition.z <= -0.1f) {
				shiftIn = false;
				localPosition = myTransform.localPosition;
				localPosition.z = -0.1f;
				myTransform.localPosition = localPosition;
				SetColliders();
			}
		} else if (waitTimer <= 0) {
			// UnSpawn runs on each frame of the slide back, keeping the buttons disabled until the
			// tab is home.
			UnSpawn();
			Vector3 localPosition = myTransform.localPosition;
			localPosition.z = localPosition.z + 0.5f*Time.deltaTime;
			myTransform.localPosition = localPosition;
			if (myTransform.localPosition.z >= 0) {
				this.enabled = false;
				localPosition = myTransform.localPosition;
				localPosition.z = 0;
				myTransform.localPosition = localPosition;
				myTransform.collider.enabled = true;
			}
		}
	}

	public virtual void SetColliders ()
	{
		if (playerMain.currentPlayer.inventory.goldmagnet > 0 || playerMain.currentLevel.inventory.goldmagnet > 0)
			magnet.collider.enabled = true;
		if (playerMain.currentPlayer.inventory.booster > 0 || playerMain.currentLevel.inventory.booster > 0) 
			booster.collider.enabled = true;
		if (playerMain.currentPlayer.inventory.timeStretch > 0 || playerMain.currentLevel.inventory.timeStretch > 0) 
			timeStretch.collider.enabled = true;
		camSwitch.collider.enabled = true;
	}

	/// <summary>
	/// Zeroing the timer and clearing shiftIn lets other code cut the wait short and send the tab
	/// back at once.
	/// </summary>
	public virtual void UnSpawn ()
	{
		magnet.collider.enabled = false;
		magnet.renderer.enabled = false;
		booster.collider.enabled = false;
		booster.renderer.enabled = false;
		timeStretch.collider.enabled = false;
		timeStretch.renderer.enabled = false;
		camSwitch.collider.enabled = false;
		shiftIn = false;
		waitTimer = 0;
		this.enabled = true;
	}

}
