/*
 * Copies the rotation of the object named CartCam1 onto this object every frame.
 */
using UnityEngine;

	[System.Serializable]
	public class SpaceCam : MonoBehaviour {
	
	public Transform targetCam;
	
	virtual public void Start (){
		targetCam = GameObject.Find("CartCam1").transform;
	}
	virtual public void Update (){
		transform.rotation = targetCam.rotation;
	}
	virtual public void Main(){}
}
