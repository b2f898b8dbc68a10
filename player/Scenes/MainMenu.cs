// The launch menu: the demo cube flying in along its path, the 3D buttons in front of the camera, and
// the services the game keeps across scenes.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static void MainMenu()
	{
		Services();
		Camera cam = MainCamera(new Vector3(0f, 1.5f, -4f), Vector3.zero);
		cam.gameObject.AddComponent<SpinNBob>();
		Background();

		MainMenu menu = Add<MainMenu>("MainMenu");
		// The buttons appear together after the intro; one that MainMenu hides stays hidden.
		Transform buttons = Obj("MenuButtons", cam.transform).transform;
		menu.PlayBtn = Button3D("PlayBtn", buttons, new Vector3(0f, -0.9f, 3f));
		menu.SolverBtn = Button3D("SolverBtn", buttons, new Vector3(-0.9f, -1.3f, 3f));
		menu.TeacherBtn = Button3D("TeacherBtn", buttons, new Vector3(0.9f, -1.3f, 3f));
		menu.LeaderboardBtn = Button3D("LeaderboardBtn", buttons, new Vector3(-0.9f, 1.3f, 3f));
		menu.MoreFunBtn = Button3D("MoreFunBtn", buttons, new Vector3(0.9f, 1.3f, 3f));
		menu.MoreFunManagerObj = Add<MoreFunSceneManager>("MoreFunSceneManager").gameObject;
		menu.MoreFunNotification = Obj("MoreFunNotification", menu.MoreFunBtn.transform);

		GameObject cube = Obj("MenuCube");
		// The old-save import saves through this cube, and CubeManager.SaveCube skips a cube whose
		// InspectionTime equals the setting: 0 is a cube with no inspection left.
		cube.AddComponent<DemoCube>().InspectionTime = 0;
		MenuCube menuCube = cube.AddComponent<MenuCube>();
		menuCube.Path = new List<Transform>();
		for (int i = 0; i < 3; i++)
		{
			Transform marker = Obj("CUBE_POS_" + i).transform;
			marker.localPosition = new Vector3(0f, 3f - 1.5f * i, 2f - i);
			menuCube.Path.Add(marker);
		}
		menuCube.AppearObjects = new List<Transform> { buttons };
	}
}
