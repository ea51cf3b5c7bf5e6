/*
 * Runs the slide-in radio remote: it lowers itself into view while the game is paused, turns
 * touches or clicks on its buttons into track and volume changes on the cart radio, and rises back
 * out and destroys itself when closed. Start must run first, because it caches the camera, radio,
 * audio source, player data and the three text meshes that Update and UpdatePannel write to every
 * frame. The slide and direction flags form a small state machine: sliding down, idle with input
 * polling, then sliding up.
 */
using UnityEngine;

[System.Serializable]
public class RadioRemote : MonoBehaviour {
	
	private Transform myTransform;
	
	/// <summary>
	/// Together with down and up, slide picks the Update branch: slide with down lowers the remote,
	/// slide with up raises it, and with slide cleared the remote polls input.
	/// </summary>
	private int myOpacity;
	private Camera cam;
	private GameObject hitObject;
	private Vector2 hit;
	/// <summary>
	/// Input is polled only after capTimer passes capTime, which rate-limits presses: about 0.2 s
	/// after a hit button and 0.1 s after a miss.
	/// </summary>
	private float capTimer;
	private float capTime;
	public bool enableMouse;
	
	private bool slide = true;
	public Vector3 startPosition;
	public float showPosition;
	private bool up;
	private bool down = true;
	
	private GameMain gameMain;
	private Radio radio;
	private AudioSource radioAudio;
	private PlayerMain playerMain;
	
	private int selectedTrack;
	
	//visible text
	private TextMesh trackText;
	private TextMesh trackTime;
	private TextMesh volValue;
	private string radioValueText;

	public virtual void Start ()
	{
		myTransform = transform;
		myTransform.position = startPosition;
		cam = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
		gameMain = (GameMain)GameObject.Find("SYSTEM").GetComponent(typeof(GameMain));
		radio = (Radio)GameObject.Find("MineCart/CartRadio").GetComponent(typeof(Radio));
		radioAudio = (AudioSource)radio.GetComponent(typeof(AudioSource));
		playerMain = (PlayerMain)GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain));
		trackText = (TextMesh)GameObject.Find("TrackText").GetComponent(typeof(TextMesh));
		trackTime = (TextMesh)GameObject.Find("TrackTime").GetComponent(typeof(TextMesh));
		volValue = (TextMesh)GameObject.Find("VolumeValue").GetComponent(typeof(TextMesh));
		// The "Radio OFF" label only fills an empty mesh; Update replaces it on its first frame.
		if (string.IsNullOrEmpty(trackText.text))
			trackText.text = "Radio OFF";
		//slide
		slide = true;
		((GuiPointer)GameObject.Find("SYSTEM").GetComponent(typeof(GuiPointer))).enabled = true;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		// Moves down at 0.5 units per second and clamps at showPosition; it then flips to up, so
		// the next slide raises the remote.
		if (slide && down) {
			//slide the remote down
			GameMain.gamePaused = true;
			Vector3 position = myTransform.position;
			position.y = position.y - 0.5f*Time.deltaTime;
			myTransform.position = position;
			if (myTransform.position.y < showPosition) {
				position = myTransform.position;
				position.y = showPosition;
				myTransform.position = position;
				down = false;
				up = true;
				slide = false;
				((GuiPointer)GameObject.Find("SYSTEM").GetComponent(typeof(GuiPointer))).enabled = true;
			}
		} else if (slide && up) {
			//slide the remote up
			GameMain.gamePaused = true;
			Vector3 position = myTransform.position;
			position.y = position.y + 1*Time.deltaTime;
			myTransform.position = position;
			// At startPosition the game resumes and the remote object is destroyed.
			if (myTransform.position.y > startPosition.y) {
				position = myTransform.position;
				position.y = startPosition.y;
				myTransform.position = position;
				down = true;
				up = false;
				slide = false;
				GameMain.gamePaused = false;
				Destroy(this.gameObject);
			}
		} else if ((Input.touchCount > 0 || enableMouse || Input.GetButtonDown("Submit"))) {
			// get user input
			capTimer += Time.deltaTime;
			// capTime starts at 0, so the first frame with input fires at once; a hit raises the
			// next wait to 0.2 s in UpdatePannel.
			if (capTimer > capTime) {
				capTimer = 0;
				capTime = 0.1f;
				
				hitObject = Interface.ObjectFromHit();
				if (hitObject)
					UpdatePannel(hitObject.name);
			}
		} else if (Input.GetKey("escape")|| Input.GetButtonUp("Cancel")) { //get user input
			slide = true;
			up = true;
		}
		
		//display the info of the current track
		if (radioAudio.isPlaying) {
			trackTime.text = gameMain.SecondsToDisplayTime(radio.songTime);	
			//display name of current track
			string clipName = string.Empty + radio.clip;
			// The track name is the clip's string form with the type suffix removed and
			// underscores turned into spaces.
			trackText.text = clipName.Replace("(UnityEngine.AudioClip)",string.Empty);	
			trackText.text = trackText.text.Replace("_"," ");
		} else {
			trackTime.text = string.Empty;
			trackText.text = "Searching station";	
		}
		//display volume
		volValue.text = string.Empty + Mathf.Round(radio.audio.volume*10);
	}

	public virtual void UpdatePannel (string inputName)
	{
		// Any call, even for an unrecognized name, sets the 0.2 s wait before the next poll.
		capTime = 0.2f;
		if (inputName == "NextOption") {
			radio.NewSong(0);
			if (!radioAudio.isPlaying)
				radio.NewSong(0);
		} else if (inputName == "BackOption") {
			radio.NewSong(0);
			if (!radio.playAllways)
				radio.NewSong(0);
		} else if (inputName == "PlusOption") {
			// Volume moves in 0.1 steps, which Unity's audio source keeps within 0 to 1.
			if (radio.audio.volume < 1)
				radio.audio.volume += 0.1f;
		} else if (inputName == "MinusOption") {
			if (radio.audio.volume > 0)
				radio.audio.volume -= 0.1f;
		} else if (inputName == "EscapeOption") {
			// up is already true after the slide-down, so this starts the slide back up.
			slide = true;
			GameMain.gamePaused = false;
		}
		
		// The volume is saved to the player settings; below 0.1 the radio is stopped, otherwise it
		// is restarted if disabled.
		playerMain.currentPlayer.playerSystemSettings.musicVolume = radio.audio.volume;
		if (radio.audio.volume < 0.1f)
			radio.StopRadio();
		else if (!radio.enabled)
			radio.StartRadio();
		
		//show track
		string clipName = string.Empty + radio.clip;
		clipName = clipName.Replace("RadioStatic",string.Empty);
		trackText.text = clipName.Replace("(UnityEngine.AudioClip)",string.Empty);
	}

}
