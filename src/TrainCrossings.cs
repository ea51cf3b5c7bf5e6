using UnityEngine;

/// <summary>
/// Update runs only during a sweep; triggers enable it and a finished sweep disables it.
/// </summary>
[System.Serializable]
public class TrainCrossings : MonoBehaviour
{
	public string closeTag = "MineCart";
	public Transform[] trainCrossingLevers;
	public ParticleSystem[] lights;
	public bool down = true;

	void Start ()
	{
		enabled = false;
	}
	
	void Update () {
		if(!GameMain.gamePaused){
			// Bell pitch follows game speed.
			audio.pitch = Time.timeScale;
			Vector3 leverAngles;
			if (down){	//if the signals should be down the crossing
			//check if the signal has already rotated 80 degree to make it stop to full rotation
				if(trainCrossingLevers[0].localEulerAngles.x <= 80){
					// Only lever 0's angle is checked, so both levers must start at the same
					// angle.
					leverAngles = trainCrossingLevers[0].localEulerAngles;
					// 80 degrees per second, about 1.3 degrees per frame at 60 fps.
					leverAngles.x = trainCrossingLevers[0].localEulerAngles.x + 80 * Time.deltaTime;
					trainCrossingLevers[0].localEulerAngles = leverAngles;
					leverAngles = trainCrossingLevers[1].localEulerAngles;
					leverAngles.x = trainCrossingLevers[1].localEulerAngles.x + 80 * Time.deltaTime;
					trainCrossingLevers[1].localEulerAngles = leverAngles;
				}
				else{
					enabled = false;
					leverAngles = trainCrossingLevers[0].localEulerAngles;
					// The last step overshoots, so snap to exactly 80.
					leverAngles.x = 80;
					trainCrossingLevers[0].localEulerAngles = leverAngles;
					leverAngles = trainCrossingLevers[1].localEulerAngles;
					leverAngles.x = 80;
					trainCrossingLevers[1].localEulerAngles = leverAngles;
					down = false;
				}
				
			}
			else{ //the signal should go up
				if(trainCrossingLevers[0].localEulerAngles.x >= 10){ //if the signal hasn't rotated to 10 yet
					leverAngles = trainCrossingLevers[0].localEulerAngles;
					// Rises at 60 degrees per second with no snap, so it stops a little under 10.
					leverAngles.x = trainCrossingLevers[0].localEulerAngles.x - 60 * Time.deltaTime;
					trainCrossingLevers[0].localEulerAngles = leverAngles;
					leverAngles = trainCrossingLevers[1].localEulerAngles;
					leverAngles.x = trainCrossingLevers[1].localEulerAngles.x - 60 * Time.deltaTime;
					trainCrossingLevers[1].localEulerAngles = leverAngles;
				}
				else{
					enabled = false;
					// Bell rings until the levers are fully up.
					audio.Stop();
				}
			}
		}
	}
	
	void OnTriggerEnter(Collider collider){ //trigger the signal to go down
		if(collider.tag == (closeTag)){
			audio.Play();
			down = true;
			enabled = true;
			for( int x = 0; x < lights.Length; x++ ) { 
	 			lights[x].particleSystem.renderer.enabled = true;
	 		}
		}
	}

	void OnTriggerExit(Collider collider){ //trigger the signal to go up
		if(collider.tag == (closeTag)){			
			down = false;
			enabled = true;
			for( int x = 0; x < lights.Length; x++ ) { 
	 			lights[x].particleSystem.renderer.enabled = false;
	 		}
		}
	}
}
