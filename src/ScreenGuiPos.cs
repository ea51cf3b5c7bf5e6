using System;
using UnityEngine;

[Serializable]
public class ScreenGuiPos : MonoBehaviour
{
	public bool leftSide = true;
	
	public float offset;
	
	public virtual void Update()
	{
		// Viewport x 0 and 1 are the left and right screen edges; only their world z is used to
		// place this object.
		float depth = Camera.main.ViewportToWorldPoint( new Vector3( 0, 0, 0 ) ).z;
		float depth2 = Camera.main.ViewportToWorldPoint( new Vector3( 1, 0, 0 ) ).z;
		if (leftSide)
		{
			float zPos = offset + depth;
			Vector3 selfPos = transform.position;
			selfPos.z = zPos;
			transform.position = selfPos;
		}
		else
		{
			float zPos = offset + depth2;
			Vector3 selfPos = transform.position;
			selfPos.z = zPos;
			transform.position = selfPos;
		}
	}
	
	public virtual void Main()
	{
	}
}
