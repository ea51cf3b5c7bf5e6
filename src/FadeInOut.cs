/*
 * Animates the alpha of this renderer and an optional joined renderer. FadeIn starts fully opaque,
 * lowers alpha to transparent and then hides the renderer; FadeOut starts transparent and raises
 * alpha to opaque. Both set speed so the ramp takes about duration seconds, and they re-enable the
 * component, which disables itself when finished. Half sets a fixed alpha of 0.5 or 0.
 */
using System;

using UnityEngine;

[Serializable]
public class FadeInOut : MonoBehaviour
{
	public float speed;

	public float alpha;

	public bool fadeIn;

	public Transform joined;

	public FadeInOut()
	{
		this.fadeIn = true;
	}

	public virtual void Start()
	{
		Vector3 localPosition = transform.localPosition;
		localPosition.y = 0;
		transform.localPosition = localPosition;
	}

	public virtual void Update()
	{
		// The alpha from the previous frame is applied first, so the colour lags the counter by
		// one frame.
		Color materialColor = renderer.material.color;
		materialColor.a = this.alpha;
		renderer.material.color = materialColor;
		if (joined)
		{
			Color materialColor2 = joined.renderer.material.color;
			materialColor2.a = this.alpha;
			joined.renderer.material.color = materialColor2;
		}
		if (this.fadeIn)
		{
			this.alpha -= Time.deltaTime * this.speed;
			// Snaps to exactly 0 once alpha drops below 0.1 instead of waiting for 0. With
			// duration 2, speed is 0.5 and alpha drops below 0.1 after about 1.8 s.
			if (!(this.alpha >= 0.1f))
			{
				Color materialColor3 = renderer.material.color;
				materialColor3.a = 0;
				renderer.material.color = materialColor3;
				if (joined)
				{
					Color materialColor4 = joined.renderer.material.color;
					materialColor4.a = 0;
					joined.renderer.material.color = materialColor4;
				}
				renderer.enabled = false;
				enabled = false;
			}
		}
		else
		{
			this.alpha += Time.deltaTime * this.speed;
			// Mirror case: snaps to 1 once alpha rises above 0.9.
			if (!(this.alpha <= 0.9f))
			{
				Color materialColor5 = renderer.material.color;
				materialColor5.a = 1;
				renderer.material.color = materialColor5;
				if (joined)
				{
					Color materialColor6 = joined.renderer.material.color;
					materialColor6.a = 1;
					joined.renderer.material.color = materialColor6;
				}
				enabled = false;
			}
		}
	}

	public virtual void Half(bool on)
	{
		// Leaves joined and enabled as they are, so a fade that is still running overwrites this
		// alpha on its next frame.
		if (on)
		{
			renderer.enabled = true;
			Color materialColor = renderer.material.color;
			materialColor.a = 0.5f;
			renderer.material.color = materialColor;
		}
		else
		{
			renderer.enabled = false;
			Color materialColor2 = renderer.material.color;
			materialColor2.a = 0;
			renderer.material.color = materialColor2;
		}
	}

	public virtual void FadeIn(float duration)
	{
		transform.renderer.enabled = true;
		// Float division: a duration of 0 gives infinite speed, so the first Update ends the fade
		// at once.
		this.speed = 1 / duration;
		this.alpha = 1;
		Color materialColor = renderer.material.color;
		materialColor.a = this.alpha;
		renderer.material.color = materialColor;
		this.fadeIn = true;
		enabled = true;
	}

	public virtual void FadeOut(float duration)
	{
		transform.renderer.enabled = true;
		renderer.enabled = true;
		this.speed = 1 / duration;
		this.alpha = 0;
		Color materialColor = renderer.material.color;
		materialColor.a = this.alpha;
		renderer.material.color = materialColor;
		this.fadeIn = false;
		enabled = true;
	}

	public virtual void Main()
	{
	}
}
