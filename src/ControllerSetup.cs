/*
 * Runs a joystick-mapping wizard whose steps are chosen by the string in recState. Start fetches
 * the input list from PlayerMain, and StartControllerSetup clears earlier joystick bindings and
 * waits for any button. Each button press or stick movement is then recorded through SInput for
 * the current step. GetInputType advances through inputList, picks the next capture state after a
 * half-second pause and moves the blinking marker through SetBlinkObject. Finishing all steps
 * saves the setup, while the timeout restores the stored one; either path returns to the settings
 * menu and destroys this object.
 */
using System;

using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ControllerSetup : MonoBehaviour
{
	public TextMesh infoText;

	public InputTypes[] inputList;

	public string recState = "starting";

	private int step;

	/// <summary>
	/// Seconds left on the start prompt before Escaped cancels the setup; it only counts down in
	/// the anyKey state.
	/// </summary>
	private float timer = 7f;

	/// <summary>
	/// Countdown to the next visibility toggle of blinkObject: the first toggle comes after 0.2 s,
	/// later ones every 0.1 s.
	/// </summary>
	private float blinkTimer = 0.2f;

	private GameObject blinkObject;

	/// <summary>
	/// Joystick chosen at the start prompt, or -1 until a button has been released.
	/// </summary>
	private int joyNum = -1;

	/// <summary>
	/// Axis latched during getAxis capture: 0 none yet, 1 horizontal, 2 vertical.
	/// </summary>
	private int pickedAxis;

	public virtual System.Collections.IEnumerator Start()
	{
		// Kept disabled so Update doesn't index inputList before it has been fetched.
		enabled = false;
		transform.localPosition = new Vector3(0f, 10f, -2);
		yield return new WaitForSeconds(1f);
		inputList = ((PlayerMain)GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain))).playerInput;
		enabled = true;
		StartControllerSetup();
	}

	public virtual void Update()
	{
		if (this.recState == "getKeys")
		{
			int joystickButtonUp = SInput.GetJoystickButtonUp(this.joyNum);
			if (joystickButtonUp > 0)
			{
				Key key = new Key();
				string inputName = this.inputList[this.step].inputName;
				key.name = "Joystick_" + inputName;
				key.code = joystickButtonUp;
				SInput.KeyAdd(key);
				this.inputList[this.step].linkedKeyCode = joystickButtonUp.ToString();
				// newKey has no Update branch, so nothing is polled until GetInputType sets the
				// next capture state after its half-second wait.
				this.recState = "newKey";
				this.step++;
				this.StartCoroutine_Auto(this.GetInputType());
			}
		}
		else if (this.recState == "getAxis")
		{
			int index;
			// Scans joystick indices 0 to 2. An axis is latched when pushed past 0.7 and recorded
			// only once that same stick returns near centre, with a combined magnitude below 0.10.
			// Example: pushing stick 1 sideways latches pickedAxis 1 and linkedKeyCode "1"; on
			// release an Axis with joyIndex "1" and linkedAxis "0" is added.
			for (index = 0; index < 3; index++)
			{
				if (Mathf.Abs(SInput.GetAxisHor(index)) > 0.7f)
				{
					pickedAxis = 1;
					this.inputList[this.step].linkedKeyCode = index.ToString();
					// linkedAxis is zero-based (0 for horizontal, 1 for vertical), here and in the
					// Axis record below.
					this.inputList[this.step].linkedAxis = string.Empty + (pickedAxis - 1);
				}
				else if (Mathf.Abs(SInput.GetAxisVer(index)) > 0.7f)
				{
					pickedAxis = 2;
					this.inputList[this.step].linkedKeyCode = index.ToString();
					this.inputList[this.step].linkedAxis = string.Empty + (pickedAxis - 1);
				}
				if (pickedAxis > 0 && this.inputList[this.step].linkedKeyCode == index.ToString() && !(Mathf.Abs(SInput.GetAxisHor(index)) + Mathf.Abs(SInput.GetAxisVer(index)) >= 0.10f))
				{
					Axis axis = new Axis();
					string inputName = this.inputList[this.step].inputName;
					axis.name = "Joystick_" + inputName;
					axis.joyIndex = index.ToString();
					axis.linkedAxis = (pickedAxis - 1).ToString();
					SInput.AxisAdd(axis);
					pickedAxis = 0;
					this.recState = "newKey";
					this.step++;
					this.StartCoroutine_Auto(this.GetInputType());
					break;
				}
			}
		}
		else if (this.recState == "anyKey")
		{
			// Checks joysticks 0 to 3 in order; the first one with a released button becomes
			// joyNum.
			if (SInput.GetJoystickButtonUp(0) != 0)
			{
				this.joyNum = 0;
				this.StartCoroutine_Auto(this.GetInputType());
			}
			else if (SInput.GetJoystickButtonUp(1) != 0)
			{
				this.joyNum = 1;
				this.StartCoroutine_Auto(this.GetInputType());
			}
			else if (SInput.GetJoystickButtonUp(2) != 0)
			{
				this.joyNum = 2;
				this.StartCoroutine_Auto(this.GetInputType());
			}
			else if (SInput.GetJoystickButtonUp(3) != 0)
			{
				this.joyNum = 3;
				this.StartCoroutine_Auto(this.GetInputType());
			}
			// Once a joystick is picked, it is written into the current player's settings on every
			// frame.
			if (this.joyNum != -1) ((PlayerMain)GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain))).
				currentPlayer.playerSystemSettings.joyNum = this.joyNum;
			this.timer -= Time.deltaTime;
			// Shows the remaining whole seconds, e.g. 6 while the timer is at 6.4.
			this.infoText.text = "PRESS ANY BUTTON TO START\n(auto cancel in "
			                     + UnityBuiltins.parseInt(this.timer) + " sec.)";
			if (!(this.timer >= 0)) this.Escaped();
		}
		else if (this.recState == "skip")
		{
			// skipped, like newKey, is a holding state, so this branch advances the step only
			// once.
			this.recState = "skipped";
			this.step++;
			this.StartCoroutine_Auto(this.GetInputType());
		}
		if (this.blinkObject)
		{
			this.blinkTimer -= Time.deltaTime;
			if (!(this.blinkTimer > 0))
			{
				this.blinkTimer = 0.1f;
				this.blinkObject.renderer.enabled = !this.blinkObject.renderer.enabled;
			}
		}
	}

	public virtual void Escaped()
	{
		enabled = false;
		this.recState = "cancelled";
		// Coroutines keep running on a disabled component, so the cancel path still completes.
		StartCoroutine_Auto(this.EndControllerSetup(true));
	}

	public virtual System.Collections.IEnumerator GetInputType()
	{
		// All steps done: the last marker is left solid green, and clearing blinkObject stops the
		// blinking in Update.
		if (this.step == this.inputList.Length)
		{
			this.blinkObject.renderer.material.color = Color.green;
			this.blinkObject.renderer.enabled = true;
			this.blinkObject = null;
			this.StartCoroutine_Auto(this.EndControllerSetup(false));
			yield break;
		}
		if (this.inputList[this.step].skip)
		{
			// The skip branch in Update then increments step and calls back here, so skipped
			// entries are passed without the half-second wait.
			this.recState = "skip";
			yield break;
		}
		string inputType = this.inputList[this.step].inputType;
		yield return new WaitForSeconds(0.5f);
		if (inputType == "button")
		{
			this.recState = "getKeys";
			this.infoText.text = "Press button for: " + this.inputList[this.step].inputName;
			this.SetBlinkObject();
		}
		else if (inputType == "axis")
		{
			this.recState = "getAxis";
			this.infoText.text = "Move joystick direction for: " + this.inputList[this.step].inputName;
			this.SetBlinkObject();
		}
		else Debug.Log("Failed to get next input type !");
	}

	public virtual void SetBlinkObject()
	{
		if (this.step > 0)
		{
			// Markers are found by inputType followed by inputName. The previous marker is forced
			// visible and green, because blinking may have left it hidden.
			this.blinkObject = GameObject.Find("" + this.inputList[this.step - 1].inputType + this.inputList[this.step - 1].inputName);
			this.blinkObject.renderer.material.color = Color.green;
			this.blinkObject.renderer.enabled = true;
		}
		this.blinkObject = GameObject.Find("" + this.inputList[this.step].inputType + this.inputList[this.step].inputName);
		// The current marker turns red and blinks through Update.
		this.blinkObject.renderer.material.color = Color.red;
	}

	public virtual void StartControllerSetup()
	{
		// Passes the Joystick_ prefix that starts every binding name this class records.
		SInput.KeyRemove("Joystick_");
		step = 0;
		this.recState = "anyKey";
	}

	public virtual System.Collections.IEnumerator EndControllerSetup(bool cancelled)
	{
		// Success saves the new bindings through PlayerMain; cancelling re-reads the stored setup
		// instead.
		if (!cancelled)
		{
			this.recState = "saving controller";
			((PlayerMain)GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain))).SaveControllerSetup();
			this.infoText.text = "CONTROLLER SETUP\nDONE";
		}
		else
		{
			((PlayerMain)GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain))).ReadControllerSetup();
			this.infoText.text = "CONTROLLER SETUP\nCANCELLED";
		}
		// After one second the settings menu state is set, and a second later the panel is
		// re-enabled before this object is destroyed.
		yield return new WaitForSeconds(1f);
		((MainSettings)GameObject.Find("SettingsPannel").GetComponent(typeof(MainSettings))).menuState = "Settings1";
		yield return new WaitForSeconds(1f);
		((MainSettings)GameObject.Find("SettingsPannel").GetComponent(typeof(MainSettings))).enabled = true;
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
