using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;

// Defines a Serializable class for key-value pairs
[System.Serializable]
public class IniData{
    /// <summary>
    /// Public fields, not properties, so Unity's serializer saves and shows them.
    /// </summary>
    public String key;
    public String val;
}
