/*
 * Moves a cart-like object from this portal to one of teleports, the first or a random one,
 * keeping its orientation relative to the portals and turning its old speed into the target's
 * forward direction. The active cart camera can follow the object and gets a wide field of view
 * that Update eases back. The target is untagged and, if hidden, revealed until the object leaves
 * its trigger.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Teleporter : MonoBehaviour {

	public Teleporter[] teleports;
	public bool randomPort;
	public bool hidden;
	public ParticleSystem effect;
	public ParticleSystem effect1;

	public bool camEffect = true;
	public bool fixCam = true;
	public Camera cam;

public void Start () {
		enabled = false;
	
	
	if (hidden) {
			collider.enabled = false;
			effect.enableEmission = false;
	}
	
}





	public void Teleport (Transform teleportingObject)
{
	
	if (!teleports[0])
		return;
		
		int toTeleport = 0;
		
		if (randomPort)
			toTeleport = Random.Range(0, teleports.Length);

		teleports[toTeleport].tag = "Untagged";

		teleports[toTeleport].effect1.enableEmission = true;
		
			for ( int ix = 1; ix < 4; ix++) {
			cam = (Camera)GameObject.Find("CartCam" + ix).GetComponent(typeof(Camera));
			if (cam.camera.enabled) {

			
			if (cam.name == "CartCam1" && fixCam)
			cam.transform.parent = teleportingObject;
			
			break;}}

	
		
		
		if (teleports[toTeleport].hidden)
			teleports[toTeleport].transform.collider.enabled = true;
		


		enabled = true;

		if (camEffect)
			cam.fieldOfView = 180;

		Vector3 velocity = teleportingObject.rigidbody.velocity;
		
		teleportingObject.rigidbody.velocity = Vector3.zero;
		
		teleportingObject.rigidbody.isKinematic = true;
		
		// Parenting to this portal, then to the target with the same local rotation, carries the
		// orientation over: a cart facing the same way as this portal ends up facing the same way
		// as the target.
		teleportingObject.parent = transform;
		Quaternion rotation = teleportingObject.localRotation;
		
		teleportingObject.position = teleports[toTeleport].transform.position;
		
		teleportingObject.parent = teleports[toTeleport].transform;
		teleportingObject.localRotation = rotation;
		
		
		teleportingObject.parent = null;
		
		if (cam.name == "CartCam1" && fixCam)
		cam.transform.parent = null;
		
		teleportingObject.rigidbody.isKinematic = false;
		teleportingObject.rigidbody.velocity = teleports[toTeleport].transform.forward * velocity.magnitude;
		
		SoundFX.io(9,1);
}

	public void Update () {
		// Example: at 0.02 s per frame, 180 becomes about 179.27; below 170 the faster rate takes
		// 170 to about 165.5, and the component disables itself at 60.
		if (cam.fieldOfView > 170)
			cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, 58, 0.3f * Time.deltaTime);
		else if (cam.fieldOfView > 60)
			cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, 58, 2* Time.deltaTime);
		else
			enabled = false;
	
	}
	
	public IEnumerator OnTriggerExit (Collider hit) {
	if (hit.tag == "MineCart") {
		transform.tag = "Teleport";
		
		if (hidden)
			transform.collider.enabled = false;
		}
		
		yield return new WaitForSeconds (0.5f);
		effect1.enableEmission = false;
}
}
