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

		// Teacher walks its images in child order: the pages first, then the markers.
		for (int i = 1; i <= 13; i++)
			Image("Teacher_" + i.ToString("00"), teacher.transform);
		float side = Screen.width * 1.33f;
		Rect("TeacherLeft", teacher.transform).anchoredPosition = new Vector2(-side, 0f);
		Rect("TeacherCenter", teacher.transform);
		Rect("TeacherRight", teacher.transform).anchoredPosition = new Vector2(side, 0f);

		teacher.PageNumber = Text("PageNumber", canvas.transform);
		teacher.HomeBtn = Button("HomeBtn", canvas.transform, teacher.HomeBtnPressed).image;
		teacher.LastPageBtn = Button("LastPageBtn", canvas.transform, teacher.LastBtnPressed).image;
		teacher.NextPageBtn = Button("NextPageBtn", canvas.transform, teacher.NextBtnPressed).image;
	}
}
