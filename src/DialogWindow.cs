/*
 * Shows a message with OK and/or Cancel buttons and watches each frame for a hit on either one.
 * DialogDone then stores the answer and destroys the dialog object, and doWhenDone wraps
 * DialogDone as a callable.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using CompilerGenerated;

[Serializable]
public class DialogWindow : MonoBehaviour
{
	public string awnser;

	public TextMesh myText;

	public Transform okBut;

	public Transform canBut;

	public Boo.Lang.ICallable doWhenDone;

	public DialogWindow()
	{
		this.awnser = string.Empty;
	}

	public virtual void Start()
	{
		this.doWhenDone = new DlgtStringEventHandler(this.DialogDone);
	}

	public virtual void Update()
	{
		GameObject hitObject = Interface.ObjectFromHit();
		if ((bool)hitObject)
		{
			if (hitObject.name == "OKButton") this.DialogDone("OK");
			else if (hitObject.name == "CancelButton") this.DialogDone("CANCEL");
		}
	}

	public virtual void SetDialog(string dialogText, bool okButton, bool cancelButton)
	{
		this.myText.text = dialogText;
		this.okBut.renderer.enabled = okButton;
		this.okBut.collider.enabled = okButton;
		this.canBut.renderer.enabled = cancelButton;
		this.canBut.collider.enabled = cancelButton;
		// With both buttons shown, their positions stay as they are; otherwise both are moved to z
		// = 0.
		if (okButton)
		{
			if (cancelButton) return;
		}
		Vector3 localPosition = this.okBut.localPosition;
		localPosition.z = 0;
		this.okBut.localPosition = localPosition;
		Vector3 cancelPosition = this.canBut.localPosition;
		cancelPosition.z = 0;
		this.canBut.localPosition = cancelPosition;
	}

	public virtual string DialogDone(string done)
	{
		this.awnser = done;
		DialogWindow.print("DialogDone: " + done);
		// Destroy takes effect after the current frame, so the answer is still returned to the
		// caller.
		UnityEngine.Object.Destroy(this.gameObject);
		return this.awnser;
	}

	public virtual void Main()
	{
	}
}
