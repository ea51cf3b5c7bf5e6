/*
 * Flashes the material green when the entering collider's name matches this object's name and red
 * otherwise, then turns it back to white after one second.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class DirectionCheck : MonoBehaviour
{
	public virtual IEnumerator OnTriggerEnter(Collider hit)
	{
		if (!Equals(hit.name, transform.name)) renderer.material.color = new Vector4(1f,0f,0f,1f);
		else renderer.material.color = new Vector4(0f,1f,0f,1f);
		yield return new WaitForSeconds(1);
		renderer.material.color = new Vector4(1f,1f,1f,1f);
	}
}
