/*
 * Cycles a fire trap through timed phases: each pattern entry is a duration in seconds, positive
 * for burning (particle emission and sound on) and negative for idle. Start leaves it disabled
 * until TrapStart runs; Update then counts each phase down and SetStuff begins the next, with the
 * collider following each switch cDelay seconds late.
 */
using UnityEngine;

[System.Serializable]
public class FireStream : MonoBehaviour {

	ParticleSystem particle;

	float timer;
	int step;

	public float[] pattern;
	bool audioEnable;
	float timerAbs;

	public float cDelay = 0.4f;

	public void Start () {

		if (GetComponent(typeof(AudioSource)))
			audioEnable = true;
		else
			audioEnable = false;

		if (GetComponentInChildren(typeof(ParticleSystem)))
			particle = (ParticleSystem)GetComponentInChildren(typeof(ParticleSystem));

		enabled = false;
	
	}
	
	public void Update () {
		if (!GameMain.gamePaused) {


			timer -= Time.deltaTime;
			if (audioEnable)	
				audio.pitch = Time.timeScale;

		if (timer < 0.0f) {

			step++;
			if (step == pattern.Length)
				step = 0;
			SetStuff();
		}


		if (pattern[step] > 0) {
			// Example: entry 2 with cDelay 0.4 starts the timer at 2, so the collider turns on
			// once the timer drops below 1.6, which is 0.4 s into the burn.
			if (timer < pattern[step] - cDelay)
				collider.enabled = true;
		}
		
		else {
			if (timer < timerAbs - cDelay)
				collider.enabled = false;
		}
			
		}
	}

	public void SetStuff () {
		timerAbs = Mathf.Abs(pattern[step]);
		timer = timerAbs;

		if (pattern[step] > 0) {
			particle.enableEmission = true;
			if (audioEnable)
				audio.Play();
		
		
		}
		
		else {
			particle.enableEmission = false;
			if (audioEnable)
				audio.Stop();
		
		
		}

	}

	public void TrapStart () {
		enabled = true;
		// Starts the current phase afresh, so the first pattern entry runs first.
		SetStuff();
	}


	public void TrapStop () {
		enabled = false;
		particle.enableEmission = false;
		if (audioEnable)
			audio.Stop();
		collider.enabled = false;
	}

	
}
