/*
 * Loads and saves one player profile (stats, inventory, system settings, best level times and
 * controller bindings) through the Settings key/value store. Most keys end with
 * GameMain.currentProfile, so the same key names hold separate values for each slot, such as
 * "goldPlayer2". ReadPlayerStats fills currentPlayer and then calls SetGetPlayerTimes and
 * ReadControllerSetup. WritePlayerStats writes the same fields back, saves, and then stores the
 * bindings. The SetProfile coroutine switches slots by saving the outgoing profile, changing
 * GameMain.currentProfile, and then loading or creating the incoming one. Other scripts reach this
 * component through the static Instance.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Holds one profile in memory. Best times are kept in four parallel arrays indexed by level
/// number, and theme index 0, 1, 2 or 3 picks the mines, indus, temple or bonus array.
/// </summary>
[System.Serializable]
public class PlayerMain : MonoBehaviour
{
	 /// <summary>
	 /// The profile being played. Its values are replaced wholesale on load, on a profile switch
	 /// and on delete, so references to the old object go stale.
	 /// </summary>
	 public playerStats currentPlayer=new playerStats();

	/// <summary>
	/// In the shown code this is touched only when traceStats is set, where ReadPlayerStats
	/// replaces it with a fresh playerStats.
	/// </summary>
	public playerStats currentLevel=new playerStats();

	public awardBonusTime[] minesBonusTimes;
	public awardBonusTime[] indusBonusTimes;
	public awardBonusTime[] templeBonusTimes;
    public awardBonusTime[] bonusBonusTimes;
	/// <summary>
	/// Best time and name per level, indexed by GameMain.thisLevel. A time below 1 is treated as
	/// unset and is stored in memory as 999999.
	/// </summary>
	public levelTimes[] minesPlayerLevelTimes;
	public levelTimes[] indusPlayerLevelTimes;
	public levelTimes[] templePlayerLevelTimes;
    public levelTimes[] bonusPlayerLevelTimes;

	/// <summary>
	/// Set while SetProfile runs, so a second call during its waits ends at once without doing
	/// anything.
	/// </summary>
	private bool busy;
	
	/// <summary>
	/// Each entry's inputName is also part of its Settings key, and linkedKeyCode and linkedAxis
	/// are rewritten from storage by ReadControllerSetup.
	/// </summary>
	public InputTypes[] playerInput;

    /// <summary>
    /// When true, ReadPlayerStats loads nothing from Settings.
    /// </summary>
    public bool traceStats;

	/// <summary>
	/// Prefab spawned by NewProfile when the player must be asked to pick a difficulty.
	/// </summary>
	public Transform confirmDifficulty;

	[System.NonSerialized]
	public static PlayerMain Instance;

	public void Awake (){
		 Instance=this;
	}
	
	/// <summary>
	/// Reads every profile field for the slot in GameMain.currentProfile. The keys and their types
	/// must match those used in WritePlayerStats, or values come back under the wrong key.
	/// </summary>
	public void ReadPlayerStats(){
        if(!traceStats){
		currentPlayer.playerSystemSettings.playerCode = Settings.ReadString("playerCode");
        // A stored code that differs from this device's identifier resets the slot. DeleteProfile
        // writes default values and the device code, and the reads below then pick up those
        // defaults.
        if (currentPlayer.playerSystemSettings.playerCode != SystemInfo.deviceUniqueIdentifier)
        {
            DeleteProfile();
            Debug.LogWarning("PlayerCode Failed !");
        }
        else
        {
            Debug.Log("ReadFile");
        }
		currentPlayer.profileName = Settings.ReadString("profileName"+GameMain.currentProfile);
		currentPlayer.name = Settings.ReadString("playerName"+GameMain.currentProfile);
		currentPlayer.lifes= Settings.ReadNumber("lifes"+GameMain.currentProfile);
		currentPlayer.gold= Settings.ReadNumber("gold"+GameMain.currentProfile);
		currentPlayer.level= Settings.ReadNumber("level"+GameMain.currentProfile);
		currentPlayer.theme = Settings.ReadNumber("theme"+GameMain.currentProfile);
		currentPlayer.levelstate = Settings.ReadString("levelstate"+GameMain.currentProfile);
		
		currentPlayer.inventory.dynamite = Settings.ReadNumber("dynamite"+GameMain.currentProfile);
		currentPlayer.inventory.pickaxe=Settings.ReadNumber("pickAxe"+GameMain.currentProfile);
		currentPlayer.inventory.booster=Settings.ReadNumber("booster"+GameMain.currentProfile);
		currentPlayer.inventory.goldmagnet=Settings.ReadNumber("goldmagnet"+GameMain.currentProfile);
		currentPlayer.inventory.radio=Settings.ReadNumber("radio"+GameMain.currentProfile);
		currentPlayer.inventory.timeStretch=Settings.ReadNumber("timeStretch"+GameMain.currentProfile);
		currentPlayer.inventory.levelhint=Settings.ReadNumber("levelhint"+GameMain.currentProfile);
		currentPlayer.playerSystemSettings.soundfxVolume=Settings.ReadFloat("soundfxvolume"+GameMain.currentProfile);
		// The sound volume is pushed straight to SoundFX. Music volume is only stored on the
		// profile here.
		SoundFX.soundfxVol = currentPlayer.playerSystemSettings.soundfxVolume;
		currentPlayer.playerSystemSettings.musicVolume=Settings.ReadFloat("musicvolume"+GameMain.currentProfile);
		currentPlayer.playerSystemSettings.preferedCamPos=Settings.ReadNumber("preferedcampos"+GameMain.currentProfile);
		currentPlayer.playerSystemSettings.qualitySetting=Settings.ReadNumber("qualitysetting"+GameMain.currentProfile);
		currentPlayer.playerSystemSettings.airControl=Settings.ReadNumber("aircontrol"+GameMain.currentProfile);
		currentPlayer.playerSystemSettings.inputType = Settings.ReadNumber("inputType"+GameMain.currentProfile);
		currentPlayer.playerSystemSettings.useAccelerometer=Settings.ReadBoolean("useaccelerometer"+GameMain.currentProfile);
		currentPlayer.playerSystemSettings.buttonsSize=Settings.ReadFloat("buttonsSize"+GameMain.currentProfile);
		currentPlayer.playerSystemSettings.leverSize=Settings.ReadFloat("leverSize"+GameMain.currentProfile);
		currentPlayer.playerSystemSettings.screenRatio = Settings.ReadNumber("screenRatio"+GameMain.currentProfile);
		currentPlayer.playerSystemSettings.physicsLevel=Settings.ReadNumber("physicsLevel"+GameMain.currentProfile);
		currentPlayer.playerSystemSettings.lastPlayedLevel = Settings.ReadNumber("lastplayedlevel"+GameMain.currentProfile);
		currentPlayer.playerSystemSettings.lastPlayedTheme = Settings.ReadNumber("lastplayedtheme"+GameMain.currentProfile);
		currentPlayer.playerSystemSettings.language = Settings.ReadString("language"+GameMain.currentProfile);
		currentPlayer.playerSystemSettings.screenRotation = Settings.ReadString("screenRotation"+GameMain.currentProfile);
        currentPlayer.playerSystemSettings.joyNum=Settings.ReadNumber("joynum"+GameMain.currentProfile);
		// This key has no profile suffix, so it is shared by all slots.
		GameMain.unloadAssetsTest = Settings.ReadNumber("unloadAssetLevel");
		GameMain.gameLanguage = currentPlayer.playerSystemSettings.language;
		// Runs after lastPlayedTheme has been read, because SetGetPlayerTimes uses it to choose a
		// theme inside a game scene.
		SetGetPlayerTimes();
		ReadControllerSetup();
        }
        else
        {
            currentLevel = new playerStats();
        }
		
	}
	
	/// <summary>
	/// Saves the current profile under its slot keys. The "currentProfile" key records which slot
	/// was last written, and GetCurrentProfile reads it later.
	/// </summary>
	public void WritePlayerStats(){
		Debug.Log("WriteFile");
		Settings.WriteString("currentProfile",GameMain.currentProfile);
		Settings.WriteString("profileName"+GameMain.currentProfile,currentPlayer.profileName);
		Settings.WriteString("playerName"+GameMain.currentProfile,currentPlayer.name);
		Settings.WriteNumber("lifes"+GameMain.currentProfile,currentPlayer.lifes);
		Settings.WriteNumber("gold"+GameMain.currentProfile,currentPlayer.gold);
		Settings.WriteNumber("level"+GameMain.currentProfile,currentPlayer.level);
		Settings.WriteNumber("theme"+GameMain.currentProfile,currentPlayer.theme);
		Settings.WriteString("levelstate"+GameMain.currentProfile,currentPlayer.levelstate);
		
		Settings.WriteNumber("dynamite"+GameMain.currentProfile,currentPlayer.inventory.dynamite);
		Settings.WriteNumber("pickAxe"+GameMain.currentProfile,currentPlayer.inventory.pickaxe);
		Settings.WriteNumber("booster"+GameMain.currentProfile,currentPlayer.inventory.booster);
		Settings.WriteNumber("goldmagnet"+GameMain.currentProfile,currentPlayer.inventory.goldmagnet);
		Settings.WriteNumber("radio"+GameMain.currentProfile,currentPlayer.inventory.radio);
		Settings.WriteNumber("timeStretch"+GameMain.currentProfile,currentPlayer.inventory.timeStretch);
		Settings.WriteNumber("levelhint"+GameMain.currentProfile,currentPlayer.inventory.levelhint);
		Settings.WriteFloat("soundfxvolume"+GameMain.currentProfile,currentPlayer.playerSystemSettings.soundfxVolume);
		Settings.WriteFloat("musicvolume"+GameMain.currentProfile,currentPlayer.playerSystemSettings.musicVolume);
		Settings.WriteNumber("preferedcampos"+GameMain.currentProfile,currentPlayer.playerSystemSettings.preferedCamPos);
		Settings.WriteNumber("qualitysetting"+GameMain.currentProfile,currentPlayer.playerSystemSettings.qualitySetting);
		Settings.WriteNumber("aircontrol"+GameMain.currentProfile,currentPlayer.playerSystemSettings.airControl);
		Settings.WriteNumber("inputType"+GameMain.currentProfile,currentPlayer.playerSystemSettings.inputType);
		Settings.WriteBoolean("useaccelerometer"+GameMain.currentProfile,currentPlayer.playerSystemSettings.useAccelerometer);
		Settings.WriteFloat("buttonsSize"+GameMain.currentProfile,currentPlayer.playerSystemSettings.buttonsSize);
		Settings.WriteFloat("leverSize"+GameMain.currentProfile,currentPlayer.playerSystemSettings.leverSize);
		Settings.WriteNumber("screenRatio"+GameMain.currentProfile, currentPlayer.playerSystemSettings.screenRatio);
		Settings.WriteNumber("physicsLevel"+GameMain.currentProfile,currentPlayer.playerSystemSettings.physicsLevel);
		Settings.WriteNumber("lastplayedlevel"+GameMain.currentProfile,currentPlayer.playerSystemSettings.lastPlayedLevel);
		Settings.WriteNumber("lastplayedtheme"+GameMain.currentProfile,currentPlayer.playerSystemSettings.lastPlayedTheme);
		Settings.WriteString("language"+GameMain.currentProfile,currentPlayer.playerSystemSettings.language);
		Settings.WriteString("screenRotation"+GameMain.currentProfile,currentPlayer.playerSystemSettings.screenRotation);
        Settings.WriteNumber("joynum"+GameMain.currentProfile,currentPlayer.playerSystemSettings.joyNum);
        Settings.WriteNumber("unloadAssetLevel",GameMain.unloadAssetsTest);

        // Stamps the save with this device's identifier, which ReadPlayerStats checks on the next
        // load.
        Settings.WriteString("playerCode", SystemInfo.deviceUniqueIdentifier);
        Settings.Save();
		// Bindings are written after Settings.Save, and SaveControllerSetup calls Save again
		// itself.
		SaveControllerSetup();
	}
	
	/// <summary>
	/// Inside a game scene, only the name of the current level in the last played theme is re-read.
	/// Its time is not re-read, and an unset time is raised to 999999. Outside a game scene, every
	/// level of all four themes gets both time and name.
	/// </summary>
	public void SetGetPlayerTimes(){
		if(GameMain.activeGameScene){
	if(currentPlayer.playerSystemSettings.lastPlayedTheme == 0){
			minesPlayerLevelTimes[GameMain.thisLevel].levelName = Settings.ReadString("minesLevelName"+GameMain.thisLevel+GameMain.currentProfile);
			// Raising an unset time to 999999 lets any real finishing time compare as a better
			// record.
			if(minesPlayerLevelTimes[GameMain.thisLevel].levelTime<1) minesPlayerLevelTimes[GameMain.thisLevel].levelTime = 999999;
		}else if(currentPlayer.playerSystemSettings.lastPlayedTheme == 1){
			indusPlayerLevelTimes[GameMain.thisLevel].levelName = Settings.ReadString("indusLevelName"+GameMain.thisLevel+GameMain.currentProfile);
			if(indusPlayerLevelTimes[GameMain.thisLevel].levelTime<1) indusPlayerLevelTimes[GameMain.thisLevel].levelTime = 999999;
		}else if(currentPlayer.playerSystemSettings.lastPlayedTheme == 2){
			templePlayerLevelTimes[GameMain.thisLevel].levelName = Settings.ReadString("templeLevelName"+GameMain.thisLevel+GameMain.currentProfile);
			if(templePlayerLevelTimes[GameMain.thisLevel].levelTime<1) templePlayerLevelTimes[GameMain.thisLevel].levelTime = 999999;
		}else if(currentPlayer.playerSystemSettings.lastPlayedTheme == 3){
			bonusPlayerLevelTimes[GameMain.thisLevel].levelName = Settings.ReadString("bonusLevelName"+GameMain.thisLevel+GameMain.currentProfile);
			if(bonusPlayerLevelTimes[GameMain.thisLevel].levelTime<1) bonusPlayerLevelTimes[GameMain.thisLevel].levelTime = 999999;
		}
		}else{
		for(int i = 0;i<minesPlayerLevelTimes.Length;i++){
			minesPlayerLevelTimes[i].levelTime = Settings.ReadFloat("minesLevelTime"+i+GameMain.currentProfile);
			minesPlayerLevelTimes[i].levelName = Settings.ReadString("minesLevelName"+i+GameMain.currentProfile);
			if(minesPlayerLevelTimes[i].levelTime<1) minesPlayerLevelTimes[i].levelTime = 999999;
		}
		
		for(int i = 0;i<indusPlayerLevelTimes.Length;i++){
			indusPlayerLevelTimes[i].levelTime = Settings.ReadFloat("indusLevelTime"+i+GameMain.currentProfile);
			indusPlayerLevelTimes[i].levelName = Settings.ReadString("indusLevelName"+i+GameMain.currentProfile);
			if(indusPlayerLevelTimes[i].levelTime<1) indusPlayerLevelTimes[i].levelTime = 999999;
		}
		for(int i = 0;i<templePlayerLevelTimes.Length;i++){
			templePlayerLevelTimes[i].levelTime = Settings.ReadFloat("templeLevelTime"+i+GameMain.currentProfile);
			templePlayerLevelTimes[i].levelName = Settings.ReadString("templeLevelName"+i+GameMain.currentProfile);
			if(templePlayerLevelTimes[i].levelTime<1) templePlayerLevelTimes[i].levelTime = 999999;
		}
            for (int i = 0; i < bonusPlayerLevelTimes.Length; i++)
            {
                bonusPlayerLevelTimes[i].levelTime = Settings.ReadFloat("bonusLevelTime" + i + GameMain.currentProfile);
                bonusPlayerLevelTimes[i].levelName = Settings.ReadString("bonusLevelName" + i + GameMain.currentProfile);
                if (bonusPlayerLevelTimes[i].levelTime < 1) bonusPlayerLevelTimes[i].levelTime = 999999;
            }
		}
	}

	/// <summary>
	/// Writes the in-memory best time and name for GameMain.thisLevel under the given theme. Any
	/// theme other than 0 to 3 writes nothing but still saves.
	/// </summary>
	public void SaveRecords(int currentTheme){
		if(currentTheme == 0){
			Settings.WriteFloat("minesLevelTime"+GameMain.thisLevel+GameMain.currentProfile, minesPlayerLevelTimes[GameMain.thisLevel].levelTime);
			Settings.WriteString("minesLevelName"+GameMain.thisLevel+GameMain.currentProfile, minesPlayerLevelTimes[GameMain.thisLevel].levelName);
		}else if(currentTheme==1){
			Settings.WriteFloat("indusLevelTime"+GameMain.thisLevel+GameMain.currentProfile, indusPlayerLevelTimes[GameMain.thisLevel].levelTime);
			Settings.WriteString("indusLevelName"+GameMain.thisLevel+GameMain.currentProfile, indusPlayerLevelTimes[GameMain.thisLevel].levelName);
		}else if(currentTheme==2){
			Settings.WriteFloat("templeLevelTime"+GameMain.thisLevel+GameMain.currentProfile, templePlayerLevelTimes[GameMain.thisLevel].levelTime);
			Settings.WriteString("templeLevelName"+GameMain.thisLevel+GameMain.currentProfile, templePlayerLevelTimes[GameMain.thisLevel].levelName);
		}else if(currentTheme==3){
			Settings.WriteFloat("bonusLevelTime"+GameMain.thisLevel+GameMain.currentProfile, bonusPlayerLevelTimes[GameMain.thisLevel].levelTime);
			Settings.WriteString("bonusLevelName"+GameMain.thisLevel+GameMain.currentProfile, bonusPlayerLevelTimes[GameMain.thisLevel].levelName);
		}
		Settings.Save();
	}

	/// <summary>
	/// Resets stored times for every level of all four themes to 99999. Names are left in place,
	/// and because 99999 is not below 1, SetGetPlayerTimes keeps it as 99999 rather than 999999.
	/// </summary>
	public void DeleteRecords(){
		for(int i=0;i<minesPlayerLevelTimes.Length;i++){
			Settings.WriteFloat("minesLevelTime"+i+GameMain.currentProfile, 99999);
		}
		for(int i=0;i<indusPlayerLevelTimes.Length;i++){
			Settings.WriteFloat("indusLevelTime"+i+GameMain.currentProfile, 99999);
		}
		for(int i=0;i<templePlayerLevelTimes.Length;i++){
			Settings.WriteFloat("templeLevelTime"+i+GameMain.currentProfile, 99999);
		}
		for(int i=0;i<bonusPlayerLevelTimes.Length;i++){
			Settings.WriteFloat("bonusLevelTime"+i+GameMain.currentProfile, 99999);
		}
		Settings.Save();
		Debug.Log("Records Deleted !");
	}

	/// <summary>
	/// Coroutine for a slot switch. The outgoing profile is saved under its old keys before
	/// GameMain.currentProfile changes, so it is not lost. For example, profile "3" makes the slot
	/// "Player3", and its saved profileName decides between loading and creating.
	/// </summary>
	public  IEnumerator SetProfile(string profile){
		if(!busy){
			busy=true;
		
		WritePlayerStats();

		// The pauses split the switch across frames, and busy stays set through both of them.
		yield return 	new WaitForSeconds(.5f);
		GameMain.currentProfile = "Player"+profile;
		print ("profile = "+profile);
		string newProfile = Settings.ReadString("profileName"+GameMain.currentProfile);
		print ("new profile = "+newProfile);
		// A slot whose saved profileName does not start with "Player" is treated as having no
		// saved profile.
		if(!newProfile.StartsWith("Player")){
			
			ShowMessage.DisplayText("No saved profile found.\nstarting new for\n"+newProfile,3,false,new Vector3(.3f,0.006f,0.378f),.015f);
				print ("No saved profile found.\nstarting new for\n"+newProfile);
		currentPlayer = new playerStats();
		currentPlayer.inventory = new inventory();
		currentPlayer.playerSystemSettings = new playerSystemSettings();
		
		currentPlayer.profileName = "Player"+profile;
		currentPlayer.name="Player "+profile;
		// Passing false shows the difficulty prompt and leaves the name set just above in place.
		NewProfile(false);
		// The outgoing profile's records and pad bindings are not kept for the new slot.
		SetGetPlayerTimes();
		ReadControllerSetup();
		}else{
			print("existing profile loaded");
		currentPlayer.profileName = "Player"+profile;
		currentPlayer = new playerStats();
		currentPlayer.inventory = new inventory();
		currentPlayer.playerSystemSettings = new playerSystemSettings();
		ReadPlayerStats();
		}
		// The second write stores the new or loaded profile under the new slot's keys, including
		// "currentProfile".
		yield return new WaitForSeconds(.3f);
		
		WritePlayerStats();
		// Updates the active-slot marker from the "currentProfile" value just written.
		GetCurrentProfile();
		
		GameObject.Find("ProfilesMenu/ProfilesSettingsMenu/ProfilesInventory").GetComponent<ProfilesInventory>().ShowInv();
		
		GetComponent<GameMain>().SetLanguage();
		busy=false;
		}
	}
	
	/// <summary>
	/// Sets starting lives, gold, level, theme and inventory counts without writing them. Callers
	/// save afterwards, as DeleteProfile and SetProfile do.
	/// </summary>
	public void NewProfile(bool forced){
		currentPlayer.lifes=10;
		currentPlayer.gold=500;
		currentPlayer.level=2;
		currentPlayer.theme=0;
		currentPlayer.inventory.pickaxe=20;
		currentPlayer.inventory.dynamite=15;
		currentPlayer.inventory.timeStretch=10;
		currentPlayer.inventory.levelhint=15;
		currentPlayer.inventory.booster=10;
		currentPlayer.inventory.goldmagnet=5;
		currentPlayer.inventory.radio=0;
		
		// With forced false, the player is asked to choose a difficulty and the name already set
		// is kept. With forced true, no prompt appears and the profile is named as slot 1.
		if(!forced){
			TextMesh questionText = ((Transform)Instantiate(confirmDifficulty, new Vector3(-0.1f,-1,2), transform.rotation)).GetComponentInChildren<TextMesh>();
			GameMain gameMain = GameObject.Find("SYSTEM").GetComponent<GameMain>();
			questionText.text = gameMain.ReadLine("choosepro");
			gameMain.GuiPosition("AskDifficulty",false);
		}else{
		currentPlayer.profileName="Player1";
		currentPlayer.name="Player 1";
		}
		Debug.Log("New Profile made");
			ShowMessage.DisplayText("New Profile made",3,false,new Vector3(.3f,0.006f,0.378f),.015f);
	}
	
	/// <summary>
	/// Returns the slot key last written by WritePlayerStats. For example, "Player3" leaves "3"
	/// after removing "Player", and a bare "Player" becomes "Player1".
	/// </summary>
	public string GetCurrentProfile(){
		string currentProfile = Settings.ReadString("currentProfile");
		string profileNumber;
		profileNumber = currentProfile;
		profileNumber = profileNumber.Replace("Player",String.Empty);
		if(profileNumber == String.Empty){
			profileNumber = "1";
			currentProfile+=profileNumber;
		}
		Debug.Log("currentProfile : "+currentProfile); 
		// Only in scene index 1 are the four markers cleared before the matching one is shown, so
		// exactly one marker is lit.
		if(Application.loadedLevel==1){
			GameObject.Find("ProfilesMenu/ProfileButton1/ActiveProfile1").renderer.enabled=false;
			GameObject.Find("ProfilesMenu/ProfileButton2/ActiveProfile2").renderer.enabled=false;
			GameObject.Find("ProfilesMenu/ProfileButton3/ActiveProfile3").renderer.enabled=false;
			GameObject.Find("ProfilesMenu/ProfileButton4/ActiveProfile4").renderer.enabled=false;
			GameObject.Find("ProfilesMenu/ProfileButton"+profileNumber+"/ActiveProfile"+profileNumber).renderer.enabled=true; 
		}
		return currentProfile;
	}
	
	/// <summary>
	/// Fills the four profile buttons from the stored player names, upper-cased and cut to 8
	/// characters. For example, "Player 12345" shows as "PLAYER 1". An empty name leaves that
	/// button's text unchanged.
	/// </summary>
	public void GetProfilesNames(){
		string playerName;
		
		for(int i=1;i<5;i++){
			
			playerName = Settings.ReadString("playerNamePlayer"+i);
			
			if(!String.IsNullOrEmpty(playerName)){
				playerName=playerName.ToUpper();
				if(playerName.Length>8){
					playerName=playerName.Substring(0,8);
				}
			(GameObject.Find("ProfilesMenu/ProfileButton"+i+"/Player"+i).GetComponent(typeof(TextMesh)) as TextMesh).text=playerName;
			}
		}
	}
	
	/// <summary>
	/// Resets the current slot to defaults while keeping its number. For example, "Player2" becomes
	/// profileName "Player2" and name "Player 2". Records are cleared and everything is written at
	/// once, while the difficulty prompt is still open.
	/// </summary>
	public  void DeleteProfile(){
		string replaceString = GameMain.currentProfile.Replace("Player",String.Empty);
		
		currentPlayer = new playerStats();
		currentPlayer.inventory = new inventory();
		currentPlayer.playerSystemSettings = new playerSystemSettings();
		
		Debug.Log("Profile Player"+replaceString+ " is Deleted"  );
			
		currentPlayer.profileName="Player"+replaceString;
		currentPlayer.name="Player "+replaceString;
		NewProfile(false);
		DeleteRecords();
		WritePlayerStats();
		
	}

	/// <summary>
	/// Counts failed settings loads. From 0 it stores and returns 1. Once the stored count reaches
	/// 3, it deletes the profile and returns the count without changing it.
	/// </summary>
	public int CountCrash(){
		int crashCount = 0;
		crashCount = Settings.ReadNumber("settingsLoadFailed");
		if(crashCount>=3){ 
			DeleteProfile();
		}else{
			crashCount ++;
			Settings.WriteNumber("settingsLoadFailed",crashCount);
			Settings.Save();
		}
		return crashCount;
	}

	/// <summary>
	/// Stores each binding under the slot name followed by the input name, the reverse of the other
	/// keys. Buttons are written as "button;code", axes as "axis;code;axis", and any other type as
	/// "no config".
	/// </summary>
	public void SaveControllerSetup(){
		for(int i=0;i<playerInput.Length;i++){
			if(playerInput[i].inputType == "button") Settings.WriteString(GameMain.currentProfile+playerInput[i].inputName, playerInput[i].inputType+";"+playerInput[i].linkedKeyCode);
			else if(playerInput[i].inputType == "axis") Settings.WriteString(GameMain.currentProfile+playerInput[i].inputName, playerInput[i].inputType+";"+playerInput[i].linkedKeyCode+";"+playerInput[i].linkedAxis);
			else Settings.WriteString(GameMain.currentProfile+playerInput[i].inputName, "no config");
		}
		Settings.Save();
	}

	/// <summary>
	/// Clears all "Joystick_" keys from SInput first, so bindings from a previously loaded profile
	/// do not remain. Then it registers a key or axis for each stored entry.
	/// </summary>
	public void ReadControllerSetup(){

		SInput.KeyRemove("Joystick_");
		bool hasValidConfig = true;
		for(int i=0;i<playerInput.Length;i++){
			string readUserControll;
			readUserControll = Settings.ReadString(GameMain.currentProfile+playerInput[i].inputName);
			// An empty entry stops the loop, so inputs before it keep their new bindings and
			// inputs after it get no custom binding.
			if(readUserControll == String.Empty){
				hasValidConfig = false;
				break;
			}
			// The "button" test comes before "axis". Whatever remains after removing "button;"
			// goes through int.Parse, which throws if it is not a whole number.
			if(readUserControll.Contains("button")){
				readUserControll = readUserControll.Replace("button;",String.Empty);
				playerInput[i].linkedKeyCode = readUserControll;
				Key joyKey = new Key();
				 joyKey.name = "Joystick_"+playerInput[i].inputName;
				 joyKey.code = int.Parse(readUserControll);
				 SInput.KeyAdd(joyKey);
			}else if(readUserControll.Contains("axis")){
				Axis joyAxis = new Axis();
				joyAxis.name = "Joystick_"+playerInput[i].inputName;
				// Fields are read by fixed position, so the format assumes one character each. For
				// example, "axis;2;X" gives joyIndex "2" from index 5 and axis "X" from index 7.
				joyAxis.joyIndex = (readUserControll[5]).ToString();
				joyAxis.linkedAxis = (readUserControll[7]).ToString();
				playerInput[i].linkedKeyCode = joyAxis.joyIndex;
				playerInput[i].linkedAxis = joyAxis.linkedAxis;
				SInput.AxisAdd(joyAxis);
			}else{
				Debug.Log("Input Setup Error: "+Settings.ReadString(GameMain.currentProfile+playerInput[i].inputName));
			}
		}
		if(!hasValidConfig) Debug.Log("No valid custom controller setup found or bad config for player:\r"+GameMain.currentProfile+":\rusing default controller setup");
	}

	/// <summary>
	/// Always returns 1.
	/// </summary>
	public int SaveGameVersion(){
		return 1;
	}


	public void Main(){}
}
