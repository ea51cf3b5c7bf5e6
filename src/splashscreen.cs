/*
 * Hides a GUITexture, fades it in and out with short pauses, then loads the scene at build index
 * nextscene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class splashscreen : MonoBehaviour {
	public GUITexture guiObject;
	public float fadeTime=1;
	public int nextscene=1;
	public IEnumerator Start(){
		Color startColor = guiObject.color;
		// Zero alpha keeps the image hidden through the first half-second wait.
		startColor.a = 0;
		guiObject.color = startColor;
		yield return new WaitForSeconds(0.5f);
		yield return StartCoroutine (FadeGUITexture (guiObject, fadeTime, Fade.In));
		yield return new WaitForSeconds(0.25f);
		yield return StartCoroutine (FadeGUITexture (guiObject, fadeTime, Fade.Out));
		yield return new WaitForSeconds(0.25f);
	    Application.LoadLevel(nextscene);
	}
	public IEnumerator FadeGUITexture (GUITexture guiObject, float timer, Fade fadeType) {
		float start = fadeType == Fade.In ? 0 : 1;
		float end   = fadeType == Fade.In ? 1 : 0;
		for (float i=0; i<1f; ) {
			i+=1f/timer*Time.deltaTime;
			// With timer 1, i reaches 1 after about one second; Lerp clamps at 1 and halving caps
			// alpha at 0.5.
			float a = (Mathf.Lerp(start,  end, i))/2;
			Color color = guiObject.color;
			color.a = a;
			guiObject.color = color;
			yield return null;
		}
	}
}
