using System;

/// <summary>
/// Named entries of SoundFX.soundList for SoundFX.io.
/// </summary>
[Serializable]
public class SoundFXlist
{
	public const int inventory = 18;
	public const int unInventory = 18;
}
