/*
 * Each test gives the profile store an empty save directory through World.New, and
 * World.SaveFileScene brings the store up. The test then reloads settings.cbs with ReadFile and
 * checks what Settings holds. When there is no file, or the file does not decode, the store is
 * expected to write the default profile to disk.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveFileTests
{
	[Fact]
	public void WrittenValuesComeBackFromAFreshReadOfTheFile()
	{
		string dir = World.New();
		World.SaveFileScene();
		// One value of each kind the store handles, each read back below through its matching
		// reader.
		Settings.WriteString("playerNamePlayer1", "Digger");
		Settings.WriteNumber("goldPlayer1", 1234);
		Settings.WriteFloat("musicvolumePlayer1", 0.25f);
		Settings.WriteBoolean("useaccelerometerPlayer1", true);
		Settings.Save();
		Assert.True(File.Exists(Path.Combine(dir, "settings.cbs")));
		// The name must not appear as plain text, so the file is not stored as readable text.
		Assert.DoesNotContain("Digger", File.ReadAllText(Path.Combine(dir, "settings.cbs")));

		// This value is changed only in memory, so the reads below pass only if ReadFile replaces
		// memory with what is on disk.
		Settings.WriteString("playerNamePlayer1", "changed in memory");
		Settings.ReadFile();
		Assert.Equal("Digger", Settings.ReadString("playerNamePlayer1"));
		Assert.Equal(1234, Settings.ReadNumber("goldPlayer1"));
		Assert.Equal(0.25f, Settings.ReadFloat("musicvolumePlayer1"));
		Assert.True(Settings.ReadBoolean("useaccelerometerPlayer1"));
		Assert.Equal("", Settings.ReadString("no such key"));
		Assert.Equal(0, Settings.ReadNumber("no such key"));
	}

	[Fact]
	public void AMissingFileForcesANewProfileThatIsThenOnDisk()
	{
		string dir = World.New();
		World.SaveFileScene();
		Assert.True(World.Logged("Forced ! New File"));
		Assert.True(File.Exists(Path.Combine(dir, "settings.cbs")));
		Settings.ReadFile();
		Assert.Equal("Player1", Settings.ReadString("profileNamePlayer1"));
		// A fresh profile starts with 500 gold, and its playerCode is this device's identifier.
		Assert.Equal(500, Settings.ReadNumber("goldPlayer1"));
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, Settings.ReadString("playerCode"));
	}

	[Fact]
	public void AFileThatDoesNotDecodeIsNotTakenAsDataAndForcesANewProfile()
	{
		string dir = World.New();
		var garbage = new byte[64];
		// 64 bytes in a fixed pattern that the store is expected to fail to decode.
		for (int i = 0; i < garbage.Length; i++) garbage[i] = (byte)(i * 37 + 11);
		File.WriteAllBytes(Path.Combine(dir, "settings.cbs"), garbage);
		World.SaveFileScene();
		Assert.True(World.Logged("Corrupt file or password"));
		Assert.True(World.Logged("Forced ! New File"));
		Settings.ReadFile();
		Assert.Equal(500, Settings.ReadNumber("goldPlayer1"));
	}
}
