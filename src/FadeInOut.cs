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

	/// <summary>
	/// Moves the object to y 0 locally at start.
	/// </summary>
	public virtual void Start()
	{
		int num = 0;
		Vector3 localPosition = transform.localPosition;
		float num2;
		localPosition.y = num2 = num;
		Vector3 vector;
		transform.localPosition = vector = localPosition;
	}

	/// <summary>
	/// alpha is copied to the material first and only then stepped, so what shows is always one
	/// frame behind.
	/// </summary>
	public virtual void Update()
	{
		float arg_0D_0 = this.alpha;
		Color materialColor = renderer.material.color;
		float num;
		materialColor.a = num = arg_0D_0;
		Color color;
		renderer.material.color = color = materialColor;
		if (joined)
		{
			float arg_36_0 = this.alpha;
			Color materialColor2 = joined.renderer.material.color;
			float num2;
			materialColor2.a = num2 = arg_36_0;
			Color color2;
			joined.renderer.material.color = color2 = materialColor2;
		}
		// In this class fadeIn counts alpha down toward invisible, and FadeOut counts it up.
		if (this.fadeIn)
		{
			this.alpha -= Time.deltaTime * this.speed;
			// Below 0.1 it snaps to fully transparent and hides the renderer; the joined object's
			// renderer stays on.
			if (!(this.alpha >= 0.1f))
			{
				int num3 = 0;
				Color materialColor3 = renderer.material.color;
				float num4;
				materialColor3.a = num4 = num3;
				Color color3;
				renderer.material.color = color3 = materialColor3;
				if (joined)
				{
					int num5 = 0;
					Color materialColor4 = joined.renderer.material.color;
					float num6;
					materialColor4.a = num6 = num5;
					Color color4;
					joined.renderer.material.color = color4 = materialColor4;
				}
				renderer.enabled = false;
				enabled = false;
			}
		}
		else
		{
			this.alpha += Time.deltaTime * this.speed;
			// Above 0.9 it snaps to opaque and stops updating.
			if (!(this.alpha <= 0.9f))
			{
				int num7 = 1;
				Color materialColor5 = renderer.material.color;
				float num8;
				materialColor5.a = num8 = num7;
				Color color5;
				renderer.material.color = color5 = materialColor5;
				if (joined)
				{
					int num9 = 1;
					Color materialColor6 = joined.renderer.material.color;
					float num10;
					materialColor6.a = num10 = num9;
					Color color6;
					joined.renderer.material.color = color6 = materialColor6;
				}
				enabled = false;
			}
		}
	}

	public virtual void Half(bool on)
	{
		if (on)
		{
			renderer.enabled = true;
			float num = 0.5f;
			Color materialColor = renderer.material.color;
			float num2;
			materialColor.a = num2 = num;
			Color color;
			renderer.material.color = color = materialColor;
		}
		else
		{
			renderer.enabled = false;
			int num3 = 0;
			Color materialColor2 = renderer.material.color;
			float num4;
			materialColor2.a = num4 = num3;
			Color color2;
			renderer.material.color = color2 = materialColor2;
		}
	}

	/// <summary>
	/// duration is in seconds; for example 2 gives speed 0.5 per second. Zero makes speed infinite,
	/// so the fade finishes on the first frame.
	/// </summary>
	public virtual void FadeIn(float duration)
	{
		transform.renderer.enabled = true;
		this.speed = 1 / duration;
		this.alpha = 1;
		float num = this.alpha;
		Color materialColor = renderer.material.color;
		float num2;
		materialColor.a = num2 = num;
		Color color;
		renderer.material.color = color = materialColor;
		this.fadeIn = true;
		enabled = true;
	}

	public virtual void FadeOut(float duration)
	{
		transform.renderer.enabled = true;
		renderer.enabled = true;
		this.speed = 1 / duration;
		this.alpha = 0;
		float num = this.alpha;
		Color materialColor = renderer.material.color;
		float num2;
		materialColor.a = num2 = num;
		Color color;
		renderer.material.color = color = materialColor;
		this.fadeIn = false;
		enabled = true;
	}

	public virtual void Main()
	{
	}
}
