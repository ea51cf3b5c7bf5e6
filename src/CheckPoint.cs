/*
 * Plays a checkpoint announcement with a horn whose pitch follows the time scale and that stops
 * after 3.5 seconds. Reaching the checkpoint switches its own collider off and switches the
 * colliders of the other listed checkpoints back on.
 */
using UnityEngine;

[System.Serializable]
public class CheckPoint : MonoBehaviour {
	
	public Color textColor;
	public float vol = 1f;
	public CheckPoint[] checkPoints;	
	public AudioSource hornPosition;
	private float hornTimer = 3.5f;
	
	virtual public void Start (){
		// Update only counts down the horn, so it stays off until SpawnText turns it on.
		enabled = false;
	} virtual public void Update (){
		hornPosition.pitch = Time.timeScale;
		hornTimer -= Time.deltaTime;
		if(hornTimer <= 0){
			hornPosition.audio.Stop();
			enabled = false;
		}
	}
	
	virtual public void SpawnText (){
		GameMain.Text("CHECKPOINT !", textColor, 2, 0, false);
		transform.collider.enabled = false;
		hornPosition.audio.volume = ((PlayerMain)GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain))).currentPlayer.playerSystemSettings.soundfxVolume;
		hornPosition.audio.Play();
		hornTimer = 3.5f;
		enabled = true;
		var i = 0;
		for(i=0;i<checkPoints.Length;i++) if(checkPoints[i] != this) checkPoints[i].EnableCheckPoint();
	}
	
	virtual public void EnableCheckPoint (){
		transform.collider.enabled = true;
	}
	virtual public void Main(){}
}
