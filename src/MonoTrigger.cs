/*
 * When a collider tagged MineCart enters, sends Activate to triggerObject, optionally calls
 * SoundFX.io, then destroys itself unless destroyTrigger is off.
 */
using UnityEngine;

[System.Serializable]
public class MonoTrigger : MonoBehaviour
{
	public Transform triggerObject;
	public bool destroyTrigger = true;
	public int sound = -1;
	public float vol;
	
	void OnTriggerEnter(Collider hit) {
		if(hit.tag == "MineCart"){
			if(triggerObject)
				triggerObject.transform.SendMessage("Activate");
			// A sound of -1 skips the sound call.
			if(sound != -1)
				SoundFX.io(sound, vol);
			if(destroyTrigger)
	    		Destroy (gameObject);
		}
	}
}
