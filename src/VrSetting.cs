/*
 * Switches the scene between a normal view and CardBoard1 by toggling inspector-assigned lists of
 * objects, cameras and scripts. SetVRMode reads GameMain.VrMode, enables the group that matches it
 * and disables the other. It then has the Controller on SYSTEM switch to the player's preferred
 * camera position. RunGui forces the normal group on whatever the stored mode is.
 */
using UnityEngine;

[System.Serializable]
public class VrSetting : MonoBehaviour {

	public VR activeVRMode = VR.Disabled;

	[Header (" -------------- NormalMode -------------")]
	[Space(10)]
	public GameObject[] NormalModeObjects;
	public Camera[] NormalModeCameras;
	public MonoBehaviour[] NormalModeScripts;
	
	[Header (" -------------- CardBoard1 --------------")]
	[Space(10)]
	public GameObject[] CardBoard1Objects;
	public Camera[] CardBoard1Cameras;
	public MonoBehaviour[] CardBoard1Scripts;

	public virtual void SetVRMode () {
		
		// A mode that is neither Disabled nor CardBoard1 leaves both groups turned off.
		activeVRMode = GameMain.VrMode;

		//Normal
		NormalMode(GameMain.VrMode == VR.Disabled);

		//cardboard
		CardBoard1(GameMain.VrMode == VR.CardBoard1);

		 ((Controller)GameObject.Find("SYSTEM").GetComponent(typeof(Controller))).SwitchCam(PlayerMain.Instance .currentPlayer .playerSystemSettings .preferedCamPos,false);
	}

	public virtual void RunGui () {
		NormalMode(true);
		CardBoard1(false);
	}

	public virtual void NormalMode (bool state) {
		Debug.Log("Setting VR NormalMode = " + state);

		int i = 0;
		// Every element of these arrays must be assigned, since each is dereferenced without a
		// check.
		for(i = 0; i < NormalModeObjects.Length; i++)
			NormalModeObjects[i].SetActive(state);
		
		for(i = 0; i < NormalModeCameras.Length; i++)
			NormalModeCameras[i].enabled = state;
		
		for(i = 0; i < NormalModeScripts.Length; i++)
			NormalModeScripts[i].enabled = state;
	}
	
	public virtual void CardBoard1 (bool state) {
		Debug.Log("Setting VR CardBoard1 = " + state);

		int i = 0;
		// Same pattern as NormalMode, applied to the CardBoard1 group.
		for(i = 0; i < CardBoard1Objects.Length; i++)
			CardBoard1Objects[i].SetActive(state);
		
		for(i = 0; i < CardBoard1Cameras.Length; i++)
			CardBoard1Cameras[i].enabled = state;
		
		for(i = 0; i < CardBoard1Scripts.Length; i++)
			CardBoard1Scripts[i].enabled = state;
	}
}
