/*
 * Shows credit lines one at a time on a TextMesh. Each line fades in, stays until its display time
 * runs out, then fades out before the next line starts. After the last line the object destroys
 * itself. While the game is paused, the countdown stops and the text is hidden.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class MovieLikeCredits : MonoBehaviour
{
	public movieCredit[] creditList;

	private float timer;

	private int step;

	private bool startText;

	private bool endText;

	public TextMesh textDisplay;

	public MovieLikeCredits()
	{
	}

	public new virtual void Start()
	{
		// Needs at least one credit entry; the first one starts fading in at once.
		timer = creditList[step].displTime;
		textDisplay.text = creditList[step].line;
		startText = true;
	}

	public new virtual void Update()
	{
		if (!GameMain.gamePaused)
		{
			timer -= Time.deltaTime;
			// Fade-out can begin while fade-in is still running, and then both change alpha in the
			// same frame.
			if (!(timer > 0f))
			{
				endText = true;
			}
			if (startText)
			{
				// Lerping by deltaTime only nears 1 step by step, so alpha is snapped once past
				// 0.95.
				float fadeInAlpha = Mathf.Lerp(textDisplay.renderer.material.color.a, 1f, Time.deltaTime);
				Color color = textDisplay.renderer.material.color;
				color.a = fadeInAlpha;
				textDisplay.renderer.material.color = color;
				if (textDisplay.renderer.material.color.a > 0.95f)
				{
					Color fullColor = textDisplay.renderer.material.color;
					fullColor.a = 1f;
					textDisplay.renderer.material.color = fullColor;
					startText = false;
				}
			}
			if (endText)
			{
				float fadeOutAlpha = Mathf.Lerp(textDisplay.renderer.material.color.a, 0f, Time.deltaTime);
				Color color = textDisplay.renderer.material.color;
				color.a = fadeOutAlpha;
				textDisplay.renderer.material.color = color;
				// Below 0.05 the line counts as gone: alpha snaps to 0 and the next entry is
				// loaded.
				if (textDisplay.renderer.material.color.a < 0.05f)
				{
					Color clearColor = textDisplay.renderer.material.color;
					clearColor.a = 0f;
					textDisplay.renderer.material.color = clearColor;
					endText = false;
					step++;
					if (step >= creditList.Length)
					{
						UnityEngine.Object.Destroy(base.gameObject);
					}
					else
					{
						timer = creditList[step].displTime;
						textDisplay.text = creditList[step].line;
						textDisplay.renderer.enabled = true;
						startText = true;
					}
				}
			}
		}
		else
		{
			// Hidden while paused; it is enabled again only when the next line starts.
			textDisplay.renderer.enabled = false;
		}
	}

	public new virtual void Main()
	{
	}
}
