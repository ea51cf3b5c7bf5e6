/*
 * Drives the field of view of the first camera in cams and nudges the distance and height offsets
 * on its FollowCam. Update runs only while enabled. BoosterCamEffect and MovieZoom switch it on,
 * and each frame it runs one of three modes: widen toward 90, track the cart follow object so the
 * view narrows as distance grows, or ease back to 60 and then disable itself.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class CamZoom : MonoBehaviour
{
    public bool boostZoom;
    public bool movieZoom;
    public Camera[] cams;
    private FollowCam followCam;
    private Transform target;
    private float zoomFactor;
    public float targetZoom;
    public float distance;
    public float zoomSpeed;

    #region Methods

    public void Start()
    {
        // Start fills slot 0 itself, so cams needs at least one element assigned in the inspector.
        cams[0] = (Camera)GetComponent(typeof(Camera));
        followCam = (FollowCam)cams[0].GetComponent(typeof(FollowCam));
        enabled = false;
    }

    public void Update()
    {
        if (boostZoom)
        {
            if (cams[0].fieldOfView < 90)
            {
                cams[0].fieldOfView += 15 * Time.deltaTime;
                followCam.adjustDistance -= 0.7f * Time.deltaTime;
                followCam.adjustHeight -= 0.15f * Time.deltaTime;
            }
            else
                boostZoom = false;
        }
        else if (movieZoom)
        {
            if (target == null)
                target = GameObject.Find("MineCart/CamFollowObj").transform;
            else
            {
                distance = Vector3.Distance(transform.position, target.position);

                if (distance > 40)
                    zoomSpeed = 1;
                else
                    zoomSpeed = 0.5f;

                // Example: at distance 40 with zoomFactor 2, targetZoom is 20, so the lerp heads
                // toward a field of view of 60/20 = 3 at speed 0.5, because 40 is not above 40.
                targetZoom = distance / zoomFactor;
                cams[0].fieldOfView = Mathf.Lerp(cams[0].fieldOfView, 60 / targetZoom, zoomSpeed * Time.deltaTime);
            }
        }
        else if (cams[0].fieldOfView > 60)
        {
            cams[0].fieldOfView -= 4 * Time.deltaTime;
            followCam.adjustDistance += 0.18f * Time.deltaTime;
            followCam.adjustHeight += 0.04f * Time.deltaTime;
        }
        else if (cams[0].fieldOfView < 60)
            cams[0].fieldOfView = 60;
        else
        {
            cams[0].fieldOfView = 60;
            followCam.adjustDistance = 0;
            followCam.adjustDistance = 0;
            followCam.adjustHeight = 0;
            enabled = false;
        }
    }

    public void MovieZoom(float newZoomFactor)
    {
        // Passing -1 ends movie mode, but the component stays enabled so the following frames take
        // the ease-back branch toward 60.
        if (newZoomFactor == -1)
        {
            zoomFactor = -1;
            movieZoom = false;
        }
        else
        {
            zoomFactor = newZoomFactor;
            movieZoom = true;
        }
        enabled = true;
    }

    public IEnumerator BoosterCamEffect()
    {
        boostZoom = true;

        yield return new WaitForSeconds(0.02f);

        enabled = true;

        yield break;
    }
    #endregion
}
