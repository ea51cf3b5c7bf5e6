/*
 * Holds skybox material and background colour settings as fields, with no methods.
 */
using UnityEngine;

[System.Serializable]
public class SkyBoxSwitch : MonoBehaviour
{
	public bool skyBoxOn = false;
	public Material newSkybox;
	public bool setBackgroundColor = false;
	public Color backgroundColor;
}
