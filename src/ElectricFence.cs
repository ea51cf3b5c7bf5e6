/*
 * Switches a fence between live and dead. FenceOn enables the collider, plays the attached
 * AudioSource at the player's sound-effects volume, and starts each listed texture animation and
 * its renderer. FenceOff reverses each of these steps and stops the sound. Start applies the
 * initial on state after 1.1 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ElectricFence : MonoBehaviour
{
	public bool on;
	public AnimateTextureXY2[] renderAnimation;
	public ElectricFence()
	{
		on = true;
	}
	
	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(1.1f);
		if (on) FenceOn();
		else FenceOff();
	}
	
	public virtual void FenceOn()
	{
		transform.collider.enabled = true;
		float volumeSetting = ((PlayerMain) GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain))).currentPlayer.playerSystemSettings.soundfxVolume;
		((AudioSource)GetComponent(typeof(AudioSource))).audio.volume = volumeSetting;
		((AudioSource)GetComponent(typeof(AudioSource))).audio.Play();
		int i = 0;
		for (i = 0; i < renderAnimation.Length; i++) {
			// The running flag, the component and the renderer are set together, so the animation
			// shows only while the fence is on.
			renderAnimation[i].running = true;
			renderAnimation[i].enabled = true;
			renderAnimation[i].transform.renderer.enabled = true;
		}
	}
	
	public virtual void FenceOff()
	{
		transform.collider.enabled = false;
		float volumeSetting = ((PlayerMain) GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain))).currentPlayer.playerSystemSettings.soundfxVolume;
		((AudioSource)GetComponent(typeof(AudioSource))).audio.volume = volumeSetting;
		((AudioSource)GetComponent(typeof(AudioSource))).audio.Stop();
		int i = 0;
		for (i = 0; i < renderAnimation.Length; i++) {
			renderAnimation[i].running = false;
			renderAnimation[i].enabled = false;
			renderAnimation[i].transform.renderer.enabled = false;
		}
	}
}
