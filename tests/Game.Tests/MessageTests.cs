/*
 * Exercises the in-level messages through their entry points: ShowMessage.DisplayText with its
 * sized box, GameMain.Text with priorities, GameMain.SpawnIcon, and FunkyText's two lanes. The
 * first test builds a level scene whose setup adds ShowMessage to the main object and creates the
 * UserMessageDisplay and TextBox objects under it. Timings are checked by running frames and
 * reading positions, colours and texts in between.
 */
using UnityEngine;
using Xunit;

public class MessageTests
{
	// In a level: a timed user message with its sized box that fades, GameMain.Text bubbles
	// queued per priority, and an inventory icon that pops up with the amount left.
	[Fact]
	public void TimedTextQueuedBubblesAndIconPopUpShowAndGo()
	{
		World.New();
		TextMesh user = null;
		Transform box = null;
		World.Level lv = World.LevelScene(1, 0, l =>
		{
			l.main.gameObject.AddComponent<ShowMessage>();
			user = new GameObject("UserMessageDisplay", typeof(TextMesh), typeof(MeshRenderer)).GetComponent<TextMesh>();
			user.transform.parent = l.main.transform;
			box = new GameObject("TextBox", typeof(MeshRenderer)).transform;
			box.parent = l.main.transform;
		});

		// The box sits at the given position plus 0.005 in z (0.2 becomes 0.205). Its x scale is
		// the text's z size plus 0.05 and its z scale the text's y size plus 0.05.
		ShowMessage.DisplayText("Joystick warning!", 2f, false, new Vector3(0.3f, 0f, 0.2f), 0.015f);
		Assert.Equal("Joystick warning!", user.text);
		Assert.Equal(new Vector3(0.3f, 0f, 0.205f), box.localPosition);
		Vector3 size = user.renderer.bounds.size;
		Assert.Equal(new Vector3(size.z + 0.05f, 0.05f, size.y + 0.05f), box.localScale);
		Assert.True(box.renderer.enabled);
		// Shown for 2 s: at 1.5 s the text alpha is about half, and by 2.1 s the text is cleared
		// and the box hidden.
		Host.Run(1.5f);
		Assert.InRange(user.renderer.material.color.a, 0.4f, 0.6f);
		Host.Run(0.6f);
		Assert.Equal("", user.text);
		Assert.False(box.renderer.enabled);

		// "First" takes message1 with a box, as its last argument is true, and "Low" at priority 0
		// takes message2. "Second" at priority 2 waits, then takes message1 in green with no box.
		GameMain.Text("First", Color.red, 1f, 1, true);
		GameMain.Text("Second", Color.green, 1f, 2, false);
		GameMain.Text("Low", Color.white, 1f, 0, false);
		Assert.Equal("First", lv.game.message1.display.text);
		Assert.Equal("Low", lv.game.message2.display.text);
		Assert.True(lv.game.message1.boxRenderer.enabled);
		Host.Run(0.5f);
		Assert.True(lv.game.message1.transform.localScale.x >= 1f);
		Assert.True(Host.RunUntil(() => lv.game.message1.display.text == "Second", 2f));
		Assert.Equal(Color.green, lv.game.message1.display.renderer.material.color);
		Assert.False(lv.game.message1.boxRenderer.enabled);
		// When nothing is left queued, message1 disables itself and its scale returns to zero.
		Assert.True(Host.RunUntil(() => !lv.game.message1.enabled, 3f));
		Assert.Equal(Vector3.zero, lv.game.message1.transform.localScale);

		// The last argument, 7, is shown as "7 left" on the booster icon, which then rises and
		// destroys itself within 3 s.
		lv.game.SpawnIcon(4, 0, 0, 0, 7);
		GameObject icon = GameObject.Find("BoosterIcon(Clone)");
		Assert.Equal("7 left", icon.GetComponentInChildren<TextMesh>().text);
		float y = icon.transform.position.y;
		Host.Run(0.5f);
		Assert.True(icon.transform.position.y > y);
		Assert.True(Host.RunUntil(() => !icon, 3f));
	}

	// Sliding texts take the upper lane, then the lower one, stop in the middle for their time
	// and slide out, freeing the lane.
	[Fact]
	public void FunkyTextsSlideInOnFreeLanesAndOut()
	{
		World.New();
		FunkyText a = Funky("A", "Gold!"), b = Funky("B", "Magnet!");
		Host.Step();
		// Two texts started in the same frame take separate lanes: the first at y 0.85, the second
		// at 0.76.
		Assert.Equal(0.85f, a.transform.position.y);
		Assert.Equal(0.76f, b.transform.position.y);
		Assert.Equal("Gold!", a.guiText.text);
		Host.Run(0.3f);
		// After 0.3 s the first has reached the centre at x 0.5. After its 1 s stay it slides
		// right, and once both are gone both lanes' counts are 0.
		Assert.Equal(new Vector3(0.5f, 0.85f, 0f), a.transform.position);
		Host.Run(1.1f);
		Assert.True(a.transform.position.x > 0.5f);
		Assert.True(Host.RunUntil(() => !a && !b, 2f));
		Assert.Equal(new[] { 0, 0 }, GameMain.poptextCount);
	}

	static FunkyText Funky(string name, string text)
	{
		// The GUIText is added before SetMessage, which sets the text and its 1 s stay.
		var f = World.Add<FunkyText>(name);
		f.gameObject.AddComponent<GUIText>();
		f.SetMessage(text, 1f);
		return f;
	}
}
