/*
 * Fits an object to the screen shape, either by choosing a preset depth or depth scale per aspect
 * ratio, or by pinning it to the camera's left or right view edge. Start waits a short delay,
 * applies the player's stored ratio once, and disables itself; objects with setOnVisible at 0 or
 * above are instead adjusted from OnBecameVisible using the camera's detected aspect.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ScreenRatioItem : MonoBehaviour {
	public float[] zPos;
	public bool setSize;
	public bool auto;
	public int setOnVisible = -1;
	public float myPause = 0.2f;
	public bool leftSide = true;
	public float offset;
	
	public Transform target;

	public virtual IEnumerator Start ()
	{
		yield return new WaitForSeconds(myPause);
		Camera cam = (Camera)GameObject.Find("SYSTEM/CamPositioner/Main Camera").GetComponent(typeof(Camera));
		int aspect = ((PlayerMain)GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain))).currentPlayer.playerSystemSettings.screenRatio;
		if (setOnVisible == -1)
			SetMyAspectRatio(aspect, cam);
		// Disabling stops nothing else here; Start has already done its only work.
		this.enabled = false;
	}

	public virtual void SetMyAspectRatio (int aspectNumber, Camera cam)
	{
		if (!auto) {
			// A ratio of 0 means detect from the camera: above 1.7 gives 5, above 1.5 gives 4,
			// above 1.4 gives 3, above 1.26 gives 2, above 1.2 gives 1, else it stays 0 and
			// nothing changes; e.g. a 1.333 camera picks 2.
			if (aspectNumber == 0) {
				float currentRatio = 1.5f;
				if (cam.aspect > 1.7f) {
					aspectNumber = 5;
					currentRatio = 16.0f/9.0f;
				} else if (cam.aspect > 1.5f) {
					aspectNumber = 4;
					currentRatio = 1.6f;
				} else if (cam.aspect > 1.4f) {
					aspectNumber = 3;
					currentRatio = 1.5f;
				} else if (cam.aspect > 1.26f) {
					aspectNumber = 2;
					currentRatio = 4.0f/3.0f;
				} else if (cam.aspect > 1.2f) {
					aspectNumber = 1;
					currentRatio = 1.25f;
				}
			}
			if (aspectNumber != 0) {
				if (!setSize) {
					Vector3 localPosition = target.localPosition;
					// Presets are 1-based, so zPos needs an entry for each ratio number used, up
					// to five.
					localPosition.z = zPos[aspectNumber -1];
					target.localPosition = localPosition;
				} else {
					Vector3 localScale = target.localScale;
					localScale.z = zPos[aspectNumber -1];
					target.localScale = localScale;
				}
			}
		} else {
			// Auto mode ignores the given camera and measures the main camera's bottom-left and
			// bottom-right view corners in world z.
			float minDist = UnityEngine.Camera.main.ViewportToWorldPoint(new Vector3(0,0,0)).z;
			float maxDist = UnityEngine.Camera.main.ViewportToWorldPoint(new Vector3(1,0,0)).z;
			if (setSize) {
				Vector3 localScale = target.localScale;
				localScale.x = minDist - maxDist;
				target.localScale = localScale;
			} else if (leftSide) {
				Vector3 position = target.position;
				position.z = offset + minDist;
				target.position = position;
			} else {
				Vector3 position = target.position;
				position.z = offset + maxDist;
				target.position = position;
			}
		}
	}

	public virtual void OnBecameVisible ()
	{
		if (setOnVisible > -1) {
			if (target == null)
				target = transform;
			// A count of 1 becomes -1, so this is the last adjustment; larger counts step down
			// each time, and 0 applies on every appearance.
			if (setOnVisible == 1) 
				setOnVisible = -1;
			if (setOnVisible > 0)
				setOnVisible--;
			SetMyAspectRatio(0,UnityEngine.Camera.main);
		}
	}

}
