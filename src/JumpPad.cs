/*
 * Lifts mineCart toward targetHeight. StartJump enables the pad, waits one physics step and
 * applies one upward force of initialPush. FixedUpdate then adds pushPower upward each physics
 * step until the cart reaches targetHeight or maxPushTime runs out, and clears mineCart, so it has
 * to be assigned again before each jump.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
//********************************************************************* 
// 30.07.2011 
// свойства профессионального прыжка 
//********************************************************************* 
public class JumpPad : MonoBehaviour {

	public float targetHeight;
	public int initialPush = 1000;
	public bool useCartSpeed = true;
	public int pushPower = 100;
	public Transform mineCart;
	public float maxPushTime = 2;
	
	
	
	public Mesh yellowMesh;
	public Material yellowArrow;
	
	private float bufTime;
	
	public void Start () {
	
		if (!useCartSpeed) {
			((MeshFilter)GetComponentInChildren(typeof(MeshFilter))).mesh = yellowMesh;
			((ParticleSystem)GetComponentInChildren(typeof(ParticleSystem))).renderer.sharedMaterial = yellowArrow;
		}
		
		enabled = false;
	}
	//********************************************************************* 
	// 30.07.2011 
	// функция начала прыжка 
	//********************************************************************* 
	public IEnumerator StartJump () {
		
		enabled = true;
		
			
		yield return new WaitForFixedUpdate();

		if (useCartSpeed)
			initialPush = pushPower * MineCartEngine.speed/2;
	
		mineCart.rigidbody.AddForce(new Vector3(0,initialPush,0));
		
		// bufTime keeps the full push time so FixedUpdate can restore maxPushTime after spending
		// it.
		bufTime = maxPushTime;
		
	}
	
	public void FixedUpdate () {
		if (!GameMain.gamePaused) {
			if (mineCart.position.y < targetHeight && maxPushTime >= 0) {
				maxPushTime -= Time.fixedDeltaTime;
				mineCart.rigidbody.AddForce(new Vector3(0,pushPower,0));
				
				if (GameMain.playerDead) {
					enabled = false;
					maxPushTime = bufTime;
					mineCart = null;
				}
			}
			
			else {
				enabled = false;
				GameMain.springJumping = false;
				maxPushTime = bufTime;
				mineCart = null;
			}
		}
	}
 
}
