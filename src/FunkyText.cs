/*
 * Slides a pop-up text in from the side, holds it at the centre, slides it out and destroys it
 * once it leaves a rectangle. GameMain.poptextCount holds two shared slot counters. Start claims
 * the upper slot, then the lower one, and EndFunkyText releases the claimed slot. When both slots
 * are taken, a new text also counts itself into the upper slot, which makes the older upper text
 * leave early.
 */
using System;

using UnityEngine;

[Serializable]
public class FunkyText : MonoBehaviour
{
	public bool randomStuff;

	public float showDuration;

	public Vector3 startPos;

	private Transform myTransform;

	private Vector3 moveDirection;

	private int moveType;

	private int step;

	/// <summary>
	/// Visible area, with x and y from -0.1 up to 1.0; leaving it ends the text.
	/// </summary>
	private Rect rect;

	/// <summary>
	/// Slot claimed in Start: 0 for upper, 1 for lower; it stays 0 when both slots are busy.
	/// </summary>
	private int myPos;

	public FunkyText()
	{
		this.showDuration = 2;
		this.startPos = new Vector3(0f, 0.8f, 0f);
		// -1 matches no Update branch, and moveDirection is still zero, so the text stays put
		// until Start sets 0.
		this.moveType = -1;
		this.rect = new Rect(-0.1f, -0.1f, 1.1f, 1.1f);
	}

	public virtual System.Collections.IEnumerator Start()
	{
		this.myTransform = transform;
		if (GameMain.poptextCount[0] == 0)
		{
			this.startPos.y = 0.85f;
			this.myPos = 0;
			GameMain.poptextCount[0] = GameMain.poptextCount[0] + 1;
		}
		else if (GameMain.poptextCount[1] == 0)
		{
			this.startPos.y = 0.76f;
			this.myPos = 1;
			GameMain.poptextCount[1] = GameMain.poptextCount[1] + 1;
		}
		else
		{
			// Both slots are busy, so counting into slot 0 pushes count[0] above 1, which Update
			// turns into an immediate exit for upper-slot texts. This text then takes the upper
			// height with a 1.5 s hold, which Update also forces to -1 while count[0] stays above
			// 1.
			GameMain.poptextCount[0] = GameMain.poptextCount[0] + 1;
			yield return new WaitForSeconds(0.1f);
			this.startPos.y = 0.85f;
			this.showDuration = 1.5f;
		}
		this.moveType = 0;
		// A text starting left of x = 1 moves right at 2 units per second; otherwise it moves
		// left.
		if (!(startPos.x >= 1)) this.moveDirection = new Vector3(2, 0, 0); else this.moveDirection =
			new Vector3(-2, 0, 0);
		print("poptextPos.y " + this.startPos.y);
		this.myTransform.position = startPos;
	}

	public virtual void Update()
	{
		myTransform.Translate(this.moveDirection * Time.deltaTime);
		if (GameMain.poptextCount[0] > 1 && this.myPos == 0) this.showDuration = -1;
		if (this.moveType == 0)
		{
			if (this.step == 0)
			{
				// Example with startPos.x at 0: after about 0.23 s x passes 0.45, the text snaps
				// to (0.5, y) and stops. After showDuration it moves right again and ends once it
				// passes x = 1.0.
				if (!(startPos.x >= 1))
				{
					if (!(myTransform.position.x <= 0.45f))
					{
						myTransform.position = new Vector3(0.5f, this.startPos.y, 0f);
						this.moveDirection = Vector3.zero;
						this.step = 1;
					}
				}
				else if (!(myTransform.position.x >= 0.55f))
				{
					myTransform.position = new Vector3(0.5f, this.startPos.y, 0f);
					this.moveDirection = Vector3.zero;
					this.step = 1;
				}
			}
			else if (this.step == 1)
			{
				this.showDuration -= Time.deltaTime;
				if (!(this.showDuration > 0))
				{
					if (!(startPos.x >= 1)) this.moveDirection = new Vector3(2, 0, 0); else
						this.moveDirection = new Vector3(-2, 0, 0);
					this.step = 2;
				}
			}
		}
		else if (this.moveType == 1)
		{
			// startSide is reset on every frame, so the step 1 checks below never see the direction
			// set in step 0.
			int startSide = 0;
			if (this.step == 0)
			{
				if (!(myTransform.position.x >= 0.5f))
				{
					this.moveDirection = new Vector3(1, 0, 0);
					startSide = -1;
					this.step = 1;
				}
				else if (!(myTransform.position.x <= 0.5f))
				{
					this.moveDirection = new Vector3(-1, 0, 0);
					startSide = 1;
					this.step = 1;
				}
			}
			else if (this.step == 1)
			{
				if (startSide == -1)
				{
					if (!(myTransform.position.x > 0.5f))
					{
						this.moveDirection = Vector3.zero;
						this.step = 2;
					}
				}
				else if (startSide == 1) if (!(myTransform.position.x < 0.5f))
				{
					this.moveDirection = Vector3.zero;
					this.step = 2;
				}
			}
			else if (this.step == 2)
			{
				this.showDuration -= Time.deltaTime;
				// Random.Range with ints excludes the upper bound, so the x speed is -2, -1, 0 or
				// 1, rolled again on every frame after the hold ends.
				if (!(this.showDuration > 0)) this.moveDirection =
					new Vector3(UnityEngine.Random.Range(-2, 2), 0, 0);
			}
		}
		if (!this.rect.Contains(myTransform.position))
		{
			// Disabling first stops Update from calling EndFunkyText again before the destroy
			// takes effect.
			enabled = false;
			this.EndFunkyText();
		}
	}

	public virtual void SetMessage(string message, float time)
	{
		((GUIText)GetComponent(typeof(GUIText))).guiText.text = message;
		// Only a positive time overrides the hold.
		if (!(time <= 0)) this.showDuration = time;
	}

	public virtual void EndFunkyText()
	{
		// Releases the claimed slot's count; texts from the both-busy case release slot 0,
		// matching the count they added.
		if (this.myPos == 0) GameMain.poptextCount[0] = GameMain.poptextCount[0] - 1; else
			GameMain.poptextCount[1] = GameMain.poptextCount[1] - 1;
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
