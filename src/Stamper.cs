/*
 * Moves a stamper along local y. It falls at speed to just above 0, plays its impact sound and
 * pauses wait seconds, then rises at revSpeed past strokeLenght and pauses again, repeating while
 * run is set. Particles turn on below y 1 and off when the next pause ends.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Stamper : MonoBehaviour {

	public float speed;
	public float revSpeed;
	public float wait;
	public bool run;

	public float strokeLenght = 5;
	public float strokePos = 5;

	public bool down = true;

	public ParticleSystem emitter;

	Transform myTransform;

	AudioSource sound;
	float vol;
	
	
	
	

public IEnumerator Start () {
	myTransform = transform;
	Vector3 startPos = myTransform.localPosition;
	startPos.y = strokePos;
	myTransform.localPosition = startPos;

	sound = (AudioSource)GetComponent(typeof(AudioSource));

	enabled = false;
	
	// The emitter lookup and revSpeed default happen 1 s after Start, so a TrapStart sooner runs
	// with the inspector values.
	yield return new WaitForSeconds(1);
	
	int detail = GameMain.detailSetting;
	
	if (detail >= 2)
		emitter = (ParticleSystem)GetComponent(typeof(ParticleSystem));
	
	
	if (revSpeed == 0)
		revSpeed = speed/8;
}

	
	
	
	public void Update () {
		
		if (run && !GameMain.gamePaused) {
			if (down) {
				myTransform.Translate(new Vector3(0, -speed, 0) * Time.deltaTime);
				
				if (myTransform.localPosition.y < 1) {
					if (emitter)
						emitter.particleSystem.enableEmission = true;
					
					if (myTransform.localPosition.y < 0.1f) {
						
							vol = ((PlayerMain)GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain))).currentPlayer.playerSystemSettings.soundfxVolume;
							
							sound.pitch = Time.timeScale;
							sound.volume = vol;
							sound.Play();
							
							run = false;
							StartCoroutine(Wait());
					}
				}
			} else {
				
				myTransform.Translate(new Vector3(0, revSpeed, 0) * Time.deltaTime);
				
				if (myTransform.localPosition.y > strokeLenght)  {
					run = false;
					StartCoroutine(Wait());
				}
				
			}
		}
	
	}



public IEnumerator Wait () {
	
	// Flipping before the pause lets Update move the other way as soon as run is set again.
	down = !down;
	
	yield return new WaitForSeconds(wait);
	if (emitter)
		emitter.particleSystem.enableEmission = false;

	run = true;
}


public void TrapStart () {
	enabled = true;
	run = true;
}


public void TrapStop () {
	enabled = false;
	run = false;
}


}
