/*
 * Spins this object about Y by input times speed each frame, with speed decaying toward
 * targetSpeed.
 */
using UnityEngine;

[System.Serializable]
public class Glog_Rotate : MonoBehaviour
{
	Transform myTransform;
	public float speed;
	public float input;
	public float targetSpeed;
	
	public virtual void Start ()
	{
		myTransform = transform;
	}
	
	public virtual void Update ()
	{
		// Rotation is skipped when input is zero.
		if (input > 0  ||  !(input >= 0))
			myTransform.Rotate(new Vector3(0, input * speed, 0));
		if (!(speed <= targetSpeed))
			speed -= 2 * Time.deltaTime;
	}
	public virtual void Main(){}
}
