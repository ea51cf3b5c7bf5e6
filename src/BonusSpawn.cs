/*
 * Records child marker objects as a spawn list, then on SpawnBonus places gold piles, crates,
 * nuggets or an empty item at those spots with a message, GUI animation and sound. Start waits 0.1
 * s and may run GetItems to capture and destroy the markers. It then translates the messages
 * through BonusLanguage before an optional test spawn two seconds later. Item kind is chosen by
 * name prefix, both when capturing and when spawning. When the linkMess flags are set and array
 * lengths match, selectedMessage links the message, animation and sound indices.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class BonusSpawn : MonoBehaviour
{
	private Vector3 pos;
	private Vector3 rot;
	public string[] message;
	public string[] fallBack;
	public Transform[] guiSpawn;
	public string[] includeText;
	public bool linkMessAni;
	public AnimationClip[] animationsList;
	public bool linkMessAud;
	public AudioClip[] soundList;
	public float msgDuration;
	public Color textColor;
	public Transform crate;
	public Transform goldPile;
	public Transform goldNugget;
	public Transform emptyItem;
	public bool getItems;
	public bool test;
	private int count;
	public spawnSet[] spawnList;
	public BonusSpawn()
	{
		msgDuration = 1.5f;
	}
	
	public virtual IEnumerator Start()
	{
		enabled = false;
		yield return new WaitForSeconds(0.1f);
		if (getItems) {
			getItems = false;
			GetItems();
		}
		// Runs before any test spawn, which then shows translated messages; they are replaced in
		// place only once.
		BonusLanguage();
		if (test) {
			test = false;
			yield return new WaitForSeconds(2);
			StartCoroutine(SpawnBonus());
		}
	}
	
	public virtual void GetItems()
	{
		// GetComponentsInChildren includes this object's own Transform at index 0, so children
		// start at 1 and spawnList must hold exactly one entry per child.
		Component[] transforms = gameObject.GetComponentsInChildren(typeof(Transform));
		for (int child = 1; child < transforms.Length; child += 1) {
			// On a length mismatch nothing is recorded, and a warning is logged once for each
			// child.
			if (spawnList.Length == (transforms.Length - 1)) {
				spawnList[count].position = transforms[(count + 1)].transform.position;
				spawnList[count].rot = transforms[(count + 1)].transform.eulerAngles;
				if (transforms[(count + 1)].name.StartsWith("GoldPile")) {
					spawnList[count].item = goldPile;
				}
				else {
					if (transforms[(count + 1)].name.StartsWith("PickUpCrate")) {
						spawnList[count].item = crate;
					}
					else {
						if (transforms[(count + 1)].name.StartsWith("GoldNugget")) {
							spawnList[count].item = goldNugget;
						}
						else {
							spawnList[count].item = emptyItem;
						}
					}
				}
				if (count < transforms.Length) count++;
			}
			else Debug.LogWarning("BonusSpawn Spawnlist / item count not equal @ : " + transform.position);
		}
		count = 1;
		// All markers are destroyed even when the lengths did not match, and count goes back to 0
		// afterwards.
		for (count = 1; count < transforms.Length; count += 1) {
			Destroy(transforms[count].gameObject);
		}
		count = 0;
	}
	
	public virtual IEnumerator SpawnBonus()
	{
		transform.collider.enabled = false;
		// With an empty message array the index is 0 and no text is shown, but that index still
		// feeds the linked GUI and sound choices.
		int selectedMessage = UnityEngine.Random.Range(0, message.Length);
		if (message.Length != 0) GameMain.Text(message[selectedMessage], textColor, msgDuration, 0, false);
		Transform instance = emptyItem;
		int i = 0;
		for (i = 0; i < spawnList.Length; i += 1) {
			instance = emptyItem;
			// Each entry is matched again by name prefix, so the prefab spawned is whatever the
			// goldPile, crate or goldNugget field currently holds, not the stored reference.
			if (spawnList[i].item.name.StartsWith("GoldPile")) {
				instance = goldPile;
			}
			else {
				if (spawnList[i].item.name.StartsWith("PickUpCrate")) {
					instance = crate;
				}
				else {
					if (spawnList[i].item.name.StartsWith("GoldNugget")) {
						instance = goldNugget;
					}
				}
			}
			Instantiate(instance, spawnList[i].position, Quaternion.Euler(spawnList[i].rot));
		}
		if (guiSpawn.Length != 0) {
			Transform guiItem = null;
			if (linkMessAni && animationsList.Length == message.Length) {
				guiItem = (Transform) Instantiate(guiSpawn[selectedMessage], pos, Quaternion.Euler(rot));
				guiItem.animation.clip = animationsList[selectedMessage];
			}
			else {
				// In unlinked mode the prefab and the clip are drawn independently of each other.
				guiItem = (Transform) Instantiate(guiSpawn[UnityEngine.Random.Range(0, guiSpawn.Length)], pos, Quaternion.Euler(rot));
				guiItem.animation.clip = animationsList[UnityEngine.Random.Range(0, animationsList.Length)];
			}
			guiItem.animation.Play();
			StartCoroutine(DestroyGuiItem(guiItem));
		}
		if (soundList.Length != 0) {
			if (linkMessAud && soundList.Length == message.Length) audio.clip = soundList[selectedMessage];
			else audio.clip = soundList[UnityEngine.Random.Range(0, soundList.Length)];
			// Volume comes from the current player's sound-effects setting, and playback starts
			// half a second after the items spawn.
			audio.volume = ((PlayerMain) GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain))).currentPlayer.playerSystemSettings.soundfxVolume;
			yield return new WaitForSeconds(0.5f);
			audio.Play();
		}
	}
	
	public virtual void BonusLanguage()
	{
		GameMain	gameScript = (GameMain) GameObject.Find("SYSTEM").GetComponent(typeof(GameMain));
		string translated = null;
		int	i = 0;
		string insertText = default(string);
		for (i = 0; i < message.Length; i += 1) {
			translated = gameScript.ReadLine(message[i]);
			// A non-empty includeText is indexed in step with message; if it is empty, insertText
			// stays null.
			if (includeText.Length > 0) insertText = includeText[i];
			// An empty translation falls back to the matching fallBack entry, which is itself
			// overwritten with the inserted text.
			if (translated != System.String.Empty) {
				// Concatenating with an empty string turns a null insertText into "" before "{}" is
				// replaced.
				translated = translated.Replace("{}", System.String.Empty + insertText);
				message[i] = translated;
			}
			else {
				Debug.Log(message[i] + ": No " + GameMain.gameLanguage + " bonusspawn text found @ :" + transform.position);
				fallBack[i] = fallBack[i].Replace("{}", System.String.Empty + insertText);
				message[i] = fallBack[i];
			}
		}
		gameScript = null;
	}
	
	public virtual IEnumerator DestroyGuiItem(Transform guiItem)
	{
		// GUI items stay for three seconds.
		yield return new WaitForSeconds(3);
		Destroy(guiItem.gameObject);
	}
}
