/*
 * Moves a lava flow through the waypoints in move at each waypoint's speed while the game runs and
 * the player lives. Reaching a waypoint can set off a trigger object or animation, and lookAt
 * waypoints make the flow turn toward its target and advance forward. Activate restarts it from
 * the first waypoint; with resetOnDead, a player death disables it and ResetMe restores the
 * starting state 3 s later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LavaFlowTrap : MonoBehaviour {

	public moveSet[] move;
	public int step;
	 
	Transform myTransform;
	public Vector3 moveDirection = new Vector3(0,0,1);
	Quaternion startRot;
	Vector3 startMoveDir;
	
	public bool turn;
	public bool resetOnDead;
	public bool disableAtEnd = true;

public void Start () {
	myTransform = transform;
	myTransform.position = move[step].targetPos;
	
	// Saved so ResetMe can restore the starting orientation and direction.
	startRot = myTransform.localRotation;
	startMoveDir = moveDirection; 
}

	public void Update () {
		

if (!GameMain.gamePaused && !GameMain.playerDead) {
		myTransform.Translate(moveDirection * move[step].speed * Time.deltaTime);

	
}


		
		if (turn) {
			myTransform.LookAt(move[step].targetPos);
			
			if (Vector3.Angle(myTransform.forward, move[step].targetPos - myTransform.position) < 1)
				turn = false;
		}

		
		// On arrival it snaps to the waypoint, then heads for the next one. Each direction axis is
		// clamped to -1..1, so the flow does not move at a constant speed along diagonals. Once
		// stopped at the last waypoint it does not arrive again.
		if (moveDirection != Vector3.zero && Vector3.Distance(move[step].targetPos, myTransform.position) < 1) {
			
			myTransform.position = move[step].targetPos;
			
			if (step < move.Length-1)
				step++;
			else {
				moveDirection = Vector3.zero;
				if (disableAtEnd)
					enabled = false;
			}
			
			
			
			
			
			
			// Example: a target 10 units ahead on x and 0.5 up on y gives direction (1, 0.5, 0).
			moveDirection = new Vector3(
			Mathf.Clamp((move[step].targetPos.x - myTransform.position.x), -1,1),			
			Mathf.Clamp((move[step].targetPos.y - myTransform.position.y), -1,1),			
			Mathf.Clamp((move[step].targetPos.z - myTransform.position.z), -1,1)			
			);
			
			
					
		
			if (move[step].lookAt) {	
			turn = true;
			moveDirection = Vector3.forward;
			}

			// move[step] is read after the advance, so these triggers belong to the waypoint now
			// being headed for and fire on arrival at the one before it.
			if (move[step].triggerObject) 
				move[step].triggerObject.transform.SendMessage("Activate");

			if (move[step].triggerAnimation)
				move[step].triggerAnimation.animation.Play();

		}

		
		if (GameMain.playerDead && resetOnDead) {
		enabled = false;

		StartCoroutine (ResetMe());	}

}



/// <summary>
/// Leaves the component disabled; Activate enables it again.
/// </summary>
public IEnumerator ResetMe () {
yield return new WaitForSeconds (3);
audio.Stop();


step = 0;

myTransform.position = move[step].targetPos;

myTransform.localRotation = startRot;

moveDirection = startMoveDir;

turn = false;

	}


	public IEnumerator Activate () {
		
		myTransform = transform;
		
		step = 0;
		
		turn = false;
		
		myTransform.position = move[step].targetPos;
		
		audio.Play();
		
		enabled = true;
		
		
		
		// After 3 s the start sound is replayed as a low-pitched loop.
		yield return new WaitForSeconds(3);
		
		audio.pitch = 0.15f;
		audio.loop = true;
		audio.Play();
	}

}
