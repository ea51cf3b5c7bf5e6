/*
 * Each frame while input is enabled, it checks the clicked object and starts a coroutine based on
 * that object's name. One coroutine begins activation by hiding the activate control and showing a
 * waiting message. The other destroys this whole game object after a short delay.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Activator : MonoBehaviour
{
    public TextMesh actText;
    public Transform okActivate;
    public Transform cancelActivate;
    public Transform okButton;
    public bool inputEnabled = true;

    #region Methods

    public void Start()
    {
    }

    public void Update()
    {
        if (inputEnabled)
        {
            GameObject hitObject = Interface.ObjectFromHit();

            // The hit result may be null, and that case skips the name checks for the frame.
            if (!(hitObject == null))
            {
                if (hitObject.name == "ActivateAppButton")
                    StartCoroutine(StartActivation());
                else if (hitObject.name == "CancelActivation")
                    StartCoroutine(EndActivation());
                else if (hitObject.name == "ActivatedOKbutton")
                    StartCoroutine(EndActivation());
            }
        }
    }

    public IEnumerator StartActivation()
    {
        // Turning input off stops Update from starting more coroutines, so further hits are
        // ignored from here on.
        inputEnabled = false;
        // The renderer and collider are disabled together so the activate button can be neither
        // seen nor clicked again.
        okActivate.renderer.enabled = false;
        okActivate.collider.enabled = false;
        actText.text = "Trying....";

        yield return new WaitForSeconds(2);
    }

    public IEnumerator EndActivation()
    {
        yield return new WaitForSeconds(1);

        // Destroying gameObject removes this component along with its object, so nothing here runs
        // afterwards.
        Destroy(gameObject);
    }

    public void ActivateOnly()
    {
        Vector3 localPosition = cancelActivate.localPosition;
        localPosition.y = 2;
        cancelActivate.localPosition = localPosition;
    }

    #endregion
}
