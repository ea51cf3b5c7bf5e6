/*
 * Shows one timed on-screen message with a backing box, through a static DisplayText that any code
 * can call. Awake records the single instance and disables it, so Update only runs while a message
 * is shown. DisplayText looks up the text mesh and box under the main camera, fills and sizes
 * them, and Update counts the timer down, fades the text over its last second and then clears and
 * hides everything.
 */
using UnityEngine;

[System.Serializable]
public class ShowMessage : MonoBehaviour {
	[System.NonSerialized]
	static TextMesh userMessage;
	[System.NonSerialized]
	static float msgTimer;
	[System.NonSerialized]
	static ShowMessage _this;
	[System.NonSerialized]
	static Transform textBox;

	public virtual void Awake ()
	{
		_this = this;
		this.enabled = false;
	}

	public virtual void Update ()
	{
		if (userMessage) {
			msgTimer -= Time.deltaTime;
			// Alpha follows the remaining seconds, so the text fades from fully opaque to clear
			// over the last second.
			if (msgTimer <= 1) {
				Color currentColor = userMessage.renderer.material.color;
				currentColor.a = msgTimer;
				userMessage.renderer.material.color = currentColor;
			}
			if (msgTimer <= 0) {
				this.enabled = false;
				userMessage.text = string.Empty;
				// Dropping both references makes the next DisplayText look the objects up again
				// and re-enable Update.
				userMessage = null;
				textBox.localScale = Vector3.zero;
				textBox.renderer.enabled = false;
				textBox = null;
			}
		}
	}

	public static void DisplayText (string message, float timer, bool languageFromFile, Vector3 textPos, float textSize)
	{
		msgTimer = timer;
		float textBorder = 0.05f;
		if (!userMessage) {
			if (GameObject.Find("SYSTEM/CamPositioner/Main Camera/UserMessageDisplay")) {
				userMessage = (TextMesh)GameObject.Find("SYSTEM/CamPositioner/Main Camera/UserMessageDisplay").GetComponent(typeof(TextMesh));
				textBox = GameObject.Find("SYSTEM/CamPositioner/Main Camera/TextBox").transform;
				// Needs an instance whose Awake has already run, since _this is set only there.
				_this.enabled = true;
			} else {
				Debug.Log("MainSettings: userMessage was needed. But could not find a UserMessageDisplay for it");
			}
		}
		if (userMessage) {
			userMessage.text = message;
			userMessage.transform.localPosition = textPos;
			// The box sits 0.005 further along z than the text.
			textBox.localPosition = textPos + new Vector3(0,0,0.005f);
			userMessage.transform.localScale = new Vector3(textSize,textSize,textSize);
			// An empty message hides the text at once and zeroes the timer so a running Update
			// clears it.
			if ((userMessage.text == string.Empty)) {
				Color currentColor = userMessage.renderer.material.color;
				currentColor.a = 0;
				userMessage.renderer.material.color = currentColor;
				userMessage.renderer.enabled = false;
				msgTimer = 0;
			} else {
				Color currentColor = userMessage.renderer.material.color;
				currentColor.a = 1;
				userMessage.renderer.material.color = currentColor;
				userMessage.renderer.enabled = true;
				textBox.renderer.enabled = true;
				Vector3 textBounds = GameMain.GetTextSize(userMessage.renderer);
				// Box size is text bounds plus a 0.05 border on each axis, e.g. bounds z 0.4 and y
				// 0.1 give (0.45, 0.05, 0.15).
				textBox.localScale = new Vector3(textBounds.z, 0, textBounds.y) + new Vector3(textBorder, textBorder, textBorder);
			}
		}
	}

}
