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
		// Stores the reply handler under doWhenDone; clicking a button in Update calls DialogDone
		// directly.
		this.doWhenDone = new DlgtStringEventHandler(this.DialogDone);
	}

	public virtual void Update()
	{
		GameObject gameObject = Interface.ObjectFromHit();
		if ((bool)gameObject)
		{
			if (gameObject.name == "OKButton") this.DialogDone("OK");
			else if (gameObject.name == "CancelButton") this.DialogDone("CANCEL");
		}
	}

	/// <summary>
	/// With fewer than two buttons shown, both are moved to z 0; with both shown their positions
	/// stay as set.
	/// </summary>
	public virtual void SetDialog(string dialogText, bool okButton, bool cancelButton)
	{
		this.myText.text = dialogText;
		this.okBut.renderer.enabled = okButton;
		this.okBut.collider.enabled = okButton;
		this.canBut.renderer.enabled = cancelButton;
		this.canBut.collider.enabled = cancelButton;
		if (okButton)
		{
			if (cancelButton) return;
		}
		int num = 0;
		Vector3 localPosition = this.okBut.localPosition;
		int num2;
		Vector3 vector;
		float num3;
		localPosition.z = num3 = num;
		Vector3 vector2;
		this.okBut.localPosition = vector2 = localPosition;
		num2 = 0;
		vector = this.canBut.localPosition;
		float num4;
		vector.z = num4 = num2;
		Vector3 vector3;
		this.canBut.localPosition = vector3 = vector;
	}

	/// <summary>
	/// Records the answer and destroys the dialog; the answer is only readable for the rest of this
	/// frame.
	/// </summary>
	public virtual string DialogDone(string done)
	{
		this.awnser = done;
		DialogWindow.print("DialogDone: " + done);
		UnityEngine.Object.Destroy(this.gameObject);
		return this.awnser;
	}

	public virtual void Main()
	{
	}
}
