/*
 * Rotates this object by rotation times speed per second, easing speed toward targetSpeed by 2 per
 * second; Start disables it until TrapStart, and TrapStop halts it and its sound.
 */
using UnityEngine;

[System.Serializable]
public class Glog_RotateNormal : MonoBehaviour
{
	Transform myTransform;
	public Vector3 rotation;
	public float speed;
	public float targetSpeed;
	float vol;
	
	public Glog_RotateNormal ()
	{
		vol = 1;
	}
	
	public virtual void  Start ()
	{
		myTransform = transform;
		// Sound effects volume is read once from the current player's settings on the SYSTEM
		// object.
		vol = ((PlayerMain) GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain))).currentPlayer.playerSystemSettings.soundfxVolume;
		enabled = false;
	}
	
	public virtual void  Update ()
	{
		if (!GameMain.gamePaused)
		{
			myTransform.Rotate(rotation * speed * Time.deltaTime);
			if (!(speed >= targetSpeed))
				speed += 2 * Time.deltaTime;
			else
				if (!(speed <= targetSpeed))
					speed -= 2 * Time.deltaTime;

			if (audio.clip)
			{
				// Pitch follows the time scale.
				audio.pitch = Time.timeScale;
				audio.volume = vol;
			}
		}
	}
	
	public virtual void TrapStart ()
	{
		enabled = true;
		if (audio.clip)
			audio.Play();
	}
	
	public virtual void TrapStop ()
	{
		enabled = false;
		if (audio.clip)
			audio.Stop();
	}
	public virtual void Main (){}
}
