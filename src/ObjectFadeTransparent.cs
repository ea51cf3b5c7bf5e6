/*
 * Steps a material's alpha at a fixed period after a start delay. FadeIn and FadeOut set the
 * starting alpha, direction and period, and Update applies one speedInterval step per period until
 * alpha reaches 0 or 1. back reverses the fade once. At the end of a fall, the object can be
 * destroyed or its renderer hidden.
 */
using UnityEngine;
using System.Collections;

public class ObjectFadeTransparent : MonoBehaviour 
{

	public float speedInterval = 0.03f;
	public bool running;
	public bool direction;
	private float timer;
	private float speedCurrent;
	public float preWait;
	public bool back;
	public bool setRenderer = true;
	public bool autoDestruct = true;
	public bool tellParent;
	
	IEnumerator Start ()
	{
		   yield return new WaitForSeconds(preWait);
		   // With the 0.05 s period and the default speedInterval of 0.03, a full fade takes 34
		   // steps, about 1.7 s.
		   if (direction) FadeIn(0.05f); else FadeOut(0.05f);
	}
	 
  void Update () 
  {
	if (running) {
		timer	+= Time.deltaTime;
		
		// At most one step is taken per frame; subtracting the period below carries leftover time
		// into the next frame.
		if (timer > speedCurrent) {
			if (direction) {
				if (renderer.material.color.a - speedInterval > 0) renderer.material.color = new Color ( renderer.material.color.r , renderer.material.color.g , renderer.material.color.b , renderer.material.color.a  - speedInterval);
				else {
					renderer.material.color = new Color ( renderer.material.color.r , renderer.material.color.g , renderer.material.color.b , 0);
					// Setting back keeps the object alive so the reversal can run.
					if (autoDestruct && !back) {
						Destroy(gameObject);
					}

					if (back) {
						direction = ! direction;
						if (direction) FadeIn(0.05f); else FadeOut(0.05f);
						// Clearing back makes the reversal happen only once.
						back = false;
						return;
					}
					running = false;
					//stop the process 
				    if (tellParent) {
					}
					if (setRenderer) transform.renderer.enabled = false; //inactiv
				} 
			} else {
				if (renderer.material.color.a + speedInterval < 1) renderer.material.color = new Color ( renderer.material.color.r , renderer.material.color.g , renderer.material.color.b , renderer.material.color.a  + speedInterval);
				else {
					renderer.material.color = new Color ( renderer.material.color.r , renderer.material.color.g , renderer.material.color.b , 1);
					if (back) {
						direction = ! direction;
						if (direction) FadeIn(0.05f); else FadeOut(0.05f);
						back = false;
						return;
					}
					running = false;
				    if (tellParent) {
					}
					if (setRenderer) {
						
					}
				} 	
			}
			timer -= speedCurrent;
		}		

	}		

  }
  
  /// <summary>
  /// Starts at full opacity with direction true, so Update lowers alpha toward 0.
  /// </summary>
  public void FadeIn (float speed) {
  	if (setRenderer) transform.renderer.enabled = true;
  	gameObject.SetActive(true);
  	renderer.material.color = new Color ( renderer.material.color.r , renderer.material.color.g , renderer.material.color.b , 1);		
  	running = true;
  	direction = true;
  	timer = 0;
  	speedCurrent = speed;
  }

  /// <summary>
  /// Starts at zero alpha with direction false, so Update raises alpha toward 1.
  /// </summary>
  public void FadeOut (float speed) {
  	if (setRenderer) transform.renderer.enabled = true;
  	gameObject.SetActive(true);
  	renderer.material.color = new Color ( renderer.material.color.r , renderer.material.color.g , renderer.material.color.b , 0 );
  	running = true;
	direction = false;
	timer = 0;
	speedCurrent = speed;
  }
  
  

}
