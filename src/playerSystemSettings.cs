/*
 * Stores per-player system options and their starting defaults.
 */
using UnityEngine;

[System.Serializable]
public class playerSystemSettings {
public float soundfxVolume;
public float musicVolume;
public int preferedCamPos;
public int qualitySetting;
public int airControl;
public int inputType;
public bool useAccelerometer;
public float buttonsSize;
public float leverSize;
public int screenRatio;
public int physicsLevel;
public int lastPlayedLevel;
public int lastPlayedTheme;
public string playerCode;
public string language;
public string screenRotation;
public int joyNum;

/// <summary>
/// Fields not set here keep C# defaults: preferedCamPos, screenRatio, physicsLevel and
/// lastPlayedTheme start at 0, and playerCode starts at null.
/// </summary>
public playerSystemSettings() {
	soundfxVolume=1;
	musicVolume=1;
	qualitySetting=4;
	airControl=6;
	inputType=1;
	useAccelerometer=true;
	buttonsSize=0.7f;
	leverSize=0.8f;
	lastPlayedLevel=1;
	language="English";
	screenRotation="LandscapeLeft";
	// joyNum is the only field that starts below zero.
	joyNum=-1;
}
}
