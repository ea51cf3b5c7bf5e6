/*
 * Drives a vertical carousel of flag tiles. Each frame, every tile moves along its local z from
 * joystick, swipe or Vertical-axis input, or eases back so that the tracked tile returns to z 0.
 * Each tile's uniform scale shrinks with its distance from z 0. Start must run before Update,
 * because Update reads transportarray and relies on init. When a tile's scale passes 0.9 it
 * becomes the tracked tile, and if its name is one of six language names, the game language, the
 * player's settings and the profiles inventory view are updated.
 */
using System;
using UnityEngine;

[Serializable]
public class TileScoller : MonoBehaviour
{
    public Transform[] flagsTrArray;
    public float spacing = 0.1f;
    public Transform trackTransform;
    public Transform[] transportarray;
    private string lastName = string.Empty;
    private bool init;

    public virtual void Start()
    {
        // transportarray holds the same Transform references as flagsTrArray, so moving an entry
        // here moves the flag itself.
        transportarray = new UnityScript.Lang.Array(flagsTrArray.Length).ToBuiltin(typeof(Transform)) as Transform[];
        for (int index = 0; index < flagsTrArray.Length; ++index)
        {
            transportarray[index] = flagsTrArray[index];
        }
        init = true;
    }

    public virtual void Update()
    {
        // Update does nothing unless the main camera sits at exactly z 2.
        if ((double)Camera.main.transform.position.z != 2.0) return;
        for (int index = 0; index < flagsTrArray.Length; ++index)
        {
            float scale = 0;
            // Joystick input is applied in addition to whichever branch below runs.
            transportarray[index].localPosition += new Vector3(0, 0, (-Input.GetAxis("Joystick1_Ver") * Time.deltaTime));
            // With no mouse button held and no Vertical input beyond 0.2, every tile moves by
            // minus the tracked tile's z times deltaTime, whatever its sign, so the row drifts
            // until that tile is within 0.005 of zero.
            if (Input.GetMouseButton(0))
                transportarray[index].localPosition += new Vector3(0, 0, (-Interface.CheckForSwipe().x * Time.deltaTime / 8f));
            else if ((double)Mathf.Abs(Input.GetAxis("Vertical")) > 0.200000002980232)
                transportarray[index].localPosition += new Vector3(0, 0, (float)((double)Input.GetAxis("Vertical") * (double)Time.deltaTime / 4.0));
            else if (trackTransform)
                if ((double)trackTransform.localPosition.z > 0.00499999988824129)
                    transportarray[index].localPosition += new Vector3(0, 0, -trackTransform.localPosition.z * Time.deltaTime);
                else if ((double)trackTransform.localPosition.z < -0.00499999988824129)
                    transportarray[index].localPosition -= new Vector3(0, 0, trackTransform.localPosition.z * Time.deltaTime);
            // Scale is 1 minus three times the distance from z 0, so a z of 0.2 or -0.2 gives a
            // scale of 0.4.
            if ((double)transportarray[index].transform.localPosition.z < 0)
                scale = 1f + transportarray[index].transform.localPosition.z * 3f;
            else if ((double)transportarray[index].transform.localPosition.z >= 0)
                scale = 1f - transportarray[index].transform.localPosition.z * 3f;
            if ((double)transportarray[index].transform.localPosition.z > 0.552999973297119 || (double)transportarray[index].transform.localPosition.z < -0.552999973297119)
                scale = 0.0f;
            transportarray[index].transform.localScale = new Vector3(scale, scale, scale);
            // A scale above 0.9 means the tile lies within about 0.033 of z 0.
            if (init && (double)transportarray[index].transform.localScale.z > 0.899999976158142)
            {
                trackTransform = flagsTrArray[index].transform;
                // lastName stops the language calls from repeating every frame while the same tile
                // stays centred.
                if (trackTransform.name != lastName)
                {
                    lastName = trackTransform.name;
                    if (trackTransform.name == "English" || trackTransform.name == "Dutch" || (trackTransform.name == "German" || trackTransform.name == "French") || (trackTransform.name == "Italian" || trackTransform.name == "Spanish"))
                    {
                        GameMain.gameLanguage = trackTransform.name;
                        ((PlayerMain)GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain))).currentPlayer.playerSystemSettings.language = trackTransform.name;
                        ((GameMain)GameObject.Find("SYSTEM").GetComponent(typeof(GameMain))).SetLanguage();
                        ((ProfilesInventory)GameObject.Find("ProfilesMenu/ProfilesSettingsMenu/ProfilesInventory").GetComponent(typeof(ProfilesInventory))).ShowInv();
                    }
                }
            }
        }
    }
}
