// The teacher: thirteen instruction pages under the Teacher object, the markers they slide to, the
// page counter and the home, last and next buttons.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static partial void TeacherScene()
	{
		Services();
		Canvas canvas = Canvas("UICanvas");
		Teacher teacher = Rect("Teacher", canvas.transform).gameObject.AddComponent<Teacher>();
		teacher.UICanvas = canvas;

		// Teacher walks its images in child order: the pages first, then the markers. Pages and markers
		// stand where Teacher's layout puts them, as a saved scene holds them: raised by half the ad
		// strip (100), the pages side by side.
		for (int i = 1; i <= 13; i++)
			Image("Teacher_" + i.ToString("00"), teacher.transform).rectTransform.anchoredPosition = new Vector2((i - 1) * Screen.width, 50f);
		float side = Screen.width * 1.33f;
		Rect("TeacherLeft", teacher.transform).anchoredPosition = new Vector2(-side, 50f);
		Rect("TeacherCenter", teacher.transform).anchoredPosition = new Vector2(0f, 50f);
		Rect("TeacherRight", teacher.transform).anchoredPosition = new Vector2(side, 50f);

		teacher.PageNumber = Text("PageNumber", canvas.transform);
		teacher.HomeBtn = Button("HomeBtn", canvas.transform, teacher.HomeBtnPressed).image;
		teacher.LastPageBtn = Button("LastPageBtn", canvas.transform, teacher.LastBtnPressed).image;
		teacher.NextPageBtn = Button("NextPageBtn", canvas.transform, teacher.NextBtnPressed).image;
	}
}
