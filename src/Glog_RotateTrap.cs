/*
 * Once enabled, spins its object about local Y by speed degrees each frame, lowering speed by 2
 * per second while it is above targetSpeed.
 */
using UnityEngine;

[System.Serializable]
public class Glog_RotateTrap : MonoBehaviour {
	
	Transform myTransform;

	public float speed;
	public float targetSpeed;

	public void Start () {
	
		myTransform = transform;
		enabled = false;
	}
	
	public void Update () {
		
		myTransform.Rotate(new Vector3(0, speed, 0));

		if (speed > targetSpeed)
			speed -=  2 * Time.deltaTime;

	
	}

}
