using System;
using UnityEngine;

/// <summary>
/// Sits on the scene's "Directional light". SetLight moves the light's rotation, colour and
/// intensity, the ambient light and the fog colour from where they are to a LightSwitch zone's
/// values; speed is the part of the way covered each frame.
/// </summary>
[Serializable]
public class WorldLight : MonoBehaviour
{
	private Quaternion fromRotation;
	private Quaternion toRotation;
	private Color fromColor;
	private Color toColor;
	private float fromIntensity;
	private float toIntensity;
	private Color fromAmbient;
	private Color toAmbient;
	private Color fromFog;
	private Color toFog;
	private float progress = 1f;
	private float speed;

	public virtual void SetLight(Quaternion rotation, float speed, Color lightColor, float intensity, Color ambientLight, Color fogColor)
	{
		fromRotation = transform.rotation;
		fromColor = light.color;
		fromIntensity = light.intensity;
		fromAmbient = RenderSettings.ambientLight;
		fromFog = RenderSettings.fogColor;
		toRotation = rotation;
		toColor = lightColor;
		toIntensity = intensity;
		toAmbient = ambientLight;
		toFog = fogColor;
		this.speed = speed;
		progress = 0f;
	}

	public virtual void Update()
	{
		if (progress < 1f)
		{
			progress = Mathf.Min(progress + speed, 1f);
			transform.rotation = Quaternion.Slerp(fromRotation, toRotation, progress);
			light.color = Color.Lerp(fromColor, toColor, progress);
			light.intensity = Mathf.Lerp(fromIntensity, toIntensity, progress);
			RenderSettings.ambientLight = Color.Lerp(fromAmbient, toAmbient, progress);
			RenderSettings.fogColor = Color.Lerp(fromFog, toFog, progress);
		}
	}
}
