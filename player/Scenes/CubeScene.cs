// The cube play screen: the cube at the centre with the camera looking at it from above a corner, the
// background camera, the top bar (home, pause, undo, redo, moves and timers), the solve button, the
// pause label and the win view, a 3D button in front of the camera.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static partial void CubeScene()
	{
		Services();
		Camera cam = MainCamera(new Vector3(-1.5f, 1.6f, -2.2f), Vector3.zero);
		cam.gameObject.AddComponent<CameraMove>();
		Background();

		// 0, a cube with no inspection left: a resumed cube keeps it and is saved again (CubeManager.SaveCube
		// skips a cube whose InspectionTime equals the setting); Cube.Start gives a new cube the setting.
		Add<Cube>("Cube").InspectionTime = 0;

		Canvas canvas = Canvas("Canvas");
		GameGUI gui = Add<GameGUI>("GameGUI");
		gui.gameObject.AddComponent<SaveCubeOnApplicationPause>();
		gui.EventSys = GameObject.Find("EventSystem");

		CubeUI ui = canvas.gameObject.AddComponent<CubeUI>();
		ui.UICanvas = canvas;
		ui.HomeBtn = Button("HomeBtn", canvas.transform, gui.HomeButtonPressed).image;
		ui.PauseBtn = Button("PauseBtn", canvas.transform, gui.PauseButtonPressed).image;
		ui.UndoBtn = Button("UndoBtn", canvas.transform, gui.UndoButtonPressed).image;
		ui.RedoBtn = Button("RedoBtn", canvas.transform, gui.RedoButtonPressed).image;
		// No script offers a handler for the solve button.
		ui.SolveBtn = Button("SolveBtn", canvas.transform, null).image;
		ui.MoveCount = gui.MoveCount = Text("MoveCount", canvas.transform);
		ui.TimerTxt = gui.TimerTxt = Text("TimerTxt", canvas.transform);
		ui.InspectionTimerTxt = gui.InspectionTimerTxt = Text("InspectionTimerTxt", canvas.transform);
		gui.PauseTxt = Text("PauseTxt", canvas.transform, "Paused").gameObject;

		gui.WinFG = Button3D("WinFG", cam.transform, new Vector3(0f, -1f, 3f));
		gui.WinBG = Obj("WinBG", cam.transform);
		gui.WinBG.transform.localPosition = new Vector3(0f, 0f, 4f);
		SpriteRenderer rays = Add<SpriteRenderer>("WinRays", gui.WinBG.transform);
		rays.sprite = Placeholders.Sprite("WinRays");
		rays.gameObject.AddComponent<WinRotationBehaviour>();
	}
}
