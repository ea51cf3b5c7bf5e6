/*
 * Keeps gold, silver and bronze thresholds in serialized fields offset by a fixed key, with
 * properties that remove or add it.
 */
using System;
using UnityEngine;

[Serializable]
public class awardValues
{
	int key;
	
	//serialized values
	public int _gold;
	public int _silver;
	public int _bronze;
	
	public awardValues()
	{
		key = 511;
		
		//store the real values encrypted
		_gold = 500 + key;
		_silver = 250 + key;
		_bronze = 100 + key;
	}
	
	//getter/setters
	public virtual int gold
	{
		get
		{
			// Example: the default _gold of 1011 minus 511 gives 500.
			return _gold - key;
		}
		set
		{
			_gold = value + key;
		}
	}
	
	public virtual int silver
	{
		get
		{
			return _silver - key;
		}
		set
		{
			_silver = value + key;
		}
	}
	
	public virtual int bronze
	{
		get
		{
			return _bronze - key;
		}
		set
		{
			_bronze = value + key;
		}
	}
}
