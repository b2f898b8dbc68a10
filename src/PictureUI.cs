using UnityEngine;
using UnityEngine.UI;

public class PictureUI : MonoBehaviour, MessageBoxButtonListener
{

	public Canvas UICanvas;
	public PictureCube UITextures;


	public Text TapText;

	public Image HomeBtn;
	public Image PlayBtn;

	public Image Picture1;
	public Image Picture2;
	public Image Picture3;
	public Image Picture4;
	public Image Picture5;
	public Image Picture6;

	private float AdOffset;

	private CubeFace currentCubeFace;

	private void Awake ()
	{
		Input.multiTouchEnabled = false;
		AdOffset = (Advertising.UserRemovedAds ()) ? 0f : 1f * 100f;
	}

	private void OnEnable ()
	{
		NativeToolkit.OnImagePicked += ImagePicked;
		NativeToolkit.OnCameraShotComplete += CameraShotComplete;
	}

	private void OnDisable ()
	{
		NativeToolkit.OnImagePicked -= ImagePicked;
		NativeToolkit.OnCameraShotComplete -= CameraShotComplete;
	}

	private void Update ()
	{
		if (Input.GetKey (KeyCode.Escape)) {
			UnityEngine.SceneManagement.SceneManager.LoadScene ("MainMenu");
			return;
		}
		DisableEnableButtons(CubeManager.mainCube.State == CubeState.Normal);
	}

	private void ImagePicked (Texture2D img, string path)
	{
		string ext = path.Substring (path.Length - 5).ToLower ();
		if (path == "Cancelled") {
			Debug.Log ("Image Picking " + path);
		} else if (!(ext.Contains (".png") || ext.Contains (".jpg") || ext.Contains (".jpeg"))) {
			DisplayError ("Filetype is unsupported.\nPlease choose an image file.");
			Debug.LogWarning ("Image path is null!: " + path);
		} else if (img == null || img.GetPixels ().Length < 64) {
			DisplayError ("Error loading this image.\nPlease try another.");
		} else {
			Debug.Log ("Image Path: " + path);
			UITextures.SetPictureFace (currentCubeFace, img);

			UITextures.RotateToCubeFace (currentCubeFace);
		}
		Destroy (img);
	}

	private void CameraShotComplete (Texture2D img, string path)
	{
		string ext = path.Substring (path.Length - 5).ToLower ();
		if (path == "Cancelled") {
			Debug.Log ("Image Picking " + path);
		} else if (!(ext.Contains (".png") || ext.Contains (".jpg") || ext.Contains (".jpeg"))) {
			DisplayError ("Filetype is unsupported.\nPlease choose an image file.");
			Debug.LogWarning ("Image path is not png/jpg!: " + path);
		} else if (img == null || img.GetPixels ().Length < 64) {
			DisplayError ("Error loading this image.\nPlease try another.");
		} else {
			Debug.Log ("Image Path: " + path);
			UITextures.SetPictureFace (currentCubeFace, img);

			UITextures.RotateToCubeFace (currentCubeFace);
		}
		Destroy (img);
	}

	public void DisplayError (string error)
	{
		MessageBoxQueue.Instance.CreateMessage (this, error, "Error", "Error", MessageBoxType.Error, MessageBoxButtonPreset.Close);
	}

	public void HomeBtnPressed ()
	{
		CubeManager.SaveSettings ();
		UnityEngine.SceneManagement.SceneManager.LoadScene ("MainMenu");
	}

	public void PlayBtnPressed ()
	{
		CubeManager.SaveSettings ();
		Advertising.ShowGeneralAd ("start_game");
		UnityEngine.SceneManagement.SceneManager.LoadScene ("CubeScene");
	}

	public void RotateToCubeFace (int face)
	{
		if (MessageBoxQueue.Instance.NumberOfMessagesInQueue() > 0) {
			return;
		}
		currentCubeFace = (CubeFace)face;
		string galleryStr = "the Gallery?";
		#if UNITY_WINPHONE
		galleryStr = "the Phone's Gallery?";
		#endif
		MessageBoxQueue.Instance.CreateMessage (this, "Snap a photo with the Camera or load from " + galleryStr, "Picture Cube", "PictureCube", MessageBoxType.Information, MessageBoxButtonPreset.PhotoGalleryCancel);
	}

	public void DisableEnableButtons (bool enabled)
	{
		HomeBtn.gameObject.GetComponent<Button> ().interactable = enabled;
		PlayBtn.gameObject.GetComponent<Button> ().interactable = enabled;
		Picture1.gameObject.GetComponent<Button> ().interactable = enabled;
		Picture2.gameObject.GetComponent<Button> ().interactable = enabled;
		Picture3.gameObject.GetComponent<Button> ().interactable = enabled;
		Picture4.gameObject.GetComponent<Button> ().interactable = enabled;
		Picture5.gameObject.GetComponent<Button> ().interactable = enabled;
		Picture6.gameObject.GetComponent<Button> ().interactable = enabled;
	}

	public void OnMessageBoxButtonPressed (MessageBox messageBox, MessageBoxButtonInfo buttonInfo)
	{
		if (messageBox == null || buttonInfo == null) {
			return;
		}
		if (messageBox.checkID ("PictureCube")) {
			if (buttonInfo.IsCameraButton) {
				NativeToolkit.TakeCameraShot ();
				messageBox.Dismiss ();
			} else if (buttonInfo.IsGalleryButton) {
				NativeToolkit.PickImage ();
				messageBox.Dismiss ();
			} else {
				messageBox.Dismiss ();
			}
		} else if (messageBox.checkID ("Testing")) {
			if (buttonInfo.IsCloseButton) {
				messageBox.Dismiss ();
			}
		} else if (messageBox.checkID ("Error")) {
			if (buttonInfo.IsCloseButton) {
				messageBox.Dismiss ();
			}
		}
	}

	protected void OnRectTransformDimensionsChange ()
	{
		UpdateScreenLayout ();
	}

	protected void UpdateScreenLayout ()
	{
		float btnSize = UICanvas.pixelRect.width * .1f;
		btnSize = btnSize < 8f ? 8f : btnSize;

		if (UICanvas.pixelRect.width > UICanvas.pixelRect.height) {
			btnSize = btnSize > 80 ? 80 : btnSize;
		}

		if (AdOffset > 0f) {
			btnSize *= .8f;
		}

		HomeBtn.rectTransform.anchorMin = new Vector2 (0, 1);
		HomeBtn.rectTransform.anchorMax = new Vector2 (0, 1);
		HomeBtn.rectTransform.pivot = new Vector2 (.5f, .5f);
		HomeBtn.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, btnSize);
		HomeBtn.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, btnSize);
		HomeBtn.rectTransform.anchoredPosition = new Vector2 (btnSize * .6f, -btnSize * .6f);

		PlayBtn.rectTransform.anchorMin = new Vector2 (.5f, 0);
		PlayBtn.rectTransform.anchorMax = new Vector2 (.5f, 0);
		PlayBtn.rectTransform.pivot = new Vector2 (.5f, .5f);
		PlayBtn.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, btnSize);
		PlayBtn.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, btnSize);
		PlayBtn.rectTransform.anchoredPosition = new Vector2 (0, btnSize * .6f + AdOffset);
	
		Picture1.rectTransform.anchorMin = new Vector2 (.18f, 0);
		Picture1.rectTransform.anchorMax = new Vector2 (.18f, 0);
		Picture1.rectTransform.pivot = new Vector2 (.5f, .5f);
		Picture1.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, btnSize * 2f);
		Picture1.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, btnSize * 2f);
		Picture1.rectTransform.anchoredPosition = new Vector2 (0, btnSize * 2.3f + AdOffset);

		Picture2.rectTransform.anchorMin = new Vector2 (.5f, 0);
		Picture2.rectTransform.anchorMax = new Vector2 (.5f, 0);
		Picture2.rectTransform.pivot = new Vector2 (.5f, .5f);
		Picture2.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, btnSize * 2f);
		Picture2.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, btnSize * 2f);
		Picture2.rectTransform.anchoredPosition = new Vector2 (0, btnSize * 2.3f + AdOffset);

		Picture3.rectTransform.anchorMin = new Vector2 (.82f, 0);
		Picture3.rectTransform.anchorMax = new Vector2 (.82f, 0);
		Picture3.rectTransform.pivot = new Vector2 (.5f, .5f);
		Picture3.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, btnSize * 2f);
		Picture3.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, btnSize * 2f);
		Picture3.rectTransform.anchoredPosition = new Vector2 (0, btnSize * 2.3f + AdOffset);

		Picture4.rectTransform.anchorMin = new Vector2 (.18f, 0);
		Picture4.rectTransform.anchorMax = new Vector2 (.18f, 0);
		Picture4.rectTransform.pivot = new Vector2 (.5f, .5f);
		Picture4.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, btnSize * 2f);
		Picture4.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, btnSize * 2f);
		Picture4.rectTransform.anchoredPosition = new Vector2 (0, btnSize * 4.6f + AdOffset);

		Picture5.rectTransform.anchorMin = new Vector2 (.5f, 0);
		Picture5.rectTransform.anchorMax = new Vector2 (.5f, 0);
		Picture5.rectTransform.pivot = new Vector2 (.5f, .5f);
		Picture5.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, btnSize * 2f);
		Picture5.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, btnSize * 2f);
		Picture5.rectTransform.anchoredPosition = new Vector2 (0, btnSize * 4.6f + AdOffset);

		Picture6.rectTransform.anchorMin = new Vector2 (.82f, 0);
		Picture6.rectTransform.anchorMax = new Vector2 (.82f, 0);
		Picture6.rectTransform.pivot = new Vector2 (.5f, .5f);
		Picture6.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, btnSize * 2f);
		Picture6.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, btnSize * 2f);
		Picture6.rectTransform.anchoredPosition = new Vector2 (0, btnSize * 4.6f + AdOffset);

		TapText.rectTransform.anchorMin = new Vector2 (.5f, 0);
		TapText.rectTransform.anchorMax = new Vector2 (.5f, 0);
		TapText.rectTransform.pivot = new Vector2 (.5f, .5f);
		TapText.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, btnSize);
		TapText.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, btnSize);
		TapText.rectTransform.anchoredPosition = new Vector2 (0, btnSize * 6.2f + AdOffset);
		TapText.fontSize = Mathf.RoundToInt (btnSize * .5f);
		UITextures.ResizeUIImages ();
	}
}
