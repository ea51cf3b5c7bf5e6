/*
 * Hands this trigger's camera settings to the FollowCam on CartCam1 when a MineCart enters, then
 * blocks re-triggering until a countdown ends.
 */
using UnityEngine;

public class MovieCamTrigger : MonoBehaviour {
	public int camstate;
	public bool lockRoll = true;
	public Vector3 camposition;
	public Vector3 eulerRot = Vector3.zero;
	public Vector3 offset = Vector3.zero;
	public float restoretime;
	public float newHeight = -1;
	public float newDist = -1;
	public int newHeightDamp = -1;
	public int zoomFactor = -1;

	private float myTimer;

	void OnTriggerEnter(Collider hit) {
		if(hit.tag == "MineCart"){
			FollowCam followCam = GameObject.Find("CartCam1").GetComponent<FollowCam>();
			followCam.SetCam(camstate, lockRoll, restoretime, camposition, eulerRot, offset, newHeight, newDist, newHeightDamp, zoomFactor);
			transform.collider.enabled = false;
			myTimer = restoretime;
			// A restoretime of zero still locks the trigger for 2 seconds.
			if(myTimer == 0) myTimer = 2;
			enabled = true;
		}
	}

	void Update () {
		if(!GameMain.gamePaused){
			myTimer -= Time.deltaTime;
			// A player death ends the lockout early: the collider is re-enabled and Update stops
			// running.
			if(myTimer <= 0 || GameMain.playerDead){
				collider.enabled = true;
				enabled = false;
			}
		}
	}
}
