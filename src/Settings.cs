/*
 * Keeps key=value settings in a static list shared by all callers and stores them in a file under
 * the app's persistent data path. Start must run before the other calls: it picks the file name,
 * builds the key from "i" and four characters of the device identifier in crypt mode, then loads
 * the file. The typed Read and Write helpers all go through ReadString and WriteString, which only
 * touch the in-memory list, and Save writes the whole list out. If the file is missing or fails to
 * decode, ReadFile asks the PlayerMain on the SYSTEM object to create and store a new profile.
 */
using UnityEngine;
using System;
using System.IO;

[System.Serializable]
public class Settings : MonoBehaviour
{
	[NonSerialized]
	private static string myStr = "ENCRYPTION_KEY_PLACEHOLDER";
	[NonSerialized]
	private static string fileName;
	[NonSerialized]
	private static bool error;
	[NonSerialized]
	private static bool crypt = true;
	[NonSerialized]
	private static UnityScript.Lang.Array dataList = new UnityScript.Lang.Array();

	public virtual void Start()
	{
		if (crypt)
		{
			string deviceID = SystemInfo.deviceUniqueIdentifier;
			myStr = "i";
			// The key depends on the device, so a file written on one device is read with a
			// different key on another; deviceID needs at least eight characters for these
			// indexes.
			char myID = new char();

			myID = deviceID[3];
			myStr = myStr + myID;
			myID = deviceID[7];
			myStr = myStr + myID;
			myID = deviceID[5];
			myStr = myStr + myID;
			myID = deviceID[2];
			myStr = myStr + myID;

			fileName = Application.persistentDataPath + "/settings.cbs";
		}
		else
			fileName = Application.persistentDataPath + "/settings.txt";
		ReadFile();
	}

	public static void Save()
	{
		WriteFile();
	}

	public static bool ReadBoolean(string key)
	{
		// Only a stored value that parses to 1 counts as true; a missing key reads as 0 and so as
		// false.
		return (ReadNumber(key) == 1) ? true : false;
	}

	public static string ReadString(string key)
	{
		string result = "";

		if (dataList.length != 0)
		{
			foreach (IniData data in dataList)
			{
				if (data.key == key)
				{
					result = data.val;
					break;
				}
			}
		}

		return result;
	}

	public static int ReadNumber(string key)
	{
		int result = 0;
		string temp = null;

		temp = ReadString(key);

		// A missing key yields an empty string, and so does an empty stored value; both read as 0.
		if (temp != "")
			result = UnityScript.Lang.UnityBuiltins.parseInt(temp);

		return result;
	}
	
	public static float ReadFloat(string key)
	{
		float result = 0;
		string temp = null;
		
		temp = ReadString(key);
		
		if (temp != "")
			result = UnityScript.Lang.UnityBuiltins.parseFloat(temp);
		
		return result;
	}


	public static void WriteBoolean(string key, bool val)
	{
		WriteNumber(key, (val) ? 1 : 0);
	}

	public static void WriteString(string key, string val)
	{
		bool updated = false;

		if (dataList.length != 0)
		{
			foreach (IniData data in dataList)
			{
				if (data.key == key)
				{
					//overwrite value
					data.val = val;
					updated = true;
					break;
				}
			}
		}

		if (!updated)
		{
			//add new value
			IniData temp = new IniData();
			temp.key = key;
			temp.val = val;
			dataList.Push(temp);
		}
	}

	public static void WriteNumber(string key, int num)
	{
		WriteString(key, num.ToString());
	}

	public static void WriteFloat(string key, float num)
	{
		WriteString(key, num.ToString());
	}

	public static void ReadFile()
	{
		error = false;
		try
		{
			if (File.Exists(fileName))
			{
				string[] data = null;
				string saveData = null;
				int i;
				IniData temp = null;
				int index = 0;
				if (crypt)
				{
					//decrypt
					saveData = Decrypt(myStr);
				}
				else
				{
					StreamReader stream = new StreamReader(fileName);
					saveData = stream.ReadToEnd();
					stream.Close();
					stream = null;
				}
				
				if (saveData.Length != 0)
				{
					// Lines are split on newline only, and blank lines are skipped, such as the
					// one after the trailing newline that WriteFile adds.
					data = saveData.Split("\n"[0]);
					// The list is cleared only once non-empty content has been read, so a missing,
					// empty or undecodable file leaves the earlier in-memory values in place.
					dataList.Clear();
					for (i = 0; i < data.Length; i++)
					{
						if (data[i] != "")
						{
							index = data[i].IndexOf("=");
							if (index != -1)
							{
								temp = new IniData();
								// The key ends at the first '=', so a value may itself contain
								// '=': "a=b=c" gives key "a" and value "b=c".
								temp.key = data[i].Substring(0, index);
								temp.val = data[i].Substring(data[i].IndexOf("=") + 1);
								dataList.Push(temp);
							}
							else
							{
								// The reported line is the zero-based index into the split data.
								Debug.LogWarning("Parse error" + "\n" + "File : " + fileName
								                 + "\n" + "Line : " + i);
							}
						}
					}
				}
				else
				{
					Debug.LogWarning("Config file seems to be empty.");
				}
			}
			else
			{
				Debug.Log("Could not find data file.");
				error = true;
			}
		} 	
		catch (Exception)
		{
			// The catch does not set error, so a new profile is forced only when the file is
			// missing or Decrypt flagged bad bytes.
			Debug.LogWarning("Something has gone wrong for example password change");
		}

		if (error)
		{
			Debug.LogWarning("Forcing new file");

			// A Unity object converts to false when it is missing, so this checks that SYSTEM
			// carries a PlayerMain.
			if ((GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain)) as PlayerMain) != false)
			{
				Debug.LogWarning("Forced ! New File");
				(GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain)) as PlayerMain).NewProfile(true);
				(GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain)) as PlayerMain).WritePlayerStats();
				error = false;
			}
			else
				Debug.Log("Forcing new file: Skipped!");
		}
		else
			Debug.Log("Reading File OK");
	}

	public static void WriteFile()
	{
		string tempData = "";
		error = false;
		
		// With an empty list nothing is written, and an existing file keeps its old content.
		if (dataList.length != 0)
		{
			foreach (IniData temp in dataList)
			{
				tempData = tempData + temp.key + "=" + temp.val + "\n";
			}

			if (crypt)
			{
				//Encrypt
				Encrypt(tempData, myStr);
			}
			else
			{
				StreamWriter stream = new StreamWriter(fileName);
				stream.Write(tempData);
				stream.Close();
				stream = null;
			}
		}
	}

	static void Encrypt(string data, string key)
	{
		FileStream fsEncrypt = new FileStream(fileName, FileMode.Create);
		int i;
		byte[] sdata = new byte[data.Length]; //Byte array
		// Each pass replaces the seed, so the random sequence is fixed by the key's last
		// character; Decrypt repeats the same seeding to get the same sequence.
		for (i = 0; i < key.Length; i++)
		{
			UnityEngine.Random.seed = (int)key[i];
		}
		for (i = 0; i < data.Length; i++)
		{
			sdata[i] = (byte)data[i]; //Convert chars to a Byte
			
			// Every byte gets key.Length draws added to it, wrapping around at 256; Decrypt
			// subtracts the same draws in the same order, so both must walk the data and the key
			// identically.
			for (int j = 0; j < key.Length; j++)
			{
				int keyByte = (int)(UnityEngine.Random.value * 255);
				sdata[i] = (byte)(sdata[i] + keyByte);
			}
		}
		fsEncrypt.Write(sdata, 0, data.Length);
		fsEncrypt.Close();
		fsEncrypt = null;
	}
	
	static string Decrypt(string key)
	{
		string returnString = "";
		FileStream fsDecrypt = new FileStream(fileName, FileMode.Open); //load Crypto file

		byte[] tdata = new byte[(int)fsDecrypt.Length]; //T to make byte array

		int j;
		int t;
		int KeyByte;
		char ccTemp;
		int length = fsDecrypt.Read(tdata, 0, (int)fsDecrypt.Length);
		for (j = 0; j < key.Length; j++)
		{
			UnityEngine.Random.seed = (int)key[j];
		}
		for (t=0;t<length;t++)
		{
			for (j = 0; j < key.Length; j++)
			{
				KeyByte = (int)(UnityEngine.Random.value * 255); //Same random seed so same (random) "random" number
				tdata[t] = (byte)(tdata[t] - KeyByte); //Decrypt one char at a time
			}
			// Decoded text is expected to hold values up to 127. A higher byte stops decoding with
			// an empty result and error set, which ReadFile then handles like a missing file.
			if (tdata[t] <= 127)
			{
				ccTemp = (char)tdata[t]; //convert Byte into character
				returnString = returnString + ccTemp; // put the Decrypted Character into a string
			}
			else
			{
				returnString = "";
				t=length;
				error = true;
				fsDecrypt.Close();
				fsDecrypt = null;

				print("Corrupt file or password");
				break;
			}
		}
		if (fsDecrypt != null)
		{
			fsDecrypt.Close();
			fsDecrypt = null;
		}
		return returnString;
	}
}
