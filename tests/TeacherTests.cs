/*
 * Turns the teacher pages with buttons and horizontal swipes, and checks the page counter text. It
 * also checks that each page object sits within 1 unit of the left, centre or right marker.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TeacherTests : GameTest
{
	static string PageText
	{
		get { return GameObject.Find("PageNumber").GetComponent<Text>().text; }
	}

	static bool AtMarker(string page, string marker)
	{
		// Being less than 1 unit apart counts as resting on the marker, which allows small offsets
		// once a slide ends.
		return Vector3.Distance(GameObject.Find(page).transform.position, GameObject.Find(marker).transform.position) < 1f;
	}

	[Fact]
	public void ButtonsAndSwipesTurnThePagesAndHomeReturnsToTheMenu()
	{
		Launch(frames: 200);
		Tap("TeacherBtn");
		// The first page lies on the centre marker from the first frame.
		Host.Frames(2);
		Assert.True(AtMarker("Teacher_01", "TeacherCenter"));
		Host.Frames(58);
		Assert.Equal("TeacherScene", Scene);
		Assert.Equal("Page 1/13", PageText);
		// On page 1 there is no earlier page, and Host.Tap reports false for this button.
		Assert.False(Host.Tap("LastPageBtn"));

		// A second tap while the pages still slide is ignored.
		Tap("NextPageBtn");
		Tap("NextPageBtn");
		// Sixty frames let the slide finish before positions are compared.
		Host.Frames(60);
		Assert.Equal("Page 2/13", PageText);
		Assert.True(AtMarker("Teacher_01", "TeacherLeft") && AtMarker("Teacher_02", "TeacherCenter") && AtMarker("Teacher_03", "TeacherRight"));

		// Swiping right to left advances a page, and the reverse swipe at 403 goes back.
		Host.Drag(new Vector2(600f, 640f), new Vector2(100f, 640f));
		Host.Frames(60);
		Assert.Equal("Page 3/13", PageText);
		Assert.True(AtMarker("Teacher_03", "TeacherCenter"));
		Host.Drag(new Vector2(100f, 640f), new Vector2(600f, 640f));
		Host.Frames(60);
		Tap("LastPageBtn");
		Host.Frames(60);
		Assert.Equal("Page 1/13", PageText);
		Assert.True(AtMarker("Teacher_01", "TeacherCenter") && AtMarker("Teacher_02", "TeacherRight"));

		Tap("HomeBtn");
		Host.Frames(2);
		Assert.Equal("MainMenu", Scene);
	}
}
