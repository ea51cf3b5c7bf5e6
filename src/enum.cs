/*
 * Serializable enums shared across scripts; the track builder and splash screen use trackType and
 * Fade to choose pieces and fade direction.
 */
using UnityEngine;
[System.Serializable]
public enum optionType
{
	SoundFx,
	MusicVol,
	AirControl,
	buttonsSize,
	leverSize,
	physicsLevel,
	qualitySetting,
	inputType
}
[System.Serializable]
public enum VR
{
	Disabled,
	CardBoard1,
	CardBoard2,
	VrOne,
	OculusRift
}
[System.Serializable]
public enum pickupType
{
	gold,
	dynamite,
	pickaxe,
	goldmagnet,
	safetyhat,
	booster,
	levelhint,
	radio,
	timestretcher,
	empty
}
[System.Serializable]
public enum ScrollDirection {
	Horizontal,
	Vertical
}
[System.Serializable]
public enum trackType
{
	/// <summary>
	/// Value 0 means no piece requested; the builder skips it, while other values index its tracks
	/// array, so straight picks tracks[1].
	/// </summary>
	choose,
	straight,
	straight5,
	straight10,
	turn45,
	turn45Long,
	turn90,
	turn90Big
}
[System.Serializable]
public enum Fade {
	In,
	Out
}
