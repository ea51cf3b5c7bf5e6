   /*
    * Drives a physics mine cart: each physics step applies engine thrust, a sideways shift force
    * and a roll torque, while each frame updates ground or air state, drag, pause freezing and
    * shift charges. Start waits half a second, then places the cart at the track start point and
    * records that pose, which ResetCart later uses to respawn. Shift spends one of three charges,
    * turns off the side wheel colliders and pushes the cart sideways until shiftTimer runs down in
    * Update, which restores the wheels and clears the push. Charges refill whenever a front wheel
    * touches the ground. speed, airTime, grounded and enginePower are static, so they are shared
    * across instances and readable by other classes.
    */
   using UnityEngine;
using System.Collections;

public class MineCartEngine : MonoBehaviour {
	/// <summary>
	/// Set each Update to the velocity magnitude truncated to an int, so 12.9 becomes 12.
	/// </summary>
	public static int speed;
	public static float airTime;
	public static bool grounded;
	
	/// <summary>
	/// At or above this speed on the ground, the engine force is switched off.
	/// </summary>
	public static int speedLimit = 56;
	public static float enginePower;
	/// <summary>
	/// Sideways relative force set by Shift and StartShift and cleared once shiftTimer falls to
	/// 0.08 or below.
	/// </summary>
	float xForce;
	Vector3 rollForce = Vector3.zero;
	
	LeverGears gear;
	
	GameMain gameMain;
	PlayerMain playerMain;
	Transform myTransform;
	bool engineOn = true;
	
	/// <summary>
	/// Kept true while GameMain.gamePaused holds the body kinematic; remAngVel and remVel hold the
	/// velocities to restore.
	/// </summary>
	bool imPaused;
	Vector3 remAngVel;
	Vector3 remVel;
	
	public bool shiftLocked;
	int lastShift = -2;
	/// <summary>
	/// Starts true, so air-time counting and the stuck-in-air check stay off until StartShift
	/// clears it one second after the cart starts.
	/// </summary>
	bool crashed = true;
	public float forwardPitchBoost = 1.5F;
	
	public WheelCollider leftWheel1;
	public WheelCollider leftWheel2;
	public WheelCollider rightWheel1;
	public WheelCollider rightWheel2;
	public WheelCollider leftTopWheel;
	public WheelCollider rightTopWheel;
	public WheelCollider leftGravityWheel1;
	public WheelCollider leftGravityWheel2;
	public WheelCollider rightGravityWheel1;
	public WheelCollider rightGravityWheel2;
	
	public ParticleEmitter speedParticle;
	
	public int shiftCount;
	public Transform[] axle = new Transform[2];
	public float lastPower;
	
	public Transform miner;
	bool bumpLeft;
	bool bumpRight;
	
	bool down;
	bool grabbed;
	
	float lean;
	AnimationState leanLeft;
	AnimationState leanRight;
	
	
	
	float shiftTimer;
	/// <summary>
	/// Blocks the stuck-in-air death check; it is cleared only at the end of a successful
	/// ResetCart, so the check fires at most once per respawn.
	/// </summary>
	bool resetLock = true;
	
	public Material blinkmat;
	public Renderer[] shifts;
	
	
	IEnumerator Start () {
		myTransform = transform;
		enginePower = 0;

		gameMain =(GameMain) GameObject.Find("SYSTEM").GetComponent(typeof(GameMain));
		playerMain = (PlayerMain)GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain));
		gear = (LeverGears)GameObject.Find("SYSTEM/GuiButtons/lever").GetComponent(typeof(LeverGears));
		
		shifts[0] = GameObject.Find("SYSTEM/Shift1").GetComponent<Renderer>();
		shifts[1] = GameObject.Find("SYSTEM/Shift2").GetComponent<Renderer>();
		shifts[2] = GameObject.Find("SYSTEM/Shift3").GetComponent<Renderer>();
		shiftCount = 3;
		
		axle[0] = GameObject.Find("MineCart/MineCartShape/CartWheelAxleFront").transform;
		axle[1] = GameObject.Find("MineCart/MineCartShape/CartWheelAxleBack").transform;

		// Physics setup and unlocking shifts wait half a second after the lookups.
		yield return new WaitForSeconds(0.5f);
		
		SetPhysicsLevel();
		shiftLocked = false;
		
		miner.animation["Down"].speed = 0.7f;
		miner.animation["Up"].speed = 0.7f;
		miner.animation["BumpLeft"].speed = 0.8f;
		miner.animation["BumpRight"].speed = 0.8f;
		miner.animation["LeanLeft"].speed = 0.2f;
		miner.animation["LeanRight"].speed = 0.2f;
		
		miner.animation["GrabHat"].speed = 0.8f;
		
		
		Vector3 startPoint = new Vector3();
		Quaternion startRotation = new Quaternion();
		if (!GameMain.tutorialMode && !GameMain.demoMode) {
			if (GameObject.Find("TRACK/StartPoint")){
				GameObject startPointObject = GameObject.Find("TRACK/StartPoint");
				startPoint = startPointObject.transform.position;
				startRotation = startPointObject.transform.rotation;
				
				myTransform.position = startPoint;
				myTransform.rotation = startRotation;
			}else{
				Debug.LogError("No StartPoint found, Fix please");
			}
		}
		// The spawn pose is recorded even in tutorial and demo modes, where the cart keeps its
		// scene position, so ResetCart always has a pose to return to.
		gameMain.currentLevelSettings.playerStartPoint = myTransform.position;
		gameMain.currentLevelSettings.playerSpawnRotation = myTransform.rotation;
	}
	
	void FixedUpdate () {
		// The forward force along local z is applied only while Update has engineOn set; the
		// sideways force and roll torque are applied either way.
		if (engineOn)
			rigidbody.AddRelativeForce(xForce, 0, enginePower);
		else
			rigidbody.AddRelativeForce(xForce, 0, 0);
		
		rigidbody.AddRelativeTorque(rollForce);
	}
	
	void Update () {

		speed = (int)rigidbody.velocity.magnitude;
		
		// ON GROUND
		if (leftGravityWheel1.isGrounded 
		|| rightGravityWheel1.isGrounded 
		|| leftGravityWheel2.isGrounded 
		|| rightGravityWheel2.isGrounded) {
			
			
			grounded = true;
			airTime = 0						;
			rigidbody.angularDrag = 0.5F;
			if(speed < speedLimit){
				engineOn = true;
				rigidbody.drag = 0.05F;
			}else{
				engineOn = false;
				
				// When over the limit with negative power, drag grows with braking, so enginePower
				// -20 gives drag 2; zero or positive power leaves drag as it was.
				if(!(enginePower >= 0) && speed > speedLimit){
					rigidbody.drag = enginePower/-10;
				}
			}
			
			if(GameMain.detailSetting > 2){
				// Axles spin backward only when power is below -1, and only above detail level 2;
				// the back axle copies the front's rotation.
				if (enginePower >= -1){
					axle[0].Rotate(new Vector3(-speed*50*Time.deltaTime, 0, 0));
				}else{
					axle[0].Rotate(new Vector3(speed*50*Time.deltaTime, 0, 0));
				}
				axle[1].localRotation = axle[0].localRotation;
			}
			
		// IN AIR	
		}else{
			grounded = false;
			engineOn = false;
			
			rigidbody.angularDrag = 2.0F;
			rigidbody.drag = 0.05F;
			
			if(!imPaused && !crashed){
				
				airTime += Time.deltaTime;
				
				if(GameMain.detailSetting > 2){
					// Spin slows as airTime grows: after one second the rate per unit of speed is
					// 25 instead of 50.
					axle[0].Rotate(new Vector3(-speed*(50/(airTime+1))*Time.deltaTime, 0, 0));
					axle[1].localRotation = axle[0].localRotation;
				}
				
				// speed is an int, so this means a standstill; a cart stuck off the ground for
				// more than 1.5 seconds counts as a death.
				if(speed < 0.001f && airTime > 1.5f && !resetLock && !GameMain.playerDead){
					airTime = 0;
					resetLock = true;
					PlayerDead();
				}
			}
		}
	
		
		// Velocities are saved once, when the pause begins, and restored when it ends, because
		// making the body kinematic stops it.
		if(GameMain.gamePaused){
			if(!imPaused){
				imPaused = true;
				remAngVel = rigidbody.angularVelocity;
				remVel = rigidbody.velocity;
				rigidbody.isKinematic = true;
			}
		}else if(imPaused && !GameMain.gamePaused){
			imPaused = false;
			rigidbody.isKinematic = false;
			rigidbody.angularVelocity = remAngVel;
			rigidbody.velocity = remVel;
		}
	
	
		// CountShifts plays no sound for three charges, so this per-frame refill is silent.
		if(rightWheel1.isGrounded || leftWheel1.isGrounded){
			shiftLocked = false;
			shiftCount = 3;
			CountShifts ();
			
			bumpLeft = false;
			bumpRight = false;
		}
			
		
	
		if (shiftTimer >= 0){
			shiftTimer -= Time.deltaTime;
			
			// This block repeats every frame until the timer goes negative; top wheels come back
			// only at physics level 0, matching SetPhysicsLevel.
			if(shiftTimer <= 0.08F){			
				rightWheel1.enabled = true;
				rightWheel2.enabled = true;
				leftWheel1.enabled = true;
				leftWheel2.enabled = true;
				
				if(playerMain.currentPlayer.playerSystemSettings.physicsLevel == 0){
					leftTopWheel.enabled = true;
					rightTopWheel.enabled = true;
				}
				
				xForce = 0;
			}
		}else if(GameMain.demoMode || GameMain.tutorialMode){
			shiftLocked = false;
		}
		
		// particles
		if(speedParticle){
			if(speed >= 65){
				speedParticle.emit = true;
				speedParticle.renderer.enabled = true;
			}else{
				speedParticle.emit = false;
				speedParticle.renderer.enabled = false;
			}
		
		}
		
		
		// The gear lever is redrawn only when enginePower has changed since the last frame.
		if(lastPower != enginePower){
			lastPower = enginePower;
			gear.Gear();
		}
		
	}
	
	public void EnginePower(string power) {
		// For example, "8_th" becomes 8; if parsing fails, TryParse leaves pwr at 0, which stops
		// the engine.
		power = power.Replace("_th", "");
		float pwr;
		float.TryParse(power, out pwr);
		if(GameMain.booster && pwr >= 6){
			pwr = 30;
		}
		enginePower = pwr;
	}
	
	public void Roll(Vector3 rolldir) {
		// Pitch is scaled by airControl and forwardPitchBoost, side roll by airControl alone; with
		// airControl 2, x = 1 gives a torque of 3.
		rollForce = new Vector3(rolldir.x * playerMain.currentPlayer.playerSystemSettings.airControl * forwardPitchBoost, 0, rolldir.z * playerMain.currentPlayer.playerSystemSettings.airControl );
		
		// A side tilt beyond 0.4 either way plays a bump animation, but only while airborne.
		if(rolldir.z > 0.4f){
			if(!grounded){
				if(!miner.animation.isPlaying){
					miner.animation.Play("BumpLeft");
				}else{
					miner.animation.CrossFade("BumpLeft",0.13F);
				}
			}
			
			
		}else if(rolldir.z < -0.4F){
			if(!grounded){
				if(!miner.animation.isPlaying){
					miner.animation.Play("BumpRight");
				}else{
					miner.animation.CrossFade("BumpRight",0.13F);
				}
			}
		}
	}
	
	/// <summary>
	/// Physics level 0 uses the top wheel colliders and caps every body's angular velocity at 4;
	/// any other level removes them and allows 7.
	/// </summary>
	public void SetPhysicsLevel(){
		if(playerMain.currentPlayer.playerSystemSettings.physicsLevel == 0){
			rightTopWheel.collider.enabled = true;
			leftTopWheel.collider.enabled = true;
			Physics.maxAngularVelocity = 4;
		}else{
			rightTopWheel.collider.enabled = false;
			leftTopWheel.collider.enabled = false;
			Physics.maxAngularVelocity = 7;
		}
	}
	
	
	
	
	/// <summary>
	/// Locks at once; only front wheel contact in Update, demo or tutorial mode, or ResetCart
	/// unlocks it. lastShift keeps the unflipped direction, and only -1 and 1 choose an animation.
	/// </summary>
	public void Shift(int shiftDir) {
		if(!shiftLocked){
			shiftLocked = true;
			lastShift = shiftDir;
			
			if(GameMain.chaseMode){
				shiftDir *= -1;
			}
			
			string anime = null;
			
			if(shiftDir == -1){
				anime = "LookLeft";
				bumpRight = false;
				bumpLeft = true;
			}else if(shiftDir == 1){
				anime = "LookRight";
				bumpRight = true;
				bumpLeft = false;
			}
			
			if(!miner.animation.isPlaying && !down){
				miner.animation.Play(anime);
			}else{
				miner.animation.CrossFade(anime,0.13F);
			}
			
			int forwardForce = 0;
			
			//---
			if(shiftCount > 0){
				shiftLocked = true;
				
				forwardForce = 0;
				
				shiftCount --;
				
				// forward force
				forwardForce = (int)(speed - -40F);
				forwardForce = Mathf.Clamp(forwardForce, 60, 110);
				
				// disable inner wheels
				rightWheel1.enabled = false;
				rightWheel2.enabled = false;
				leftWheel1.enabled = false;
				leftWheel2.enabled = false;
					
				leftTopWheel.enabled = false;
				rightTopWheel.enabled = false;
				
				shiftTimer = 0.29F;
				
				// At high speed, the wheels stay off for a shorter time.
				if(speed >=60){
					shiftTimer = 0.24F;
				}
				
				CountShifts();
			}
			
			xForce = shiftDir * forwardForce;
		}
				
	}
	
	/// <summary>
	/// Lights one lamp per remaining charge; counts 0–2 also play a sound, and any other value
	/// changes nothing.
	/// </summary>
	public void CountShifts() {
			// count shifts
			switch(shiftCount){
				case 0:
					shifts[2].enabled = false;
					shifts[1].enabled = false;
					shifts[0].enabled = false;
					
					SoundFX.io(6,1F);
				break;
				case 1:
					shifts[2].enabled = false;
					shifts[1].enabled = false;
					shifts[0].enabled = true;
					
					SoundFX.io(5,1F);
				break;
				case 2:
					shifts[2].enabled = false;
					shifts[1].enabled = true;
					shifts[0].enabled = true;
					
					SoundFX.io(4,1F);
				break;
				case 3:
					shifts[2].enabled = true;
					shifts[1].enabled = true;
					shifts[0].enabled = true;
					
				break;
			}
	}
	
	/// <summary>
	/// Unpauses, pushes the cart sideways by 35 for half a second with the side wheels on, and
	/// clears crashed one second later.
	/// </summary>
	public IEnumerator StartShift() {
		Input.ResetInputAxes();
		
		GameMain.gamePaused = false;
		xForce = 35;
		
		shiftTimer = 0.5F;
		
		rightWheel1.enabled = true;
		rightWheel2.enabled = true;
		leftWheel1.enabled = true;
		leftWheel2.enabled = true;
		
		Controller.accEnabled = playerMain.currentPlayer.playerSystemSettings.useAccelerometer;
		
		yield return new WaitForSeconds(1);
		
		crashed = false;
	}
		
	
	//---------------------------------------------
	// COLLISION
	//---------------------------------------------
	
		
	void OnCollisionEnter(Collision collision) {
		
		if(collision.contacts.Length != 0){
			
			// A hit on the body collider kills the cart unless the other collider is tagged
			// Stopper; other colliders react only to impacts above 12.
			if(collision.contacts[0].thisCollider.transform.name == "MineCartShape"){
				
				if(collision.contacts[0].otherCollider.transform.tag != "Stopper")
					PlayerDead();
					
			}else if(collision.relativeVelocity.magnitude > 12){
				
				if(airTime > 0.3f){
					// Volume scales with impact, so an impact of 20 plays at 0.4.
					SoundFX.io(15,collision.relativeVelocity.magnitude*0.02f);
					
					if(collision.relativeVelocity.magnitude > 15){
						if(!miner.animation.isPlaying){
							miner.animation.Play("BumpDown");
							down = false;
						}else{
							miner.animation.CrossFade("BumpDown",0.13F);
							down = false;
						}
					}
				}else if(collision.relativeVelocity.magnitude > 20) {
					
					// Pending shift bumps take priority; a hit above 95 plays GrabHat once until
					// the next Down, and a hit above 56 toggles between Down and Up.
					if(bumpLeft){
						bumpLeft = false;
						down = false;
						if(!miner.animation.isPlaying){
							miner.animation.Play("BumpLeft");
						}else{
							miner.animation.CrossFade("BumpLeft",0.13F);
						}
					}else if(bumpRight){
						bumpRight = false;
						down = false;
						if(!miner.animation.isPlaying){
							miner.animation.Play("BumpRight");
						}else{
							miner.animation.CrossFade("BumpRight",0.13F);
						}
					}else if(collision.relativeVelocity.magnitude > 95 && !down && !grabbed){
						if(!miner.animation.isPlaying){
							miner.animation.Play("GrabHat");
							grabbed = true;
						}
					}else if(collision.relativeVelocity.magnitude > 56){
						if(!miner.animation.isPlaying){
							if(down){
								miner.animation.Play("Up");
								down = false;
							}else{
								miner.animation.Play("Down");
								down = true;
								grabbed = false;
							}
						}else if(down){
							miner.animation.CrossFade("Up");
							down = false;
						}
					}
				}
			}
		}
	}
	
	public void PlayerDead() {
		// Setting crashed stops air-time counting until StartShift runs again.
		crashed = true;
		gameMain.PlayerDead();
		miner.animation.Play("BumpDown");
	}
	
	public IEnumerator ResetCart(int wait) {
		// Disabling the component stops Update and FixedUpdate, and making the body kinematic
		// freezes the cart during the wait.
		enabled = false;
		((Controller)GameObject.Find("SYSTEM").GetComponent(typeof(Controller))).SwitchCam(1, false);
		rigidbody.isKinematic = true;
		speed = 0;
		rollForce = Vector3.zero;
		remVel = Vector3.zero;
		remAngVel = Vector3.zero;
		yield return new WaitForSeconds(wait);
		
		((FollowCam)GameObject.Find("CartCam1").GetComponent(typeof(FollowCam))).RestoreCam();
		// A respawn happens only outside demo mode and while the two life counts add up to zero or
		// more; otherwise the cart stays frozen and disabled.
		if(!GameMain.demoMode && playerMain.currentPlayer.lifes + playerMain.currentLevel.lifes >= 0){
			rigidbody.isKinematic = true;
			myTransform.position = gameMain.currentLevelSettings.playerStartPoint;
			// Spawns half a unit above the recorded point.
			myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y+0.5F, myTransform.position.z);
			myTransform.rotation = gameMain.currentLevelSettings.playerSpawnRotation;
			rigidbody.drag = 0.05F;
			xForce = 0;
			shiftLocked = false;
			crashed = false;
			enginePower = 0;
			
			shiftCount = 3;
			enabled = true;
			
			((Controller)GameObject.Find("SYSTEM").GetComponent(typeof(Controller))).SwitchCam(PlayerMain.Instance.currentPlayer.playerSystemSettings.preferedCamPos, false);
			rigidbody.isKinematic = false;
			// Started after the body is dynamic again, so the sideways push acts on it.
			StartCoroutine(StartShift());
			
			yield return new WaitForSeconds(0.5F);
			((FadeInOut)GameObject.Find("SYSTEM/CamPositioner/Main Camera/ScreenFader").GetComponent(typeof(FadeInOut))).FadeIn(1);
		
			GameMain.mainTimer = gameMain.currentLevelSettings.checkpointTime;
			GameMain.playerDead = false;
			yield return new WaitForSeconds(1);
			// Re-arms the stuck-in-air check about 1.5 seconds after the respawn.
			resetLock = false;
		}
	}
}
