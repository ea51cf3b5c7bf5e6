/*
 * Drives a log trap through the waypoints in move. Activate puts it at the current waypoint,
 * enables the spinning child, starts the sound sequence and enables Update, which translates the
 * log along moveDirection at that waypoint's speed. A Stopper-tagged trigger it passes is hidden
 * for 4 s and leaves splinters. After the last waypoint or the player's death, Reset returns it to
 * the first waypoint 4 s later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GlogsMovingTrap : MonoBehaviour {

	public moveSet[] move;
	public int step;
	 
	Transform myTransform;
	public Vector3 moveDirection = new Vector3(0,0,1);
	public Transform woodparticle;
	public AudioClip[] sounds; 
	
	float vol = 1;

	public Vector3 particlePos;
	
	public int soundStep;

public void Start () {
	myTransform = transform;
	myTransform.localPosition = move[step].targetPos;
	
	vol = ((PlayerMain)GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain))).currentPlayer.playerSystemSettings.soundfxVolume;
	audio.volume = vol;
	
}

	public void Update () {
if (!GameMain.gamePaused) {	

		myTransform.Translate(moveDirection * move[step].speed * Time.deltaTime);
		
		audio.pitch = Time.timeScale;
		audio.volume = vol;

// soundStep 1 marks the start clip played by Activate; once that clip stops, sounds[1] takes over
// as a loop. Deactivate and Reset set 2, which this check ignores.
if (soundStep == 1 && !audio.isPlaying) {

		audio.clip = sounds[1];
		audio.loop = true;
		audio.Play();

}

}

// Each frame, even while paused, step advances whenever the log is more than 5 units from the
// current waypoint's targetPos.
if (Mathf.Abs(Vector3.Distance(move[step].targetPos, myTransform.localPosition)) > 5)
	step++;


	if (step == move.Length || GameMain.playerDead) {
		enabled = false;

	StartCoroutine(Reset());	

	}
}




public void OnTriggerEnter (Collider hit) 
{
	
	if (hit.tag == "Stopper") {

		StartCoroutine(DisableStopper(hit.transform));
		Transform splinters = (Transform)Instantiate(woodparticle, hit.transform.localPosition + particlePos, transform.rotation);				

		Quaternion rotation = splinters.transform.rotation;
		rotation.eulerAngles = rotation.eulerAngles + new Vector3(0,90,0);
		splinters.transform.rotation = rotation;
	}
			
}


public IEnumerator DisableStopper(Transform stopper) 
{

	stopper.renderer.enabled = false;
	stopper.collider.enabled = false;
			
			
	yield return new WaitForSeconds(4);			
			
	stopper.renderer.enabled = true;
	stopper.collider.enabled = true;
			
	stopper = null;
}

public void Activate () {

		myTransform = transform;
		myTransform.localPosition = move[step].targetPos;
		
		audio.clip = sounds[0];
		audio.Play();
		
		soundStep = 1;
		
		
	enabled = true;
	
	((Glog_RotateTrap)GetComponentInChildren(typeof(Glog_RotateTrap))).enabled = true;
	
	// A kinematic, gravity-free Rigidbody lets OnTriggerEnter fire against stoppers without
	// physics moving the log; Reset destroys it again.
	gameObject.AddComponent(typeof (Rigidbody));
	transform.rigidbody.useGravity = false;
	transform.rigidbody.isKinematic = true;
	
	}
		
public void Deactivate () {
	
	((Glog_RotateTrap)GetComponentInChildren(typeof(Glog_RotateTrap))).enabled = false;
	
	soundStep = 2;
	
	audio.clip = sounds[2];
	audio.loop = false;
	audio.Play();
	}


public IEnumerator Reset () {

Destroy(gameObject.rigidbody);		
			
soundStep = 2;
		
audio.clip = sounds[2];
audio.loop = false;
audio.Play();
	

	yield return new WaitForSeconds(4);	


audio.loop = false;

soundStep = 0;

audio.loop = false;

step = 0;
myTransform.localPosition = move[step].targetPos;


Glog_RotateTrap glog = ((Glog_RotateTrap)GetComponentInChildren(typeof(Glog_RotateTrap)));	
				glog.speed = 0;	
				glog.enabled = false;




	
}

}
