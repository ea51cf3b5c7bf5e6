/*
 * Keeps static lists of named key and axis bindings and answers button and axis queries from them,
 * falling back to Unity's Input by the same name when no binding matches. KeyAdd and AxisAdd fill
 * the lists; the Get methods read them on every call with a linear search. Joystick helpers scan
 * raw key codes to report which button changed this frame.
 */
using UnityEngine;

[System.Serializable]
public class SInput : MonoBehaviour {
	
	[System.NonSerialized]
	static UnityScript.Lang.Array keyList = new UnityScript.Lang.Array();
	[System.NonSerialized]
	static UnityScript.Lang.Array axisList = new UnityScript.Lang.Array();
	
	public static void KeyAdd (Key key)
	{
		keyList.Add(key);
	}

	public static void AxisAdd (Axis axis)
	{
		axisList.Add(axis);
	}

	/// <summary>
	/// Returns the first key whose name matches exactly, or null.
	/// </summary>
	public static Key KeyGet (string name)
	{
		Key returnKey = null;
		for (int i = 0; i < keyList.length; i++) {
			Key tempKey;
			tempKey = keyList[i] as Key;
			if (tempKey.name == name) {
				returnKey = tempKey;
				break;
			}
		}
		return returnKey;
	}

	/// <summary>
	/// Removes every key whose name contains the given text, not only exact matches; i-- steps back
	/// so the element that moves into the freed slot is checked too.
	/// </summary>
	public static void KeyRemove (string name)
	{
		for (int i = 0; i < keyList.length; i++) {
			Key tempKey;
			tempKey = keyList[i] as Key;
			if (tempKey.name.IndexOf(name) != -1) {
				keyList.RemoveAt(i--);
			}
		}
	}

	public static bool GetButtonUp (string name)
	{
		bool myResult = false;
		Key key = KeyGet(name);
		if (key != null)	{
			if (key.name == name)
				myResult = Input.GetKeyUp((KeyCode)key.code);
		} else {
			// With no binding the name is treated as a button defined in Unity's input settings.
			myResult = Input.GetButtonUp(name);
		}
		return myResult;
	}

	public static bool GetButton (string name)
	{
		bool myResult = false;
		Key key = KeyGet(name);
		if (key != null)	{
			if (key.name == name) 
				myResult = Input.GetKey((KeyCode)key.code);
		} else {
			myResult = Input.GetButton(name);
		}
		return myResult;
	}

	public static bool GetButtonDown (string name)
	{
		bool myResult = false;
		Key key = KeyGet(name);
		if (key != null)	{
			if (key.name == name) 
				myResult = Input.GetKeyDown((KeyCode)key.code);
		} else {
			myResult = Input.GetButtonDown(name);
		}
		return myResult;
	}

	public static int GetJoystickButtonUp (int joystick)
	{
		int myResult = 0;
		// Scans the 20 key codes starting at 350 + 20 × joystick, e.g. 390 to 409 for joystick 2,
		// and returns the first one released, or 0 if none.
		int startKeyCode = 350 + joystick * 20;
		for (int i = 0; i < 20; i++) {
			if (Input.GetKeyUp((KeyCode)(startKeyCode + i))) {
				myResult = startKeyCode + i;
				break;
			}
		}
		return myResult;
	}

	public static int GetJoystickButtonDown (int joystick)
	{
		int myResult = 0;
		// Same range as GetJoystickButtonUp, but reports the first code pressed this frame.
		int startKeyCode = 350 + joystick * 20;
		for (int i = 0; i < 20; i++) {
			if (Input.GetKeyDown((KeyCode)(startKeyCode + i))) {
				myResult = startKeyCode + i;
				break;
			}
		}
		return myResult;
	}

	/// <summary>
	/// Reads the stick direction bound under this name (the last binding wins; linkedAxis 0 is
	/// horizontal, 1 vertical), or the input axis of that name when none is bound.
	/// </summary>
	public static float GetAxis (string name)
	{
		Axis axis = null;
		for (int i = 0; i < axisList.length; i++) {
			if ((axisList[i] as Axis).name == name) axis = axisList[i] as Axis;
		}
		if (axis == null) return Input.GetAxis(name);
		// joyIndex is text, so int.Parse throws if it is not a number.
		if (axis.linkedAxis == "0") return GetAxisHor(int.Parse(axis.joyIndex));
		return GetAxisVer(int.Parse(axis.joyIndex));
	}

	public static float GetAxisHor (int joystick)
	{
		// Builds names such as "Joystick1_Hor", which must exist in the input settings.
		return Input.GetAxis("Joystick" + joystick + "_Hor");
	}

	public static float GetAxisVer (int joystick)
	{
		return Input.GetAxis("Joystick" + joystick + "_Ver");
	}

}
