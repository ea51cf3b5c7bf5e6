/*
 * Each frame, sets this object's world z to the main camera's left or right viewport edge plus
 * offset, leaving x and y unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public class ScreenGuiPos : MonoBehaviour
{
	public bool leftSide = true;
	
	public float offset;
	
	public virtual void Update()
	{
		// Viewport x values of 0 and 1 are the left and right screen edges, and only their world z
		// is kept.
		float leftEdgeZ = Camera.main.ViewportToWorldPoint( new Vector3( 0, 0, 0 ) ).z;
		float rightEdgeZ = Camera.main.ViewportToWorldPoint( new Vector3( 1, 0, 0 ) ).z;
		if (leftSide)
		{
			Vector3 selfPos = transform.position;
			selfPos.z = offset + leftEdgeZ;
			transform.position = selfPos;
		}
		else
		{
			Vector3 selfPos = transform.position;
			selfPos.z = offset + rightEdgeZ;
			transform.position = selfPos;
		}
	}
	
	public virtual void Main()
	{
	}
}
