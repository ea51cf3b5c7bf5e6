using UnityEngine;
using Xunit;

// Scene effects that scenes place and that run by themselves.
public class EffectsTests
{
	static float Alpha(Component c) { return c.renderer.material.color.a; }

	// The screen fader (with its joined overlay), a fading object, one that fades and comes back,
	// and an object with a kill timer.
	[Fact]
	public void FadersFadeInOutAndHalf_ObjectsFadeAwayOrBack_KillTimerEnds()
	{
		World.New();
		var fader = World.Add<FadeInOut>("Fader");
		fader.gameObject.AddComponent<MeshRenderer>();
		fader.transform.localPosition = new Vector3(0f, 5f, 1f);
		fader.joined = World.Make("Overlay", typeof(MeshRenderer)).transform;
		var gone = World.Add<ObjectFadeTransparent>("Gone");
		gone.gameObject.AddComponent<MeshRenderer>();
		gone.direction = true;
		var back = World.Add<ObjectFadeTransparent>("Back");
		back.gameObject.AddComponent<MeshRenderer>();
		back.back = true;
		World.Add<KillTimer>("Spark").time = 1f;
		Host.Step();
		Assert.Equal(new Vector3(0f, 0f, 1f), fader.transform.localPosition);
		Assert.False(fader.enabled);

		fader.FadeOut(1f);
		Host.Run(0.5f);
		Assert.InRange(Alpha(fader), 0.4f, 0.6f);
		Assert.Equal(Alpha(fader), Alpha(fader.joined));
		Assert.InRange(Alpha(gone), 0.6f, 0.95f);
		Assert.InRange(Alpha(back), 0.05f, 0.4f);
		Host.Run(0.6f);
		Assert.Equal(1f, Alpha(fader));
		Assert.False(fader.enabled);
		Assert.False(GameObject.Find("Spark"));
		fader.FadeIn(0.5f);
		Host.Run(0.6f);
		Assert.False(fader.renderer.enabled);
		Assert.Equal(0f, Alpha(fader.joined));
		fader.Half(true);
		Assert.True(fader.renderer.enabled);
		Assert.Equal(0.5f, Alpha(fader));

		Assert.True(Host.RunUntil(() => !gone, 1f));
		Assert.Equal(1f, Alpha(back));
		Assert.True(back.direction && back.running);
		Assert.True(Host.RunUntil(() => !back, 3f));
	}

	// A button wobbles with its sound and springs back to its rest scale and place; the sound
	// player follows slow motion; a delayed sound plays on time.
	[Fact]
	public void ButtonWobblesWithItsSoundAndSpringsBack_SoundsPlay()
	{
		World.New();
		var sound = World.Add<SoundFX>("SoundFX");
		sound.soundList = new AudioClip[20];
		for (int i = 0; i < 20; i++) sound.soundList[i] = new AudioClip { length = 0.3f };
		GameObject button = World.Make("Button", typeof(BoxCollider), typeof(ButtonTouchAnimation));
		button.transform.localScale = Vector3.one * 2f;
		var wobble = button.GetComponent<ButtonTouchAnimation>();
		wobble.popPosOffset = new Vector3(0f, 0.1f, 0f);
		wobble.uses = 1;
		wobble.enabled = false;
		var later = World.Add<tempPlaySound>("Later");
		later.hold = 0.5f;
		later.audio.clip = new AudioClip { length = 2f };
		Host.Step();
		Assert.False(sound.enabled);

		wobble.Wobble();
		Assert.True(sound.audio.isPlaying);
		Assert.Equal(new Vector3(0f, 0.1f, 0f), button.transform.localPosition);
		Assert.False(button.collider.enabled);
		Time.timeScale = 0.5f;
		Host.Run(0.2f);
		Assert.NotEqual(2f, button.transform.localScale.x);
		Assert.Equal(0.5f, sound.audio.pitch);
		Assert.False(later.audio.isPlaying);
		Time.timeScale = 1f;
		Host.Run(0.5f);
		Assert.Equal(Vector3.one * 2f, button.transform.localScale);
		Assert.Equal(Vector3.zero, button.transform.localPosition);
		Assert.False(wobble.enabled);
		Assert.True(later.audio.isPlaying);
		SoundFX.io(3, 1f, false);
		Assert.Equal(1f, sound.audio.pitch);
		Assert.False(sound.enabled);
	}

	// A sprite sheet steps cell by cell and hides after one run; a background scrolls only while
	// visible and when the detail setting allows it.
	[Fact]
	public void SpriteSheetPlaysOnce_BackgroundScrollsWhileVisible()
	{
		World.New();
		var sheet = World.Add<AnimateTextureXY2>("Sheet");
		sheet.gameObject.AddComponent<MeshRenderer>();
		sheet.framesX = 2; sheet.framesY = 2; sheet.freq = 0.1f; sheet.triggerOnce = true;
		var sky = World.Add<AnimateScrollBackground>("Sky");
		sky.gameObject.AddComponent<MeshRenderer>();
		sky.scrollSpeed = 0.5f; sky.scrollX = true; sky.scrollAtDetail = 2;
		Host.Step();
		Host.Step();
		Assert.Equal(new Vector2(0f, 0.5f), sheet.renderer.material.mainTextureOffset);
		Host.Run(0.11f);
		Assert.Equal(new Vector2(0.5f, 0.5f), sheet.renderer.material.mainTextureOffset);
		Host.Run(0.1f);
		Assert.Equal(new Vector2(0f, 0f), sheet.renderer.material.mainTextureOffset);
		Host.Run(0.4f);
		Assert.Equal(new Vector2(0.5f, 0f), sheet.renderer.material.mainTextureOffset);
		Assert.False(sheet.running);
		Assert.False(sheet.renderer.enabled);

		Host.Run(1f);
		Assert.Equal(0f, sky.renderer.material.GetTextureOffset("_MainTex").x);
		// A camera comes that sees the sky, then turns away from it, then back.
		sky.transform.position = new Vector3(0f, 0f, 10f);
		Camera cam = World.Cam();
		Host.Run(1f);
		Assert.InRange(sky.renderer.material.GetTextureOffset("_MainTex").x, 0.45f, 0.55f);
		cam.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		Host.Run(1f);
		Assert.InRange(sky.renderer.material.GetTextureOffset("_MainTex").x, 0.45f, 0.55f);
		Assert.False(sky.enabled || sky.renderer.isVisible);
		GameMain.detailSetting = 1;
		cam.transform.rotation = Quaternion.identity;
		Host.Step();
		Assert.True(sky.renderer.isVisible);
		Assert.False(sky.enabled);
	}

	// A row of copies follows a drag that starts on it and, let go, snaps its nearest copy to the
	// middle.
	[Fact]
	public void ScrollerDragsItsRowAndSnapsTheNearestToTheMiddle()
	{
		World.New();
		Camera cam = World.Cam();
		cam.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		var row = World.Add<TransformScroller>("Row");
		row.transform.position = new Vector3(5f, 0f, 0f);
		row.direction = ScrollDirection.Vertical;
		row.scrollSize = new Vector2(4f, 1f);
		row.transformList = new Transform[3];
		for (int i = 0; i < 3; i++) row.transformList[i] = World.Prefab("Item" + i).transform;
		Host.Step();
		Assert.Equal(-4f, row.TransformInstance("Item2").position.z);

		Input.SetMouse(cam.WorldToScreenPoint(row.transform.position), true);
		Input.SetAxis("Mouse Y", 0.5f);
		Host.Run(0.1f);
		Input.SetAxis("Mouse Y", 0f);
		Input.SetMouse(Input.mousePosition, false);
		Host.Step();
		Assert.Equal(0.4f, row.TransformInstance(1).position.z, 3);
		Host.Run(0.2f);
		Assert.Equal(0f, row.TransformInstance(1).position.z, 4);
		Assert.Equal(2f, row.TransformInstance(0).position.z, 4);
	}

	// GUI items placed by the screen's edges and ratio, and the camera letterboxed to a ratio.
	[Fact]
	public void ItemsFollowTheScreenRatioAndTheCameraKeepsItsAspect()
	{
		World.New();
		World.Add<PlayerMain>("SYSTEM");
		Camera cam = World.Cam("SYSTEM/CamPositioner/Main Camera");
		cam.transform.position = new Vector3(0f, 0f, 3f);
		var edge = World.Add<ScreenGuiPos>("Edge");
		edge.offset = 0.2f;
		var ratio = World.Add<ScreenRatioItem>("Ratio");
		ratio.zPos = new[] { 1f, 2f, 3f, 4f, 5f };
		ratio.target = World.Make("Ratio/Target").transform;
		var aspect = World.Add<SetAspectRatio>("SYSTEM/CamPositioner/Main Camera");
		aspect.backgroundCam = World.Add<Camera>("Background");
		Host.Run(0.3f);
		Assert.Equal(3.2f, edge.transform.position.z, 4);
		Assert.Equal(5f, ratio.target.localPosition.z);
		Assert.False(ratio.enabled);

		aspect.SetCamera(1.5f);
		Assert.Equal(0.078125f, cam.rect.x, 4);
		Assert.Equal(0.84375f, cam.rect.width, 4);
		aspect.SetCamera(1280f / 720f);
		Assert.Equal(new Rect(0f, 0f, 1f, 1f), cam.rect);
		Host.Step();
		Assert.False(aspect.backgroundCam);
	}

	// The cart's rail sound takes its clip from the speed, its volume from the speed and the
	// sound setting, its pitch from the time scale, and the wind in a long jump.
	[Fact]
	public void CartSoundPicksTheClipBySpeedAndWindInTheAir()
	{
		World.New();
		var cs = World.Add<CartSound>("MineCart");
		cs.railsSpeed1 = new AudioClip(); cs.railsSpeed2 = new AudioClip(); cs.railsSpeed3 = new AudioClip(); cs.wind = new AudioClip();
		foreach (AudioClip c in new[] { cs.railsSpeed1, cs.railsSpeed2, cs.railsSpeed3, cs.wind }) c.length = 10f;
		cs.speedVolRatio = 100f;
		cs.audio.volume = 0f;
		SoundFX.soundfxVol = 1f;
		MineCartEngine.grounded = true;
		MineCartEngine.speed = 47;
		Host.Run(0.2f);
		Assert.Same(cs.railsSpeed2, cs.audio.clip);
		Assert.True(cs.audio.isPlaying);
		Assert.InRange(cs.audio.volume, 0.15f, 0.25f);
		MineCartEngine.speed = 25;
		Time.timeScale = 0.5f;
		Host.Step();
		Assert.Same(cs.railsSpeed1, cs.audio.clip);
		Assert.Equal(0.5f, cs.audio.pitch);
		MineCartEngine.speed = 60;
		Host.Step();
		Assert.Same(cs.railsSpeed3, cs.audio.clip);
		MineCartEngine.grounded = false;
		MineCartEngine.airTime = 0.7f;
		Host.Step();
		Assert.Same(cs.wind, cs.audio.clip);
		MineCartEngine.grounded = true;
		Host.Step();
		Assert.Same(cs.railsSpeed3, cs.audio.clip);
		// A short hop fades the sound out, down to silence; landed, it rises again from there.
		Time.timeScale = 1f;
		MineCartEngine.grounded = false;
		MineCartEngine.airTime = 0.2f;
		Host.Run(3f);
		MineCartEngine.grounded = true;
		Host.Run(0.2f);
		Assert.InRange(cs.audio.volume, 0.15f, 0.25f);
	}

	// Small effects a level places: the tilt-driven rotator, the controller monitor, a random
	// miner face, touch particles, the direction check, spinning logs, the skybox switch zone read
	// by the cart's trigger, and detail that goes below the quality's level.
	[Fact]
	public void LevelEffectsRunOnTheirOwn()
	{
		World.New();
		World.Make("SYSTEM/FXCam/GoldParticleSingle");
		World.Make("SYSTEM/FXCam/GoldParticleMultiple");
		World.Make("Directional light");
		Camera[] cams = { World.Add<Camera>("CartCam1"), World.Add<Camera>("CartCam2"), World.Add<Camera>("CartCam3") };
		var trigger = World.Add<MineCartTrigger>("MineCart");
		var tilt = World.Add<TorqueCaller>("Tilt");
		var monitor = World.Add<Monitor>("Monitor");
		Mesh[] faces = { new Mesh { name = "Smile" }, new Mesh { name = "Frown" } };
		var face = World.Add<MinerFace>("Miner");
		face.gameObject.AddComponent<MeshFilter>();
		face.face = faces;
		var touch = World.Add<TouchPointParticle>("Finger");
		touch.touchParticle = World.Prefab("Sparkle").transform;
		var check = World.Add<DirectionCheck>("Turn45");
		check.gameObject.AddComponent<MeshRenderer>();
		var glog = World.Add<Glog_Rotate>("Glog");
		glog.input = 1f; glog.speed = 3f; glog.targetSpeed = 1f;
		var trap = World.Add<Glog_RotateTrap>("TrapGlog");
		trap.speed = 2f;
		GameMain.detailSetting = 2;
		GameObject low = World.Make("Bushes", typeof(SetDetails)), high = World.Make("Rocks", typeof(SetDetails));
		high.GetComponent<SetDetails>().myDetail = 1;
		Input.SetAcceleration(new Vector3(0.5f, 0.5f, 0f));
		Controller.accEnabled = false;
		Host.Step();
		Assert.True(Vector3.Distance(new Vector3(45f, 0f, 45f), tilt.transform.localEulerAngles) < 1e-3f);
		Assert.False(monitor.accEnabled);
		Assert.Contains(face.GetComponent<MeshFilter>().sharedMesh, faces);
		Assert.False(trap.enabled);

		Collider rail = World.Add<BoxCollider>("Rail");
		touch.SendMessage("OnTriggerEnter", rail);
		Assert.False(GameObject.Find("Sparkle(Clone)"));
		Host.Run(0.3f);
		touch.SendMessage("OnTriggerEnter", rail);
		Assert.True(GameObject.Find("Sparkle(Clone)"));
		check.SendMessage("OnTriggerEnter", World.Add<BoxCollider>("Track/Turn90"));
		Assert.Equal(Color.red, check.renderer.material.color);
		check.SendMessage("OnTriggerEnter", World.Add<BoxCollider>("Track/Turn45"));
		Assert.Equal(Color.green, check.renderer.material.color);
		Host.Run(1.1f);
		Assert.Equal(Color.white, check.renderer.material.color);
		Assert.Equal(1f, glog.speed, 1);
		Assert.NotEqual(0f, glog.transform.eulerAngles.y);
		trap.enabled = true;
		Host.Step();
		Assert.Equal(2f, trap.transform.eulerAngles.y, 3);
		Assert.False(low);
		Assert.True(high);

		var sky = World.Zone("SkyZone", "SkyBoxSwitch", typeof(SkyBoxSwitch)).GetComponent<SkyBoxSwitch>();
		sky.setBackgroundColor = true;
		sky.backgroundColor = Color.yellow;
		sky.newSkybox = new Material { name = "Night" };
		trigger.SendMessage("OnTriggerEnter", sky.collider);
		foreach (Camera c in cams) Assert.Equal(CameraClearFlags.SolidColor, c.clearFlags);
		Assert.Equal(Color.yellow, cams[2].backgroundColor);
		Assert.Same(sky.newSkybox, RenderSettings.skybox);
		sky.skyBoxOn = true;
		trigger.SendMessage("OnTriggerEnter", sky.collider);
		Assert.Equal(CameraClearFlags.Skybox, cams[0].clearFlags);
	}
}
