 /*
  * Serializable data for one move: speed, target position, look-at flag and trigger references.
  */
 using UnityEngine;

[System.Serializable]
public class  moveSet{
	
	public float speed;
	public Vector3 targetPos;
	public bool lookAt;
	
	public Transform triggerObject;
	public Animation triggerAnimation;
	
}
