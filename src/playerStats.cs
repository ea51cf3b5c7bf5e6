/*
 * Holds a player's profile. Gold, lifes, level and theme are stored offset by key, which is added
 * on set and subtracted on get. The profile also carries an inventory and system settings.
 */
using UnityEngine;

[System.Serializable]
public class playerStats {
private int key;
public string profileName;
public string name;
public int _lifes;
public int _gold;
public int _level;
public int _theme;
public string levelstate;
public inventory inventory;
public playerSystemSettings playerSystemSettings;

/// <summary>
/// inventory and playerSystemSettings are not created here and stay null unless they are assigned
/// elsewhere.
/// </summary>
public playerStats() {
	key=123;
	profileName="Player1";
	name="Player";
	_lifes=key;
	_gold=key;
	_level=key;
	_theme=key;
	levelstate="locked";
}


public virtual int gold {
	 get{ 
	  return  _gold -key; 
	 }
	 set{ 
	  _gold= value + key; 
	 }
}

public virtual int lifes {
	 get{ 
	  return  _lifes -key; 
	 }
	 set{ 
	  _lifes= value + key; 
	 }
}

public virtual int level {
	 get{ 
	  return  _level -key; 
	 }
	 set{ 
	  _level= value + key; 
	 }
}

public virtual int theme {
	 get{ 
	  return  _theme -key; 
	 }
	 set{ 
	  _theme= value + key; 
	 }
}
}
