using UnityEngine;
using System.Collections;

[System.Serializable]
public class Gui_interface_slider : MonoBehaviour
{
	public float inputValue;
	public int optionType; // welcher wert soll eingestellt werden (z.B. sound)
	public float steps; // wie viele schritte sollen es geben
	public float sliderlength; // wie lang soll der slider sein
	public float resultValue; // wie gross ist der resultierende wert
	public float minVal;
	public float maxVal;
	public float exportProd;
	public float exportAd;
	public float exportValue;
	public GameObject myPointer;
	public TextMesh myValuetext;
	public float myValueTextProd;
	public float myValueTextAd;
	public string[] fronttext;
	public string backtext;
	public bool playSound;
	private float last;
	public TextMesh titleText; // der titel über dem slider, wird per (hardcodierter) optiontype bestimmt

	public Gui_interface_slider()
	{
		steps = 10;
		sliderlength = 0.3f;
		resultValue = 0.1f;
		maxVal = 1f;
		exportProd = 1;
		myValueTextProd = 1;
	}

	public virtual IEnumerator  Start()
	// einmal vor dem ersten Frame initialisieren
	{
		// Waits so the player data on SYSTEM is loaded before reading it.
		yield return new WaitForSeconds(0.1f);
		if (optionType == 0)
			inputValue = ((PlayerMain)GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain))).currentPlayer.playerSystemSettings.soundfxVolume;
		else if (optionType == 1)
			inputValue= ((PlayerMain) GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain))).currentPlayer.playerSystemSettings.musicVolume;
		else if (optionType == 2)
			inputValue = (((PlayerMain) GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain))).currentPlayer.playerSystemSettings.airControl - exportAd) / exportProd;
		else if (optionType == 3)
			inputValue = (((PlayerMain) GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain))).currentPlayer.playerSystemSettings.buttonsSize - exportAd) / exportProd;
		else if (optionType == 4)
			inputValue = (((PlayerMain) GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain))).currentPlayer.playerSystemSettings.leverSize - exportAd) / exportProd;
		else if (optionType == 5)
			inputValue = (((PlayerMain) GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain))).currentPlayer.playerSystemSettings.physicsLevel - exportAd) / exportProd;
		else if (optionType == 6)
			inputValue = (((PlayerMain) GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain))).currentPlayer.playerSystemSettings.qualitySetting - exportAd) / exportProd;
		else if (optionType == 7)
			inputValue = (((PlayerMain) GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain))).currentPlayer.playerSystemSettings.inputType - exportAd) / exportProd;
		if (titleText)
		{
			GameMain gameMain = (GameMain)GameObject.Find("SYSTEM").GetComponent(typeof(GameMain));
			titleText.text = gameMain.ReadLine("optiontype" + optionType).ToUpper();
			// das script des sliders wird hinter dem settings-gui und texten abgearbeitet, daher die texte etwas um 1 frame verspätet strings ersetzen, macht aber nichts aus
		}
		// The sound is enabled only after values settle, so filling the slider makes no click;
		// last is taken from the export value by then.
		yield return new WaitForSeconds(0.5f);
		last = exportValue;
		playSound = true;
	}

	public virtual void  Update()
	{
		// A touch on this slider's own "Gui_sliderTouchArea" sets the input from where along the
		// slider it lies: +length/2 gives 0, -length/2 gives 1.
		Vector2 touchPos = Interface.CheckForHit();
		RaycastHit touch;
		if (touchPos != new Vector2() && Physics.Raycast(Camera.main.ScreenPointToRay(touchPos), out touch) && touch.collider.name == "Gui_sliderTouchArea" && touch.transform.parent == transform)
			inputValue = 0.5f - transform.InverseTransformPoint(touch.point).z / sliderlength;
		// The input is rounded to the step grid: with 10 steps, 0.34 becomes 0.3. Out of range
		// values force 0 or 1.
		resultValue = Mathf.Round(inputValue * steps) / steps;
		if (inputValue < minVal)
			resultValue = 0;
		if (inputValue > maxVal)
			resultValue = 1f;
		Vector3 pointerPos = myPointer.transform.localPosition;
		// A result of 0 puts the pointer at +length/2, 1 at -length/2; with length 0.3 and 0.3, z
		// is 0.06.
		pointerPos.z = sliderlength / 2 - 1 * (sliderlength * resultValue);
		myPointer.transform.localPosition = pointerPos;
		exportValue = resultValue * exportProd + exportAd;
		if (fronttext.Length > 0)
		{
			// The index into fronttext is the export value times myValueTextProd truncated, so the
			// array must cover the highest export value times that factor.
			int textIndex = (int)(exportValue * myValueTextProd);
			myValuetext.text = "" + fronttext[textIndex] + " " + backtext;
		}
		if (playSound && exportValue != last)
		{
			SoundFX.io(16, 1f);
			last = exportValue;
		}
	}
}
