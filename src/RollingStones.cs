/*
 * Activate turns its object into a rolling stone by adding a drag-free Rigidbody, and the stone is
 * destroyed 1 s after entering a BoxCollider-tagged trigger or 3 s after the player dies. Update
 * freezes its motion while the game is paused.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RollingStones : MonoBehaviour {
	
	
	Vector3 remAngVel;
	Vector3 remVel;
	bool imPaused;
	
	public void Activate () {
		
		
		gameObject.AddComponent(typeof (Rigidbody));
		enabled = true;

		
		transform.rigidbody.drag = 0;
		transform.rigidbody.angularDrag = 0;
	}

	
	public void Update () {
		if (GameMain.playerDead)
			StartCoroutine(EndMe(3));
			
			
			
			
		if (GameMain.gamePaused) {			
			
			
			// On pause the velocities are stored and the body is made kinematic; on resume they
			// are written back. imPaused makes each side run once per pause.
			if (!imPaused) {	
				imPaused = true;
			
				if (rigidbody) {				
					remAngVel = transform.rigidbody.angularVelocity;
					remVel = transform.rigidbody.velocity;
					
					transform.rigidbody.isKinematic = true;
				}
						
				
			}

		}
		
		else if (!GameMain.gamePaused && imPaused) {
			imPaused = false;
			
			if (rigidbody) {
				transform.rigidbody.isKinematic = false;								
				transform.rigidbody.angularVelocity = remAngVel;
				transform.rigidbody.velocity = remVel;
			}
		}
		
	
	}
	
	public void OnTriggerEnter (Collider hit) 
	{
		if (hit.tag == "BoxCollider") {
			StartCoroutine(EndMe(1));    
			}
	}
	
		
	public IEnumerator EndMe (float wait) {		

			yield return new WaitForSeconds(wait);			
			
			Destroy(gameObject);
		

	}

}
