/*
 * Scrolls a credits object upward with gradual acceleration, lets a touch drag it instead, and
 * wraps it back to a start height when it leaves its range.
 */
using System;
using UnityEngine;

[Serializable]
public class CreditsScroller : MonoBehaviour
{
	public float end;

	private float speed;

	public virtual void RunCredits()
	{
		enabled = true;
	}

	public virtual void Update()
	{
		if (Input.touchCount == 0)
		{
			transform.Translate(new Vector3(0f, speed, 0f) * Time.deltaTime);
			// Speed grows by 0.02 per second until it reaches 0.07; a touch resets it, so
			// scrolling restarts from rest.
			if (!(speed >= 0.07f)) speed += 0.02f * Time.deltaTime;
		}
		else
		{
			transform.Translate(new Vector3(0f, Input.GetTouch(0).deltaPosition.y, 0f) *
			                    0.15f * Time.deltaTime);
			speed = 0;
		}
		// Wraps to y = -0.5 once y reaches end or drops below -0.6.
		if (!(transform.localPosition.y >= this.end) && transform.localPosition.y >= -0.6f)
		{
			return;
		}
		Vector3 localPosition = transform.localPosition;
		localPosition.y = -0.5f;
		transform.localPosition = localPosition;
	}

	public virtual void EndCredits()
	{
		Vector3 localPosition = transform.localPosition;
		localPosition.y = 0;
		transform.localPosition = localPosition;
		enabled = false;
	}

	public virtual void Main()
	{
	}
}
