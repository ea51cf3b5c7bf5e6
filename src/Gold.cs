/*
 * When the mine cart enters its trigger, the gold piece spawns a bling effect, hides itself and
 * plays its sound, then destroys itself half a second later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class Gold : MonoBehaviour {	
	
	public int myGold = 1;
	
	public Transform myTransform;
	public GameObject bling;
	public AudioClip goldCollect;
	virtual public IEnumerator OnTriggerEnter ( Collider hit  ){
		if(hit.tag == "MineCart"){
			Instantiate(bling, transform.position, transform.rotation);	
			myTransform.renderer.enabled = false;
			audio.Play();
			yield return new WaitForSeconds(0.5f);	
			Destroy(gameObject);
		}
	}
	virtual public void Main(){}
}
