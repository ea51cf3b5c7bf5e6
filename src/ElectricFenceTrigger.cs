/*
 * Turns the listed fences on or off according to toOn. With flipflop set it inverts its own toOn,
 * and it always inverts toOn on every switch in otherSwitches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class ElectricFenceTrigger : MonoBehaviour
{
	public ElectricFence[] fences;
	public ElectricFenceTrigger[] otherSwitches;
	public bool toOn;
	public bool flipflop;
	public virtual IEnumerator ExecuteSwitch()
	{
		int i = 0;
		if (toOn) {
			i = 0;
			for (i = 0; i < fences.Length; i++) {
				fences[i].FenceOn();
			}
			if (flipflop) toOn = !toOn;
		}
		else {
			i = 0;
			for (i = 0; i < fences.Length; i++) {
				fences[i].FenceOff();
			}
			if (flipflop) toOn = !toOn;
		}
		i = 0;
		for (i = 0; i < otherSwitches.Length; i++) {
			otherSwitches[i].toOn = !otherSwitches[i].toOn;
		}
		// The collider is off for three seconds, so the switch cannot be hit again during that
		// time.
		transform.collider.enabled = false;
		yield return new WaitForSeconds(3);
		transform.collider.enabled = true;
	}
}
