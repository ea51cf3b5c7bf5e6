/*
 * Shows queued text messages one at a time with a grow-then-shrink animation. _Text appends to
 * four parallel lists (text, colour, duration, box flag) and shows the message at once if the
 * queue was empty. Update counts the duration down while scaling up, then scales down, drops the
 * front entries and shows the next, or disables itself when none remain.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

[System.SerializableAttribute]
public class PopText : MonoBehaviour
{
	[NonSerialized]
	static PopText _ThisPopText   ;
	/// <summary>
	/// Set in Start and used by Update and PresetTextBox, so _Text must not be called before Start.
	/// </summary>
	Transform myTransform;
	
	public virtual void Start()
	{
		myTransform = transform;
	}




	public float msgTimer   =  0;
	public int messageCount ;
	public UnityScript.Lang.Array messageList = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array colorList = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array durationList = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array boxList = new UnityScript.Lang.Array();
	public TextMesh display;
	bool work   ;
	public Transform textBox;
	public Renderer boxRenderer;
	
	public virtual void Update()
	{
		this.messageCount = this.messageList.length;
		if (this.work)
		{
			if (!(this.msgTimer <= 0f))
			{
				this.msgTimer -= Time.deltaTime;
				// Grows by 3 per second until x reaches 1, so from zero a message is full size in
				// about a third of a second, possibly overshooting slightly.
				if (!(this.myTransform.localScale.x >= 1f))
				{
					this.myTransform.localScale = this.myTransform.localScale + new Vector3(3f, 3f, 3f) * Time.deltaTime;
				}
			}
			else
			{
				this.work = false;
			}
		}
		else
		{
			if (!(this.myTransform.localScale.x <= 0.2f))
			{
				// Shrinks at twice the grow rate; the front entry is removed only once x is at or
				// below 0.2.
				this.myTransform.localScale = this.myTransform.localScale - new Vector3(6f, 6f, 6f) * Time.deltaTime;
			}
			else if (this.messageList.length > 0)
			{
				// All four lists shift together so index 0 refers to the same message in each.
				this.messageList.Shift();
				this.colorList.Shift();
				this.durationList.Shift();
				this.boxList.Shift();
				if (this.messageList.length > 0)
				{
					System.Object text = this.messageList[0];
					if (!(text is string))
					{
						text = Boo.Lang.Runtime.RuntimeServices.Coerce(text, typeof(string));
					}
					this.display.text = ((string)text);
					this.PresetTextBox();
					this.display.renderer.material.color = ((Color)this.colorList[0]);
					this.msgTimer = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(this.durationList[0]);
					this.work = true;
				}
			}
			else
			{
				this.myTransform.localScale = Vector3.zero;
				this.enabled = false;
			}
		}
	}
	
	public virtual void _Text(string msg, Color color, float duration, bool box)
	{
		this.messageList.Add(msg);
		this.colorList.Add(color);
		this.durationList.Add(duration);
		this.boxList.Add(box);
		// Length 1 means the queue was empty, so nothing is on screen; otherwise Update reaches
		// this message later.
		if (this.messageList.length == 1)
		{
			System.Object text = this.messageList[0];
			if (!(text is string))
			{
				text = Boo.Lang.Runtime.RuntimeServices.Coerce(text, typeof(string));
			}
			this.display.text = ((string)text);
			this.PresetTextBox();
			this.display.renderer.material.color = ((Color)this.colorList[0]);
			this.msgTimer = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(this.durationList[0]);
			this.enabled = true;
			this.work = true;
		}
	}
	
	public virtual void PresetTextBox()
	{
		// Scales are reset to 1 so the measured text size is undistorted, then the transform is
		// zeroed for Update to grow it in.
		this.myTransform.localScale = new Vector3(1f, 1f, 1f);
		this.textBox.localScale = new Vector3(1f, 1f, 1f);
		Vector3 textSize = GameMain.GetTextSize(this.display.renderer);
		this.textBox.localScale = textSize;
		this.myTransform.localScale = Vector3.zero;
		this.boxRenderer.enabled = Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(this.boxList[0]);
	}
	
	public virtual void Main()
	{
	}
}
