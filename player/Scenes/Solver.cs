// The solver's two screens: the setup, where the stickers are entered and checked, and the solve
// scene, which shows the turns that solve the checked cube one by one.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static partial void SolverSetupScene()
	{
		Services();
		MainCamera(new Vector3(0f, 0f, -10f), Vector3.zero);
		Canvas canvas = Canvas("UICanvas");
		MessageBoxQueue(canvas);
		// VerifyAndSolve sits on its own object outside the canvas.
		Add<VerifyAndSolve>("_FaceData");
		SolverSetup setup = canvas.gameObject.AddComponent<SolverSetup>();
		// 54 stickers: six faces of nine.
		setup.Stickers = new Image[54];
		for (int i = 0; i < setup.Stickers.Length; i++)
		{
			// The copy matters: a lambda capturing i itself would see its final value, so every
			// sticker would call StickerPressed(54).
			int index = i;
			setup.Stickers[i] = Button("Sticker" + i, canvas.transform, () => setup.StickerPressed(index)).image;
		}
		// The labels let Host.Tap find these buttons by their text as well as by name.
		Button("ResetBtn", canvas.transform, setup.ResetBtnPressed, "Reset");
		Button("HomeBtn", canvas.transform, setup.HomeBtnPressed, "Home");
		Button("SolveBtn", canvas.transform, setup.SolveBtnPressed, "Solve");
	}

	static partial void SolverScene()
	{
		Services();
		// The camera sits at the origin looking along +Z, so the cube placed at (0, 0, 6) is
		// straight ahead.
		MainCamera(Vector3.zero, Vector3.forward);
		Canvas canvas = Canvas("UICanvas");
		MessageBoxQueue(canvas);
		SolverUI ui = canvas.gameObject.AddComponent<SolverUI>();
		ui.UICanvas = canvas;
		ui.BackBtn = Button("BackBtn", canvas.transform, ui.BackBtnPressed).image;
		ui.ReverseBtn = Button("ReverseBtn", canvas.transform, ui.ReverseBtnPressed).image;
		ui.LastBtn = Button("LastBtn", canvas.transform, ui.LastBtnPressed).image;
		ui.NextBtn = Button("NextBtn", canvas.transform, ui.NextBtnPressed).image;
		ui.StepText = Text("StepText", canvas.transform);
		ui.InstText = Text("InstText", canvas.transform);
		ui.HoldText = Text("HoldText", canvas.transform, "Hold the cube with the white centre on top and the blue centre in front");
		ui.SolveText = Text("SolveText", canvas.transform, "Solved!");

		GameObject cube = Obj("SolveCube");
		cube.transform.localPosition = new Vector3(0f, 0f, 6f);
		// The tilt turns the cube so that three of its faces face the camera.
		cube.transform.localRotation = Quaternion.Euler(344.8f, 313f, 15.8f);
		SolveCube solveCube = cube.AddComponent<SolveCube>();
		solveCube.StepText = ui.StepText;
		solveCube.InstructionsText = ui.InstText;
		// SolveText is listed with the four buttons, and all five start inactive; until SolveCube
		// shows them, Host.Tap cannot reach them, since it only finds active controls.
		solveCube.UIButtons = new Transform[] { ui.BackBtn.transform, ui.ReverseBtn.transform, ui.LastBtn.transform, ui.NextBtn.transform, ui.SolveText.transform };
		foreach (Transform button in solveCube.UIButtons)
			button.gameObject.SetActive(false);
		// SolverUI's buttons act on the cube through this link.
		ui.theCube = solveCube;
	}
}
