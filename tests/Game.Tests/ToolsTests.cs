/*
 * These tests build level-design tools as the editor would. Each one places objects with World,
 * sets the public fields an inspector would set, and then runs Start and Update through Host.
 * Afterwards the test checks the scene changes the tool made and that the tool turned itself off
 * or removed itself. Host.MakePrefab turns a built object into the source that a tool
 * instantiates. Setting Application.isPlaying to false covers the editor-time path.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Level-design tools, run here from their Update/Start as the editor would run them.
public class ToolsTests
{
	[Fact]
	public void TrackBuilderSnapsTheChosenPieceToThisPiecesAdirOrBehindToItsBdir()
	{
		World.New();
		GameObject piece = World.Make("Turn");
		// The chosen piece's Bdir and Adir are 10 units apart along its local z axis.
		World.Make("Turn/Bdir").transform.localPosition = new Vector3(0f, 0f, -2f);
		World.Make("Turn/Adir").transform.localPosition = new Vector3(0f, 0f, 8f);
		Host.MakePrefab(piece);
		var builder = World.Add<TrackBuilderScript>("Track");
		// Worked example: Track sits at (5,0,0) with no rotation, so its Adir is at (5,1,10). With
		// a yaw of 90 degrees, Adir faces (1,0,0). The clone's Bdir should therefore land at
		// (5,1,10) and its Adir at (15,1,10).
		builder.transform.position = new Vector3(5f, 0f, 0f);
		Transform adir = World.Make("Track/Adir").transform;
		adir.localPosition = new Vector3(0f, 1f, 10f);
		adir.localRotation = Quaternion.Euler(0f, 90f, 0f);
		// Only slot 6 is filled, and choosing trackType.turn90 is expected to take that slot.
		builder.tracks = new Transform[] { null, null, null, null, null, null, piece.transform };
		builder.forwards = trackType.turn90;
		Host.Step();

		Transform built = GameObject.Find("Turn(Clone)").transform;
		Assert.Null(built.parent);
		Assert.Equal(built, built.Find("Bdir").parent);
		Assert.True(Vector3.Distance(built.Find("Bdir").position, adir.position) < 1e-4f);
		Assert.True(Vector3.Distance(built.Find("Adir").position, adir.position + adir.forward * 10f) < 1e-4f);
		// After one build, the direction resets to choose and the builder disables itself.
		Assert.Equal(trackType.choose, builder.forwards);
		Assert.False(builder.enabled);
		Host.Run(0.3f);
		Assert.True(World.Logged("RunTime"));

		// Backwards, the chosen piece's Adir goes on this piece's Bdir.
		built.name = "Turn1";
		Transform bdir = World.Make("Track/Bdir").transform;
		bdir.localPosition = new Vector3(0f, 0f, -3f);
		builder.enabled = true;
		builder.backwards = trackType.turn90;
		Host.Step();
		built = GameObject.Find("Turn(Clone)").transform;
		Assert.True(Vector3.Distance(built.Find("Adir").position, bdir.position) < 1e-4f);
		Assert.Equal(trackType.choose, builder.backwards);
	}

	[Fact]
	public void ReplaceStuffSwapsCratesWithoutParticlesForThePrefab_AndLightSwitchAppliesAtOnce()
	{
		World.New();
		GameObject prefab = World.Make("Crate");
		prefab.tag = "PickUpCrate";
		prefab.AddComponent<ParticleSystem>();
		Host.MakePrefab(prefab);
		GameObject bare = World.Make("Level/Bare");
		bare.tag = "PickUpCrate";
		// Bare has no ParticleSystem, so it is replaced by a clone of the prefab at this position.
		// Good has one and is skipped.
		bare.transform.position = new Vector3(3f, 0f, 7f);
		GameObject good = World.Make("Level/Good", typeof(ParticleSystem));
		good.tag = "PickUpCrate";
		var replace = World.Add<ReplaceStuff>("Tools");
		replace.crate = prefab.transform;
		replace.done = false;

		var light = World.Add<Light>("Directional light");
		var sw = World.Add<LightSwitch>("LightZone");
		sw.transform.rotation = Quaternion.Euler(40f, 10f, 0f);
		sw.lightColor = Color.red;
		sw.lightIntensity = 0.8f;
		sw.ambientLightColor = Color.green;
		sw.fogColor = Color.yellow;
		sw.setToWorldLight = true;
		Host.Step();

		Assert.Equal(1, replace.count);
		Assert.Equal(1, replace.skipped);
		// Unity's bool operator reports a destroyed object as false.
		Assert.False(bare);
		Assert.True(good);
		Transform fresh = World.Make("Level").transform.Find("Crate(Clone)");
		Assert.Equal(new Vector3(3f, 0f, 7f), fresh.position);
		Assert.True(replace.done);
		// In the editor the old crate goes at once too.
		Application.isPlaying = false;
		GameObject other = World.Make("Level/Other");
		other.tag = "PickUpCrate";
		replace.done = false;
		Host.Step();
		Assert.False(other);
		Assert.Equal(2, replace.count);

		// setToWorldLight applies the zone's light, ambient and fog in the same step, after which
		// the switch disables itself.
		Assert.Equal(Color.red, light.color);
		Assert.Equal(0.8f, light.intensity);
		// A dot product close to 1 allows for rounding in the copied rotation.
		Assert.True(Quaternion.Dot(sw.transform.rotation, light.transform.rotation) > 0.9999f);
		Assert.Equal(Color.green, RenderSettings.ambientLight);
		Assert.Equal(Color.yellow, RenderSettings.fogColor);
		Assert.False(sw.enabled);
	}

	[Fact]
	public void MeshCombinerMergesTheChildMeshesIntoOneWithACollider()
	{
		World.New();
		World.Make("Cave").transform.position = new Vector3(0f, 5f, 0f);
		var combiner = World.Add<MeshCombinerTooly>("Cave/Rocks");
		// Rocks sits at (1,0,0) inside a cave at y 5, and its two parts sit at z 0 and z 10.
		combiner.allowDetail = 0;
		combiner.createMeshCollider = true;
		combiner.transform.localPosition = new Vector3(1f, 0f, 0f);
		var stone = new Material { name = "stone" };
		for (int i = 0; i < 2; i++)
		{
			GameObject part = World.Make("Cave/Rocks/Part" + i, typeof(MeshFilter), typeof(MeshRenderer));
			part.GetComponent<MeshFilter>().sharedMesh = World.Triangle(Vector3.zero);
			part.renderer.sharedMaterial = stone;
			part.transform.localPosition = new Vector3(0f, 0f, 10f * i);
		}
		Host.Step();

		GameObject rocks = World.Make("Cave/Rocks");
		Mesh merged = rocks.GetComponent<MeshFilter>().sharedMesh;
		Assert.Equal(6, merged.vertexCount);
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, merged.triangles);
		// In the parent's space, as the combined object's transform is reset under the cave.
		Assert.Contains(new Vector3(1f, 0f, 10f), merged.vertices);
		Assert.Equal(0, rocks.transform.childCount);
		Assert.True(rocks.activeSelf);
		Assert.Equal(Vector3.zero, rocks.transform.localPosition);
		Assert.Same(stone, rocks.renderer.sharedMaterial);
		// The collider shares the merged mesh, and the combiner removes its own component once it
		// has finished.
		Assert.Same(merged, rocks.GetComponent<MeshCollider>().sharedMesh);
		Assert.Null(rocks.GetComponent<MeshCombinerTooly>());
	}

	[Fact]
	public void EmptyAndDebugScriptsRunWithoutError()
	{
		World.New();
		GameObject go = World.Make("Debug", typeof(NewBehaviourScript), typeof(RenderTest), typeof(WagonConnect), typeof(FontExport),
			typeof(ClockNSttings), typeof(StringsExample), typeof(SetGameInput));
		Host.Step();
		Input.SetKey(KeyCode.JoystickButton0, true);
		Host.Run(0.1f);
		// SecondsToDisplayTime(62) splits 62 seconds into 1 minute and 2 seconds, which gives
		// "01:02".
		Assert.Equal("02:14.92", go.GetComponent<ClockNSttings>().displayTime);
		Assert.Equal("01:02", go.GetComponent<ClockNSttings>().SecondsToDisplayTime(62f));
		Assert.True(World.Logged("System.String Trim ()"));
		// Joystick button 0 is expected to set receiveInput and to log the press.
		Assert.True(go.GetComponent<SetGameInput>().receiveInput);
		Assert.True(World.Logged("pressed joystick button"));
		// An arrow key with no joystick connected.
		Input.SetAxis("Horizontal", 1f);
		Host.Step();
		Assert.False(World.Logged("button =>"));
	}

	// The activation dialog never activates: OK only says it is trying, and from then on it
	// takes no more input, so not even cancel closes it; cancel before that closes it.
	[Fact]
	public void ActivatorKeepsRefusing()
	{
		World.New();
		World.Cam();
		Activator act = Dialog();
		World.Tap(act.cancelActivate.gameObject);
		// Cancel closes the dialog within this second.
		Host.Run(1.1f);
		Assert.False(act);

		act = Dialog();
		World.Tap(act.okActivate.gameObject);
		Host.Run(5f);
		Assert.Equal("Trying....", act.actText.text);
		// After OK, the button is hidden and no longer takes taps.
		Assert.False(act.okActivate.renderer.enabled);
		Assert.False(act.okActivate.collider.enabled);
		World.Tap(act.cancelActivate.gameObject);
		Host.Run(2f);
		Assert.True(act);
		Assert.Equal("Trying....", act.actText.text);
	}

	/// <summary>
	/// Builds the dialog with its text and two tap boxes, each 10 units out and 3 apart in x. The
	/// single step runs Start before any tap.
	/// </summary>
	static Activator Dialog()
	{
		var act = World.Add<Activator>("Activator");
		act.actText = World.Add<TextMesh>("Activator/Text");
		act.okActivate = World.TapBox(act.gameObject, "ActivateAppButton", new Vector3(0f, 0f, 10f), Vector3.one).transform;
		act.cancelActivate = World.TapBox(act.gameObject, "CancelActivation", new Vector3(3f, 0f, 10f), Vector3.one).transform;
		Host.Step();
		return act;
	}
}
