// The picture cube editor: the cube in front of the camera, the six picture slots that each open the
// camera or gallery dialog, home and play.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static partial void PictureCubeScene()
	{
		Services();
		// PictureUI turns the face just set toward -X: the camera looks at it from there.
		MainCamera(new Vector3(-3f, 0f, 0f), Vector3.zero);

		Canvas canvas = Canvas("UICanvas");
		// The queue comes first: PictureCube.Start may show an error box.
		MessageBoxQueue(canvas);
		PictureUI ui = canvas.gameObject.AddComponent<PictureUI>();
		ui.UICanvas = canvas;
		ui.TapText = Text("TapText", canvas.transform, "Tap a picture to change it");
		ui.HomeBtn = Button("HomeBtn", canvas.transform, ui.HomeBtnPressed).image;
		ui.PlayBtn = Button("PlayBtn", canvas.transform, ui.PlayBtnPressed).image;

		PictureCube cube = Add<PictureCube>("PictureCube");
		cube.CubetteSides = Placeholders.Texture("CubetteSides", 256, 256);
		// Slot button i shows face texture i; it asks for the face that SetPictureFace stores in
		// that texture, so the picture chosen appears on the slot that was tapped.
		CubeFace[] faceForSlot = { CubeFace.Left, CubeFace.Bottom, CubeFace.Back, CubeFace.Right, CubeFace.Top, CubeFace.Front };
		Image[] slots = new Image[6];
		Image[] pictures = new Image[6];
		for (int i = 0; i < 6; i++)
		{
			int face = (int)faceForSlot[i];
			slots[i] = Button("Picture" + (i + 1), canvas.transform, () => ui.RotateToCubeFace(face)).image;
			pictures[i] = Image("Picture" + (i + 1) + "Face", slots[i].transform);
		}
		ui.Picture1 = slots[0]; ui.Picture2 = slots[1]; ui.Picture3 = slots[2];
		ui.Picture4 = slots[3]; ui.Picture5 = slots[4]; ui.Picture6 = slots[5];
		cube.Picture1 = pictures[0]; cube.Picture2 = pictures[1]; cube.Picture3 = pictures[2];
		cube.Picture4 = pictures[3]; cube.Picture5 = pictures[4]; cube.Picture6 = pictures[5];
		cube.ButtonSize = slots[0].rectTransform;
		ui.UITextures = cube;
	}
}
