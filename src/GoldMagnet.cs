/*
 * Keeps a trigger volume on the mine cart's position and collects the gold it touches. A single
 * Gold adds one and a GoldPile adds a random amount to the current level. Each pickup turns to
 * face the item, plays a sound, bursts the GUI effect, destroys the item, and runs the particles
 * for 0.3 seconds. EndMagnet disables the collider, then removes the magnet after 0.4 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GoldMagnet : MonoBehaviour {

	private Transform myTransform;
	private Transform mineCart;
	private ParticleSystem emmiter;
	private MineCartTrigger guiEmmiter;
	private PlayerMain playerMain;
	
	public virtual void Start () {
		myTransform = transform;
		mineCart = GameObject.FindGameObjectWithTag("MineCart").transform;
		emmiter = (ParticleSystem)GetComponentInChildren(typeof(ParticleSystem));
		guiEmmiter = (MineCartTrigger)GameObject.Find("MineCart").GetComponent(typeof(MineCartTrigger));
		playerMain = (PlayerMain)GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain));
	}
	
	public virtual void Update () {
		myTransform.position = mineCart.position;
	}
	
	public virtual IEnumerator OnTriggerEnter ( Collider hit ) {
		if(hit.tag == "Gold")
		{
			myTransform.LookAt(hit.transform);
			emmiter.enableEmission = true;
			guiEmmiter.BurstGold(false);
			playerMain.currentLevel .gold += 1;
			SoundFX.io(0, 1);
			Destroy(hit.gameObject);
			yield return new WaitForSeconds(0.3f);
			emmiter.enableEmission = false;
		}
		else if(hit.tag == "GoldPile")
		{
			myTransform.LookAt(hit.transform);
			// Integer overload with an exclusive maximum, so a pile gives 10 to 99 gold.
			var amount = Random.Range(10, 100);
			
			playerMain.currentLevel.gold += amount;
			
			SoundFX.io(1, 1);
			emmiter.enableEmission = true;
			guiEmmiter.BurstGold(true);
			Destroy(hit.gameObject);
			
			yield return new WaitForSeconds(0.3f);
			emmiter.enableEmission = false;
		}
	}
	
	public virtual IEnumerator EndMagnet () {
		// Turning the collider off first stops further pickups during the wait.
		myTransform.collider.enabled = false;
		yield return new WaitForSeconds(0.4f);
		Destroy(this.gameObject);
	}
}
