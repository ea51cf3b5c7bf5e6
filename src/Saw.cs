/*
 * Moves a saw blade along local x between 0 and strokeLength at speed units per second and spins
 * sawRotate continuously while enabled. TrapStart enables it; at each end Update clears run, and
 * Wait stops the sound, pauses for wait seconds, then restarts the blade and its sound at the
 * player's effects volume. With pingPong the direction reverses at each end; without it the blade
 * snaps back to 0 and cuts forward again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Saw : MonoBehaviour {

	public float speed = 10;
	public float strokeLength = 30;
	public float strokePos;

	public bool pingPong = true;
	public float wait = 2;
	
	public bool forward = true;
	public bool run;

	public Transform sawTransform;
	public Transform sawRotate;
	
	public ParticleEmitter emitter;
	public AudioSource sound;

public void Start () {

		Vector3 startPos = sawTransform.localPosition;
		startPos.x = strokePos;
		sawTransform.localPosition = startPos;
		sound = (AudioSource)GetComponentInChildren(typeof(AudioSource));
		enabled = false;	
}

	public void Update () {
		// The spin does not depend on run or the pause flag, so it keeps going during the wait at
		// each end.
		sawRotate.Rotate(new Vector3(-500, 0, 0) * Time.deltaTime);
		
		if (run && !GameMain.gamePaused) {
			
			sound.pitch = Time.timeScale;
			
			if (forward) {
			
			Vector3 sawPos = sawTransform.localPosition;
			sawPos.x = sawPos.x + speed * Time.deltaTime;
			sawTransform.localPosition = sawPos;

				// Example: speed 10 and strokeLength 30 reach the end about 3 s after leaving 0,
				// possibly overshooting by one frame's step.
				if (sawTransform.localPosition.x >= strokeLength) {
					run = false;
					
					// The emitter is moved to x -4.5 or 4.5 with opposite yaw at the two ends.
					if (pingPong && emitter) {
					Vector3 emitterPos = emitter.transform.localPosition;
					emitterPos.x = -4.5f;
					emitter.transform.localPosition = emitterPos;
					emitter.transform.localEulerAngles = new Vector3(288.3f, 90, 0);}
					
					StartCoroutine(Wait());
				}				

			
			} else {
				
			Vector3 sawPos = sawTransform.localPosition;
			sawPos.x = sawPos.x - speed * Time.deltaTime;
			sawTransform.localPosition = sawPos;

				if (sawTransform.localPosition.x <= 0) {
			
				run = false;
				
				if (emitter) {
				Vector3 emitterPos = emitter.transform.localPosition;
				emitterPos.x = 4.5f;
				emitter.transform.localPosition = emitterPos;
				emitter.transform.localEulerAngles = new Vector3(288.3f, -90, 0);}
				

				StartCoroutine(Wait());
				}

			
			}
			
		}

	}


public IEnumerator Wait () {

  sound.Stop();

    if (pingPong)
		forward = !forward;
	else {
		Vector3 sawPos = sawTransform.localPosition;
		sawPos.x = 0;
		sawTransform.localPosition = sawPos;
	
	}
	yield return new WaitForSeconds(wait);
	
	run = true;
	
	float vol = ((PlayerMain)GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain))).currentPlayer.playerSystemSettings.soundfxVolume;
	sound.volume = vol;
	sound.Play();

}

	public void TrapStart () {
		run = true;
		if (emitter)
			emitter.emit = true;
		
		enabled = true;
	}

	public void TrapStop () {
		run = true;
		if (emitter)
			emitter.emit = false;
		
		enabled = false;
	}
	
}
