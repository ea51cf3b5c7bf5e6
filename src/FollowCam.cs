/*
 * Moves a camera after a target transform in the mine cart, easing its yaw and height toward the
 * target each physics step, and lets callers switch it between viewing modes through SetCam. Start
 * must run before SetCam or FixedUpdate, since it looks up the target and the MovieScript they
 * use. SetCam with -1 calls RestoreCam, 0 and 3 keep the follow loop enabled, 1 and 2 parent the
 * camera to the target and disable the loop, and 4 and 5 re-aim the target for chase or custom
 * views. Modes are coordinated through the shared static flags GameMain.chaseMode,
 * GameMain.movieMode and Controller.lockRoll.
 */
using System.Collections;

using System;
using System.Diagnostics;

using UnityEngine;
using Debug=UnityEngine.Debug;

[Serializable]
public class FollowCam : MonoBehaviour {
	
	private Transform myTransform;
	public Transform target;
	public float distance=10;
	public float height=5;
	public float heightDamping=2;
	public float rotationDamping=3;
	public int camState;
	public MovieScript movieScript;
	public float adjustDistance;
	public float userDistance;
	public float adjustHeight;
	
	public virtual void Start() {
		myTransform = transform;
		target = GameObject.Find("MineCart/CamFollowObj").transform;
		movieScript=(MovieScript)GetComponent(typeof(MovieScript));
	}
	
	/// <summary>
	/// This runs only while the component is enabled, so modes 1 and 2 skip it; mode 3 skips the
	/// follow math but still aims at the target.
	/// </summary>
	public virtual void FixedUpdate() {
		if(camState!=3){
		var wantedRotationAngle = target.eulerAngles.y;
		var wantedHeight = target.position.y + height;
		var currentRotationAngle = myTransform.eulerAngles.y;
		var currentHeight = myTransform.position.y;
		// The blend factor is damping times step time, for example 3 × 0.02 = 0.06, which covers
		// 6% of the remaining angle per step; LerpAngle takes the shorter way around 360 degrees.
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight+adjustHeight, heightDamping * Time.deltaTime);
		var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
		myTransform.position = target.position;
		// The camera is placed back along the eased yaw by the summed distances, for example 2.45
		// + 0 + 1 = 3.45 units behind the target.
		myTransform.position -= currentRotation * Vector3.forward * (distance+adjustDistance+userDistance);
		Vector3 newPosition = transform.position;
		// The vertical position is replaced by the eased height, so the backing-off step never
		// sets y.
		newPosition.y = currentHeight;
		transform.position = newPosition;
		// While the cart is airborne outside chase mode, a damping of 0 freezes the yaw.
		if(MineCartEngine.grounded)rotationDamping=3;
		else if(!GameMain.chaseMode)rotationDamping=0;
		}
		myTransform.LookAt(target);
	}
	
	/// <summary>
	/// Passing -1 for newHeight, newDist or newHeightDamping keeps the current value.
	/// </summary>
	public virtual void SetCam(int camstate, bool lockRoll, float restoretime, Vector3 camposition, Vector3 eulerRot, Vector3 newoffset, float newHeight, float newDist, int newHeightDamping, int zoomF){
		if(camstate==-1){
		RestoreCam();
				
		} else {
			
		camState=camstate;
			
		Controller.lockRoll=lockRoll;
		
		if(newHeight!=-1)height=newHeight;
		if(newDist!=-1)distance=newDist;
		if(newHeightDamping!=-1)heightDamping=newHeightDamping;
		if(camstate==0){
			enabled = true;
			myTransform.parent=null;
			rotationDamping=3;
			GameMain.chaseMode=false;
			target.localEulerAngles=Vector3.zero;
			target.localPosition= new Vector3(0, 0.87f, 0);
		}
		
		if(camstate==1){
			enabled = false;
			// The camera is parented so it rides with the target, and it is disabled so
			// FixedUpdate does not overwrite the local placement.
			myTransform.parent= target.transform;
			myTransform.localPosition=newoffset;
			Quaternion q1=	myTransform.localRotation;
			q1.eulerAngles = Vector3.zero;
			myTransform.localRotation=q1;
			GameMain.chaseMode=false;
		}
		if(camstate==2){
			enabled = false;
			myTransform.parent= target.transform;
			myTransform.localPosition=camposition;
			Quaternion q =	myTransform.localRotation;
			q.eulerAngles = eulerRot;
			myTransform.localRotation=q;
			GameMain.chaseMode=false;
		}
		if(camstate==3){
			enabled = true;
			myTransform.parent=null;
			myTransform.position=camposition;
			target.localPosition = Vector3.zero;
			GameMain.chaseMode=false;
			movieScript.MovieCam(restoretime);			
			// A zoomF of -1 skips the zoom.
			if(zoomF!=-1)((CamZoom)GetComponent(typeof(CamZoom))).MovieZoom((float)zoomF);
			((MineCartEngine)GameObject.Find("MineCart").GetComponent(typeof(MineCartEngine))).Roll(Vector3.zero);
		}
		
		if(camstate==4){
			StartCoroutine(ChaseMode());
		}
		
		if(camstate==5){
			CustomMode(eulerRot, newoffset);
		}
		}

	}
	
	/// <summary>
	/// Resets the distance, height and damping to fixed defaults, then hands off to the player's
	/// preferred camera position.
	/// </summary>
	public virtual void RestoreCam() {
			camState=0;
			Controller.lockRoll=false;
			GameMain.chaseMode=false;
			GameMain.movieMode=false;
			movieScript.enabled = false;
			((CamZoom)GetComponent(typeof(CamZoom))).MovieZoom(-1);
			distance=2.45f;
			height=0.65f;
			rotationDamping=3;
			heightDamping=10;
			myTransform.parent=null;
			enabled = true;
			target.localEulerAngles=Vector3.zero;
			target.localPosition= new Vector3(0, 0.87f, 0);
			((Controller)GameObject.Find("SYSTEM").GetComponent(typeof(Controller))).SwitchCam(PlayerMain.Instance.currentPlayer.playerSystemSettings.preferedCamPos, false);
	}
	
	public virtual IEnumerator ChaseMode() {
		GameMain.chaseMode=true;
		GameMain.movieMode=false;
		rotationDamping=2;
		((Camera)myTransform.GetComponent(typeof(Camera))).enabled = true;
		((MineCartEngine)GameObject.Find("MineCart").GetComponent(typeof(MineCartEngine))).Roll(Vector3.zero);
		((Camera)GameObject.Find("MineCart/CartCam2").GetComponent(typeof(Camera))).enabled = false;
		((Camera)GameObject.Find("MineCart/CartCam3").GetComponent(typeof(Camera))).enabled = false;
		// Since the camera sits behind the target's forward axis, turning the target by 180
		// degrees puts the camera ahead of the cart, looking back.
		target.localEulerAngles = new Vector3(0, 180, 0);
        // Damping starts at 2 and rises to 5 after two seconds.
        yield return new WaitForSeconds(2);
	    rotationDamping=5;
	}
	
	public virtual void CustomMode(Vector3 followCamRot, Vector3 newOffset) {
		GameMain.movieMode=false;
		rotationDamping=1;
		((Camera)myTransform.GetComponent(typeof(Camera))).enabled = true;
		((Camera)GameObject.Find("MineCart/CartCam2").GetComponent(typeof(Camera))).enabled = false;
		((Camera)GameObject.Find("MineCart/CartCam3").GetComponent(typeof(Camera))).enabled = false;
		target.localEulerAngles = followCamRot;
		// The offset is added to the default follow point height of 0.87.
		target.localPosition = new Vector3(0, 0.87f, 0)+newOffset;
	}	
	
	public virtual void Main() {

	}
}
