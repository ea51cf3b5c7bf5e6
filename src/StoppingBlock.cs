/*
 * Block that kills the player when the mine cart hits it with a relative speed above 15. It sets
 * the cart half a unit above the block's local height, pushes it one unit back along the cart's
 * own forward axis and blinks the block's renderer.
 */
using UnityEngine;
using System.Collections;

	[System.Serializable]
	public class StoppingBlock : MonoBehaviour {
	

	
	public Transform renderTransform;
	
	virtual public void Start (){
		if(!renderTransform) renderTransform = transform;
		enabled = false;
	}
	
	virtual public void OnCollisionEnter (Collision collision ){
			if(collision.transform.tag == "MineCart"){
			if(collision.relativeVelocity.magnitude>15){
				((MineCartEngine)collision.transform.GetComponent(typeof(MineCartEngine))).PlayerDead();
				float newVecHeight = transform.localPosition.y + 0.5f;
					Vector3 newVec = collision.transform.localPosition;
					newVec.y = newVecHeight;
					collision.transform.localPosition = newVec;
				collision.transform.Translate(new Vector3(0,0,-1));
				
				StartCoroutine(Blink());
			}
			}
	}

	virtual public IEnumerator Blink (){
		// Five off-on cycles of 0.2 seconds each last two seconds.
		for (var _i=0;_i<5;_i++){
			renderTransform.renderer.enabled = false;
			yield return new WaitForSeconds(0.2f);
			renderTransform.renderer.enabled = true;
			yield return new WaitForSeconds(0.2f);
		}
	}
	virtual public void Main(){}
}
