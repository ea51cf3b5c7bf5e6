/*
 * Drives the cart's rolling sound each frame from the static speed, grounded and air-time values
 * on MineCartEngine. While grounded, it picks a rail clip by speed band, restarting the clip only
 * when the band changes, and eases the volume toward the sound effects volume scaled by speed.
 * After more than 0.6 seconds in the air, it swaps to the wind clip. Shorter hops only fade the
 * volume down.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent (typeof(AudioSource))]
public class CartSound : MonoBehaviour {

	private Transform myTransform;
	
	[System.NonSerialized]
	private static CartSound _this = null;

	public int checkSpeed;
	public int lastSpeed = -1;
	public float volSpeed;
	public AudioClip railsSpeed1;
	public AudioClip railsSpeed2;
	public AudioClip railsSpeed3;
	public AudioClip railsqueek1;
	public AudioClip wind;
	public float speedVolRatio;

	public virtual void Start (){
		myTransform = transform;
		_this = this;
	}
	
	public virtual void Update (){
		// The band is speed in steps of ten: for example, speed 37 gives band 3, which selects
		// railsSpeed2.
		checkSpeed = MineCartEngine.speed/10;
		volSpeed = MineCartEngine.speed/speedVolRatio;
		// Pitch follows the time scale, so slow motion also lowers the sound.
		myTransform.audio.pitch = Time.timeScale;

		if (MineCartEngine.grounded)
		{

			// Dead band: the volume rises at 1 per second when more than 0.01 below the target,
			// and falls at 4 per second when more than 0.1 above it.
			if (myTransform.audio.volume < (((SoundFX .soundfxVol )*volSpeed)-0.01f))
			{ //adjust volume
				myTransform.audio.volume = myTransform.audio.volume  + (Time.deltaTime );
			}
			else if (myTransform.audio.volume > (((SoundFX.soundfxVol )*volSpeed))+0.1f)
			{
				myTransform.audio.volume = myTransform.audio.volume  - (4*Time.deltaTime );
			}

			if (checkSpeed != lastSpeed)
			{
				// Above 4 uses railsSpeed3, 3 to 4 uses railsSpeed2, 2 uses railsSpeed1, and 1
				// uses railsSpeed2 again. At 0 or below, no clip is chosen and the band is stored
				// as -1.
				if (checkSpeed > 4)
				{
					myTransform.audio.clip = railsSpeed3;
					myTransform.audio.Play();
				}
				else if (checkSpeed > 2)
				{
					myTransform.audio.clip = railsSpeed2;
					myTransform.audio.Play();
				}
				else if (checkSpeed > 1)
				{
					myTransform.audio.clip = railsSpeed1;
					myTransform.audio.Play();
				}
				else if(checkSpeed > 0)
				{
					myTransform.audio.clip = railsSpeed2;
					myTransform.audio.Play();
				}
				else
				{
					checkSpeed = -1;
				}
			}

			//if hits the ground after landinga jump
			lastSpeed = checkSpeed;
			
			// Still holding wind just after landing means the band matched, so the rail sound is
			// restored here.
			if (myTransform.audio.clip == wind)
			{
				myTransform.audio.clip = railsSpeed2;
				myTransform.audio.Play();
			}

		}
		else if (MineCartEngine.airTime > 0.6f)
		{
			if (myTransform.audio.clip != wind)
			{
				// Landing then counts as a speed change, so the clip for the speed is played.
				lastSpeed = -1;
				myTransform.audio.clip = wind;
				myTransform.audio.Play();
			}
			
			if (myTransform.audio.volume < (((SoundFX.soundfxVol )*volSpeed)-0.01f))
			{ //adjust volume
				myTransform.audio.volume = myTransform.audio.volume  + (Time.deltaTime );
			}
			else if (myTransform.audio.volume > (((SoundFX.soundfxVol )*volSpeed))+0.1f)
			{
				myTransform.audio.volume = myTransform.audio.volume  - (4*Time.deltaTime );
			}
		}
		else
		{
			// In the air for 0.6 seconds or less, the current clip keeps playing and only fades at
			// 2 per second.
			myTransform.audio.volume = myTransform.audio.volume  -(2*Time.deltaTime );
		}
	}
}
