/*
 * Serializable record linking a named input to a key code or axis.
 */
using System;

[Serializable]
public class InputTypes {
    public string inputName;
    public string inputType;
    public string linkedKeyCode;
    public string linkedAxis;
    public bool skip;

    public InputTypes() {
    }
}
