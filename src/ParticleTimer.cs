/*
 * Coroutine that emits from this object's ParticleSystem for time seconds; it must be run through
 * StartCoroutine.
 */
using UnityEngine;
using System.Collections;

public class ParticleTimer : MonoBehaviour {
	public float time = 2;

	public IEnumerator Activate(){
		ParticleSystem part = transform.particleSystem;
		part.enableEmission = true;
		yield return new WaitForSeconds(time);
		part.enableEmission = false;
	}
}
