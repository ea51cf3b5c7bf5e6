using System;
using UnityEngine;

[Serializable]
public class GameOverScreen : MonoBehaviour
{
	private Transform cam;

	private bool run;

	public Material[] gameOverScreens;

	public Renderer screenDisplay;

	public GameOverScreen()
	{
		this.run = true;
	}

	public virtual void Start()
	{
		this.cam = GameObject.Find("Main Camera").transform;
		// Random.Range with integer bounds excludes the upper bound, so the index runs from 0 to
		// Length - 1.
		int screenIndex = UnityEngine.Random.Range(0, this.gameOverScreens.Length);
		this.screenDisplay.material = this.gameOverScreens[screenIndex];
		// Only the first material keeps the child particle system; any other pick destroys it.
		if (screenIndex != 0)
		{
			UnityEngine.Object.Destroy(((ParticleSystem)this.GetComponentInChildren(typeof(ParticleSystem))).particleSystem.transform.gameObject);
		}
	}

	public virtual void Update()
	{
		if (this.run)
		{
			// Translate defaults to the camera's own space, so it moves down one unit per second.
			this.cam.Translate(new Vector3(0f, -1f, 0f) * Time.deltaTime);
			// When the camera passes the floor, it is snapped back to it and this component stops
			// updating.
			if (!(this.cam.localPosition.y >= -0.7513218f))
			{
				Vector3 localPosition = this.cam.localPosition;
				localPosition.y = -0.7513218f;
				this.cam.localPosition = localPosition;
				this.run = false;
				this.enabled = false;
			}
		}
	}
}
