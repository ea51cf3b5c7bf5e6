/*
 * Destroys its own game object once time seconds have passed after Start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class KillTimer : MonoBehaviour {
	
	public float time;
	
	public virtual IEnumerator Start () {
		yield return new WaitForSeconds(time);
		Destroy(gameObject);
	}
}
