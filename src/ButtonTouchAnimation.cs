/*
 * Plays a short wobble-and-pop reaction on a touched object. Wobble stores the current scale,
 * shifts the object by popPosOffset and enables the component. Update then scales the object by an
 * oscillating factor until the wait timer runs out. Stop restores scale and position and disables
 * the component, and the available flag blocks a new Wobble until Stop has run.
 */
using UnityEngine;

[System.Serializable]
public class ButtonTouchAnimation : MonoBehaviour 
{	
			public Vector3 sizeScale;					//scale of touchObj
			public Vector3 sizeScaleCash;
			public Vector3 popPosOffset;					//WakeupAnimation popPosOBJ
			
			public float sizeFactor 			= 1;		//MergePatch MergeAnimation
			public float patternSinLength 	= 4;		//MergePatch MergeAnimation
			public float patternCircleDegree = 2;		//MergePatch MergeAnimation
			public float wobbleSpeed 			= 5;		//MergePatch MergeAnimation
	 		
			public float wait 				= 0.5f;
			public int soundNr 				= 16; //sound played on each wobble
			
		
			private bool available 		= true;
			private float timer;
			private bool stopped	= false;
			
			
			public int uses = -1; // >0 possible uses, -1 = infinite

			public void Update () {
			
				//MergeWobbleAnimation
				transform.localScale = sizeScale * sizeFactor; 	 					
				// Adding a sine term each frame makes sizeFactor itself rise and fall. From the
				// start angle of 2 radians, sin(2) is about 0.91, so with length 4 it first grows
				// by about 3.6 per second.
				sizeFactor += patternSinLength * Mathf.Sin(patternCircleDegree) * Time.deltaTime;
				patternCircleDegree += wobbleSpeed * Time.deltaTime;
				
				
				if (timer > 0) timer -= Time.deltaTime;
				else {
					if (!stopped){
						stopped = true;
						Stop();
					}	
				}
				
			}


			public void Wobble () {
			
				if(available){
					if (uses > 0 ) uses--;
					// Each accepted Wobble spends one use, and at 0 the collider turns off so the
					// object can no longer be hit; -1 is never decremented.
					if (uses == 0)	collider.enabled = false;
					
					
					available = false;
					timer = wait;
					this.enabled = true;
					
					SoundFX.io(soundNr, 1);
					
					 sizeScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);			 						
					 sizeScaleCash = sizeScale;
			
					//popAnimation
					transform.localPosition = (transform.localPosition + popPosOffset);	
				}
			}
			
			public void Stop() {
				
				this.enabled = false;
				
				//MergeAnimation
				transform.localScale = sizeScaleCash; 
			
				//popAnim
				transform.localPosition = transform.localPosition - popPosOffset;	
				
				sizeFactor = 1;
				patternCircleDegree = 2;
				
				stopped = false;
								
				available = true;
			}
}
