/*
 * Runs a trap's animation while enabled and stops and resumes it with the game's pause state.
 * After a player death it rewinds the animation and restores the local pose recorded in Start.
 * Start leaves the component disabled until Activate is called.
 */
using UnityEngine;
using System.Collections;

	[System.Serializable]
	public class TrapAnimationHandler : MonoBehaviour {
	
	public Animation myAnimation;
	public bool resetOnDead = true;
	
	private Vector3 startPos;
	private Quaternion startRot;
	
	private bool imPaused = false;
	
	virtual public void Start (){

		startPos = transform.localPosition;
		startRot = transform.localRotation;
		
		if(!myAnimation)
			if(GetComponent<Animation>().animation.clip)
				myAnimation = GetComponent<Animation>().animation;
			else
				Debug.Log("Can not find animationClip"+ transform.name + transform.position);
		enabled = false;
	} virtual public void Update (){
		
		if(GameMain.gamePaused){
			// imPaused makes Stop and Play happen once per pause change rather than every frame.
			if(!imPaused)
			{
				imPaused = true;
				myAnimation.Stop();
			}
		}
		else if(imPaused){
			imPaused = false;
			myAnimation.Play();
		}
		
		// Disabling at once starts one Reset coroutine per death; it puts the trap back after 3
		// seconds.
		if(GameMain.playerDead && resetOnDead) { enabled = false; StartCoroutine(Reset()); }
	}
	
	virtual public IEnumerator Reset (){
		yield return new WaitForSeconds(3);
		myAnimation.Stop();
		myAnimation.Rewind();
		transform.localPosition = startPos;
		transform.localRotation = startRot;
		enabled = false;
	}
	
	virtual public void Activate (){
		// Stopping coroutines cancels a pending Reset, so it cannot rewind a trap that was just
		// activated again.
		StopAllCoroutines();
		enabled = true;
		myAnimation.Play();
	}
	virtual public void Main(){}
}
