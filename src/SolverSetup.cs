using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// The solver's setup screen: the 54 stickers of the saved layout, each tapped through the sticker
/// colours, are checked by VerifyAndSolve on "_FaceData" and handed on to the solve scene.
/// Sticker index = CubeSide block * 9 + the sticker's place on that face.
/// </summary>
public class SolverSetup : MonoBehaviour, MessageBoxButtonListener
{
	static readonly Color[] StickerColors = { Color.white, Color.yellow, Color.blue, Color.green, Color.red, new Color(1f, 0.5f, 0f) };
	static readonly string[] Faults = {
		"Each colour must be on exactly nine stickers.",
		"Some edge pieces are missing or appear twice.",
		"One edge piece is flipped.",
		"Some corner pieces are missing or appear twice.",
		"One corner piece is twisted.",
		"Two pieces are swapped.",
		"The cube is already solved."
	};

	public Image[] Stickers;
	private ArrayList layout;

	void Start()
	{
		Input.multiTouchEnabled = false;
		layout = CubeManager.LoadLayout();
		ShowColors();
	}

	void Update()
	{
		if (Input.GetKey(KeyCode.Escape))
			HomeBtnPressed();
	}

	void ShowColors()
	{
		for (int i = 0; i < Stickers.Length; i++)
			Stickers[i].color = StickerColors[System.Convert.ToInt32(layout[i])];
	}

	public void StickerPressed(int index)
	{
		layout[index] = (System.Convert.ToInt32(layout[index]) + 1) % StickerColors.Length;
		CubeManager.SaveLayout(layout);
		ShowColors();
	}

	public void ResetBtnPressed()
	{
		CubeManager.DeleteLayout();
		layout = CubeManager.LoadLayout();
		ShowColors();
	}

	public void HomeBtnPressed()
	{
		SceneManager.LoadScene("MainMenu");
	}

	public void SolveBtnPressed()
	{
		short result = GameObject.Find("_FaceData").GetComponent<VerifyAndSolve>().Verify(layout);
		if (result == 0)
			SceneManager.LoadScene("SolverScene");
		else
			MessageBoxQueue.Instance.CreateErrorMessage(this, Faults[-result - 1], "Cannot Solve", "Invalid");
	}

	public void OnMessageBoxButtonPressed(MessageBox messageBox, MessageBoxButtonInfo buttonInfo)
	{
		if (messageBox != null)
			messageBox.Dismiss();
	}
}
