/*
 * Fits a camera to a requested aspect ratio by shrinking its viewport rect to a centered area, and
 * destroys the background camera when the window already matches.
 */
using System;
using UnityEngine;

[Serializable]
public class SetAspectRatio : MonoBehaviour
{
	public Camera cam;
	
	public Camera backgroundCam;
	
	public virtual void Start()
	{
	}
	
	public virtual void SetCamera( float wantedAspectRatio )
	{
		if (GetComponent(typeof(Camera)))
		{
			cam = (Camera)GetComponent(typeof(Camera));
		}
		cam = this.camera;
		if (!cam)
		{
			cam = Camera.main;
		}
		if (!cam)
		{
			Debug.LogError( "No camera available" );
			return;
		}
		float windowAspect = (float)Screen.width / Screen.height;
		bool exactMatch = windowAspect * 100 / 100f == wantedAspectRatio * 100 / 100f;
		if (exactMatch)
		{
			cam.rect = new Rect( 0, 0, 1.0f, 1.0f );
			if (backgroundCam)
			{
				Destroy( backgroundCam.gameObject );
			}
			
			return;
		}
		if (windowAspect > wantedAspectRatio)
		{
			// When the window is wider than wanted, the rect is narrowed and centered
			// horizontally; for example, a 16:9 window with 4:3 wanted gives 0.25, so x=0.125 and
			// width=0.75.
			float scaleheight = 1.0f - wantedAspectRatio / windowAspect;
			cam.rect = new Rect( scaleheight / 2, 0, (1.0f - scaleheight), 1.0f );
		}
		else
		{
			// When the window is narrower, the height shrinks instead, with equal top and bottom
			// margins.
			float scalewidth = 1.0f - windowAspect / wantedAspectRatio;
			cam.rect = new Rect( 0, scalewidth / 2, 1.0f, (1.0f - scalewidth) );
		}
	}
	
	public virtual void Main()
	{
	}
}
