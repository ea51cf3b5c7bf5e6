/*
 * Holds item counts whose serialized fields store each count plus invKey. Every property adds the
 * key on set and subtracts it on get, so callers work with plain counts.
 */
using UnityEngine;

[System.Serializable]
public class inventory {
private int invKey;
public int _pickaxe;
public int _dynamite;
public int _booster;
public int _goldmagnet;
public int _levelhint;
public int _radio;
public int _timeStretch;

public inventory() {
	// Each raw field starts equal to the key, so every count reads as zero; for example, _pickaxe
	// 1123 gives pickaxe 0.
	invKey=1123;
	_pickaxe=invKey;
	_dynamite=invKey;
	_booster=invKey;
	_goldmagnet=invKey;
	_levelhint=invKey;
	_radio=invKey;
	_timeStretch=invKey;
}


public virtual int pickaxe {
	 get{ 
	  return  _pickaxe -invKey; 
	 }
	 // Setting pickaxe to 3 stores 1126 in _pickaxe.
	 set{ 
	  _pickaxe= value + invKey; 
	 }
}

public virtual int dynamite {
	 get{ 
	  return  _dynamite -invKey; 
	 }
	 set{ 
	  _dynamite= value + invKey; 
	 }
}

public virtual int booster {
	 get{ 
	  return  _booster -invKey; 
	 }
	 set{ 
	  _booster= value + invKey; 
	 }
}

public virtual int goldmagnet {
	 get{ 
	  return  _goldmagnet -invKey; 
	 }
	 set{ 
	  _goldmagnet= value + invKey; 
	 }
}

public virtual int levelhint {
	 get{ 
	  return  _levelhint -invKey; 
	 }
	 set{ 
	  _levelhint= value + invKey; 
	 }
}

public virtual int radio {
	 get{ 
	  return  _radio -invKey; 
	 }
	 set{ 
	  _radio= value + invKey; 
	 }
}

public virtual int timeStretch {
	 get{ 
	  return  _timeStretch -invKey; 
	 }
	 set{ 
	  _timeStretch= value + invKey; 
	 }
}
}
