/*
 * A serializable record for one info tab: positions, step timer, alpha, picture, animation, text,
 * and sound and jump indices that default to -1.
 */
using System;
using UnityEngine;

[Serializable]
public class infoTab
{
    public Vector3 startPos = new Vector3(0, 0, 0);
    public Vector3 targetPos = new Vector3(0, 0, 0);
    public float nextStepTimer = 0.0f;
    public string targetAlpha;
    public Material picture;
    public AnimationClip animate;
    public string preText = string.Empty;
    public int soundNr = -1;
    public int jumpToTab = -1;
}
