/*
 * Logs gamepad activity: Update reports the first joystick's name when either axis passes 0.2, and
 * which of joystick buttons 0 to 10 are held. Start only sets receiveInput through startGetKey,
 * and inPuts is not read here.
 */
using UnityEngine;

[System.Serializable]
public class setList
{
    public string inpName;
    public string inpKey;
}

[System.Serializable]
public class SetGameInput : MonoBehaviour
{
    public setList[] inPuts;
    public bool receiveInput;

    public virtual void Start()
    {
        startGetKey();
    }
    public virtual void Update()
    {
        // GetJoystickNames returns an empty array when no joystick is connected, so the name is
        // logged only when one is present.
        if ((Mathf.Abs(Input.GetAxis("Horizontal")) > 0.2f || !(Mathf.Abs(Input.GetAxis("Vertical")) <= 0.2f)) && Input.GetJoystickNames().Length > 0)
        {
            Debug.Log(Input.GetJoystickNames()[0] + " button => ");
        }

        if (Input.anyKey)
        {
            for (int n = 0; n < 11; n++)
            {
                if (Input.GetKey("joystick button " + n))
                    Debug.Log("pressed joystick button ");

                // This check sits inside the loop, so while button 0 is held it prints once per
                // iteration, eleven times a frame.
                if (Input.GetKey("joystick button 0"))
                    print("eey");
            }
        }
    }
    public virtual void startGetKey()
    {
        print("Inputs length = ");
        receiveInput = true;
    }
}
