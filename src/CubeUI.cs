/*
 * Places the game's on-screen buttons and labels whenever the canvas rect changes, sizing
 * everything from one button size based on canvas width. Each frame it also syncs the undo and
 * redo buttons with MoveManager. Every element gets a single-point anchor (anchorMin equals
 * anchorMax) and a centred pivot. With that setup, SetSizeWithCurrentAnchors sets an absolute
 * pixel size and anchoredPosition offsets from that point. All Image and Text fields must be
 * assigned, because both methods use them without checks.
 */
using UnityEngine;
using UnityEngine.UI;

public class CubeUI : MonoBehaviour {

	public Canvas UICanvas;
	
	public Image HomeBtn;
	public Image PauseBtn;
	public Image UndoBtn;
	public Image RedoBtn;
	public Image SolveBtn;
	public Text MoveCount;
	public Text TimerTxt;
	public Text InspectionTimerTxt;
	
	/// <summary>
	/// Turns on multi-touch input for the whole app, so several simultaneous touches are reported.
	/// </summary>
	void Awake () {
		Input.multiTouchEnabled = true;
	}

	/// <summary>
	/// Unity calls this when the RectTransform's dimensions change, so the layout is recomputed on
	/// resize or rotation rather than every frame.
	/// </summary>
	protected void OnRectTransformDimensionsChange() {
		UpdateScreenLayout();
	}

	protected void UpdateScreenLayout() {

		// Base size is 10% of the canvas pixel width, clamped to 8..128: a width of 800 gives 80,
		// 2000 gives 200 then 128, and 50 gives 5 then 8.
		float buttonSize = UICanvas.pixelRect.width * 0.1f;
		buttonSize = ( buttonSize < 8 ) ? 8 : buttonSize;
		buttonSize = ( buttonSize > 128 ) ? 128 : buttonSize;

		HomeBtn.rectTransform.anchorMin = new Vector2( 0.066f, 0.95f );
		HomeBtn.rectTransform.anchorMax = new Vector2( 0.066f, 0.95f );
		HomeBtn.rectTransform.pivot = new Vector2( 0.5f, 0.5f );
		HomeBtn.rectTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Horizontal, buttonSize );
		HomeBtn.rectTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Vertical, buttonSize );
		HomeBtn.rectTransform.anchoredPosition = new Vector2( 0, 0 );

		PauseBtn.rectTransform.anchorMin = new Vector2( 0.21f, 0.95f );
		PauseBtn.rectTransform.anchorMax = new Vector2( 0.21f, 0.95f );
		PauseBtn.rectTransform.pivot = new Vector2( 0.5f, 0.5f );
		PauseBtn.rectTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Horizontal, buttonSize );
		PauseBtn.rectTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Vertical, buttonSize );
		PauseBtn.rectTransform.anchoredPosition = new Vector2( 0, 0 );

		UndoBtn.rectTransform.anchorMin = new Vector2( 0.79f, 0.95f );
		UndoBtn.rectTransform.anchorMax = new Vector2( 0.79f, 0.95f );
		UndoBtn.rectTransform.pivot = new Vector2( 0.5f, 0.5f );
		UndoBtn.rectTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Horizontal, buttonSize );
		UndoBtn.rectTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Vertical, buttonSize );
		UndoBtn.rectTransform.anchoredPosition = new Vector2( 0, 0 );

		RedoBtn.rectTransform.anchorMin = new Vector2( 0.934f, 0.95f );
		RedoBtn.rectTransform.anchorMax = new Vector2( 0.934f, 0.95f );
		RedoBtn.rectTransform.pivot = new Vector2( 0.5f, 0.5f );
		RedoBtn.rectTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Horizontal, buttonSize );
		RedoBtn.rectTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Vertical, buttonSize );
		RedoBtn.rectTransform.anchoredPosition = new Vector2( 0, 0 );

		// The solve button is double size at the bottom-right corner, pulled in by one base size
		// on each axis; when UserRemovedAds returns false it is raised a further 100 pixels.
		SolveBtn.rectTransform.anchorMin = new Vector2( 1f, 0f );
		SolveBtn.rectTransform.anchorMax = new Vector2( 1f, 0f );
		SolveBtn.rectTransform.pivot = new Vector2( 0.5f, 0.5f );
		SolveBtn.rectTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Horizontal, buttonSize * 2f );
		SolveBtn.rectTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Vertical, buttonSize * 2f );
		SolveBtn.rectTransform.anchoredPosition = Advertising.UserRemovedAds() 
			? new Vector2( -buttonSize, buttonSize ) 
			: new Vector2( -buttonSize, buttonSize + 100 );

		// Text uses two thirds of the button size: 80 becomes 52.8, so the counter and timer fonts
		// are 53 and the inspection timer font is 79.
		buttonSize *= 0.66f;

		MoveCount.rectTransform.anchorMin = new Vector2( 0.5f, 0.958f );
		MoveCount.rectTransform.anchorMax = new Vector2( 0.5f, 0.958f );
		MoveCount.rectTransform.pivot = new Vector2( 0.5f, 0.5f );
		MoveCount.rectTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Horizontal, buttonSize );
		MoveCount.rectTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Vertical, buttonSize );
		// MoveCount and TimerTxt share one anchor and are shifted up and down by half their
		// height, so they stack instead of overlapping.
		MoveCount.rectTransform.anchoredPosition = new Vector2( 0, buttonSize * 0.5f );
		MoveCount.fontSize = Mathf.RoundToInt( buttonSize );

		TimerTxt.rectTransform.anchorMin = new Vector2( 0.5f, 0.958f );
		TimerTxt.rectTransform.anchorMax = new Vector2( 0.5f, 0.958f );
		TimerTxt.rectTransform.pivot = new Vector2( 0.5f, 0.5f );
		TimerTxt.rectTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Horizontal, buttonSize );
		TimerTxt.rectTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Vertical, buttonSize );
		TimerTxt.rectTransform.anchoredPosition = new Vector2( 0, -( buttonSize * 0.5f ) );
		TimerTxt.fontSize = Mathf.RoundToInt( buttonSize );

		InspectionTimerTxt.rectTransform.anchorMin = new Vector2( 0.5f, 0.958f );
		InspectionTimerTxt.rectTransform.anchorMax = new Vector2( 0.5f, 0.958f );
		InspectionTimerTxt.rectTransform.pivot = new Vector2( 0.5f, 0.5f );
		InspectionTimerTxt.rectTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Horizontal, buttonSize );
		InspectionTimerTxt.rectTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Vertical, buttonSize );
		InspectionTimerTxt.rectTransform.anchoredPosition = new Vector2( 0, 0 );
		InspectionTimerTxt.fontSize = Mathf.RoundToInt( buttonSize * 1.5f );

	}

	void Update () {

		// Both flags are polled from MoveManager every frame rather than updated when a move
		// happens.
		UndoBtn.gameObject.GetComponent<Button>().interactable = MoveManager.CanUndo();
		RedoBtn.gameObject.GetComponent<Button>().interactable = MoveManager.CanRedo();

		// Once the main cube reports solved, all five buttons are hidden, and this method never
		// reactivates them.
		if ( CubeManager.mainCube.IsSolved ) {
			HomeBtn.gameObject.SetActive( false );
			PauseBtn.gameObject.SetActive( false );
			UndoBtn.gameObject.SetActive( false );
			RedoBtn.gameObject.SetActive( false );
			SolveBtn.gameObject.SetActive( false );
		}
	}
}
