/*
 * Slides a pause panel between its starting local y and 32.48. CallQuickMenu opens it, which
 * pauses the game, enables the GuiPointer on "SYSTEM" and asks GameMain to show "PauseMenu"; or it
 * closes it, unpausing 0.3 s later unless a settings panel exists. Update moves the panel until it
 * passes a bound, then snaps it there and stops. quickMenuReady is false while a call is in
 * progress, and activated tells CallQuickMenu which way to go.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GuiQuickMenu : MonoBehaviour
{
	private bool down;
	private bool run;
	[System.NonSerialized]
    public static bool quickMenuReady = true;
	[System.NonSerialized]
    public static bool activated;
	private Vector2 slideRange;

	public virtual void  Start()
	{
		slideRange.x = transform.localPosition.y;
		slideRange.y = 32.48f;
		// Starting with run set and down clear retracts to the start y, which ends at once and
		// disables the component until CallQuickMenu enables it.
		run = true;
		down = false;
        quickMenuReady = true;
        activated = false;
	}

	public virtual void  Update()
	{
		if (run == true)
		{
            if (down == true)
            {
                activated = true;
                if (transform.localPosition.y > slideRange.y)
                    transform.Translate(Vector3.forward * Time.deltaTime);
                else
                {
                    Vector3 menuPos = transform.localPosition;
                    menuPos.y = slideRange.y;
                    transform.localPosition = menuPos;
                    run = false;
                    down = false;
                    quickMenuReady = true;
                }
            }
            else
            {
                activated = false;
                if (transform.localPosition.y < slideRange.x)
                    transform.Translate(Vector3.back * Time.deltaTime);
                else
                {
                    Vector3 menuPos = transform.localPosition;
                    menuPos.y = slideRange.x;
                    transform.localPosition = menuPos;
                    run = false;
                    down = true;
                    enabled = false;
                    quickMenuReady = true;
                }
            }
		}
    }

    public virtual IEnumerator CallQuickMenu()
    {
        // No action while an inventory clone is shown.
        if (GameObject.Find("ShowInventory(Clone)"))
            yield break;
        quickMenuReady = false;
        enabled = true;
        if (!activated)
        {
            run = true;
            down = true;
            GameMain.gamePaused = true;
            ((GuiPointer)GameObject.Find("SYSTEM").GetComponent(typeof(GuiPointer))).enabled = true;
            ((GameMain)GameObject.Find("SYSTEM").GetComponent(typeof(GameMain))).GuiPosition("PauseMenu", true);
        }
        else
        {
            run = true;
            down = false;
            yield return new WaitForSeconds(0.3f);
            if (!GameObject.Find("SettingsPannel(Clone)"))
                GameMain.gamePaused = false;
        }
    }
}
