/*
 * Scrolls the main texture of this object's material along X or Y while the object is visible. It
 * starts disabled and is switched on only when it becomes visible and the game detail setting
 * reaches scrollAtDetail.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimateScrollBackground : MonoBehaviour
{
	public float scrollSpeed;
	public bool scrollX;
	public int scrollAtDetail;
	private float offset;
	private Transform myTransform;
	public AnimateScrollBackground()
	{
	}
	
	public virtual void Start()
	{
		myTransform = transform;
		enabled = false;
	}
	
	public virtual void Update()
	{
		if (scrollX) {
			offset += scrollSpeed * Time.deltaTime;
			myTransform.renderer.material.SetTextureOffset("_MainTex", new Vector2(offset % 1, 0f));
		}
		else {
			offset += scrollSpeed * Time.deltaTime % 1f;
			myTransform.renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, offset % 1f));
		}
		// Only negative drift is folded back. The value sent to the material is already reduced
		// with % 1.
		if (offset < -1) offset += 1;
	}
	
	public virtual void OnBecameVisible()
	{
		if (GameMain.detailSetting >= scrollAtDetail) enabled = true;
	}
	
	public virtual void OnBecameInvisible()
	{
		enabled = false;
	}
}
