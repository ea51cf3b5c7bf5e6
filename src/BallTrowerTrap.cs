/*
 * Spawns a ball prefab at set intervals, activates it, pushes it with a random force and plays a
 * sound, but only while the trap is enabled. It starts disabled, and TrapStart and TrapStop switch
 * Update on and off. Update counts the timer down unless the game is paused, and when the timer
 * reaches zero it draws a new interval and shoots.
 */
using System;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(AudioSource))]
public class BallTrowerTrap : MonoBehaviour
{
	public Vector2 powerRange;
	public Vector3 trowDirection;
	public bool localDir;
	public Vector3 trowOffset;
	public Transform ball;
	public bool randomRangeTimer;
	public float timer;
	public Vector2 timerRange;
	public bool shootEnabled;
	private Transform instance;
	public BallTrowerTrap()
	{
		trowDirection = new Vector3(0f,1f,0f);
		trowOffset = Vector3.zero;
		shootEnabled = true;
	}
	
	public virtual void Start()
	{
		enabled = false;
		// In random mode the first interval is drawn here; otherwise the timer value set in the
		// inspector is used for the first shot.
		if (randomRangeTimer) timer = NewRange();
	}
	
	public virtual void Update()
	{
		if (!GameMain.gamePaused) {
			timer -= Time.deltaTime;
			if (timer <= 0) {
				timer = NewRange();
				Shoot();
			}
		}
	}
	
	public virtual void Shoot()
	{
		if (shootEnabled) {
			if (localDir) {
				instance = (Transform) Instantiate(ball, transform.position + trowOffset, transform.rotation);
				((RollingStones) instance.GetComponent(typeof(RollingStones))).Activate();
				// Force is divided by the time scale, so at timeScale 0.5 a power of 200 becomes
				// 400. The sound pitch follows the time scale as well.
				instance.rigidbody.AddRelativeForce(Vector3.forward * UnityEngine.Random.Range(powerRange.x, powerRange.y) * 1f / Time.timeScale);
				audio.pitch = Time.timeScale;
				audio.Play();
			}
			else {
				instance = (Transform) Instantiate(ball, transform.position + trowOffset, transform.rotation);
				((RollingStones) instance.GetComponent(typeof(RollingStones))).Activate();
				instance.rigidbody.AddForce(trowDirection * UnityEngine.Random.Range(powerRange.x, powerRange.y) * 1f / Time.timeScale);
				audio.pitch = Time.timeScale;
				audio.Play();
			}
			instance = null;
		}
	}
	
	public virtual float NewRange()
	{
		// Without randomRangeTimer the interval is always the fixed timerRange.x.
		return ((!randomRangeTimer)? timerRange.x : UnityEngine.Random.Range(timerRange.x, timerRange.y));
	}
	
	public virtual void TrapStart()
	{
		enabled = true;
	}
	
	public virtual void TrapStop()
	{
		enabled = false;
	}
}
