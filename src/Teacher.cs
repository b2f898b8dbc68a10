/*
 * Drives a paged viewer of "Teacher" images that slide between off-screen left, center and
 * off-screen right anchor objects. It also sizes the navigation buttons and page counter to the
 * canvas. Start clamps the starting index and shows that page. Buttons and horizontal swipes in
 * Update move the index by one, and GoToPage tweens every page to its side and refreshes the
 * counter. Canvas size changes rerun the layout. AdOffset, set once in Awake, lifts the bottom
 * buttons and the pages by 100 pixels while ads are shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Teacher : MonoBehaviour {

	#region Public variables
	public Canvas UICanvas;
	public int StartingPageIndex = 0;

	// UI widgets
	public Image HomeBtn;
	public Image LastPageBtn;
	public Image NextPageBtn;
	public Text PageNumber;
	#endregion	
	
	#region Private variables	
	// Pagination
	private const int FirstPage = 0;
	/// <summary>
	/// Pages are 0-based, so 13 pages are shown to the user as 1/13 through 13/13.
	/// </summary>
	private const int LastPage = 12;
	private int CurrentPageIndex;

	// Temp variables
	private float AdOffset;
	/// <summary>
	/// Holds the previous touch's per-frame movement (deltaPosition), not a screen position.
	/// </summary>
	private float lastTouchXPos = 0;
	#endregion

	#region Init & Update
	// Called when the script instance is being loaded.
	void Awake () {
		Input.multiTouchEnabled = false;	// Making sure multi-touch is disabled
		
		// 0 when ads were removed, otherwise 100 pixels of room kept at the bottom for an ad.
		AdOffset = Advertising.UserRemovedAds() ? 0 : 100;
	}

	// Called just before any of the Update methods is called the first time.
	void Start () {
		// Initialize iTween
		iTween.Init(gameObject);
		
		// Load the specified starting page
		CurrentPageIndex = (StartingPageIndex <= FirstPage) ? CurrentPageIndex = FirstPage : (StartingPageIndex >= LastPage) ? CurrentPageIndex = LastPage : StartingPageIndex;
		// Clamps out-of-range values, so StartingPageIndex of -3 opens page 0 and 20 opens page
		// 12.
		GoToPage(CurrentPageIndex);
	}

	// Called every frame, if the MonoBehaviour is enabled.
	void Update () {
        // Check for back requests (works in Windows and Android)
        if(Input.GetKey(KeyCode.Escape)) {
			SceneManager.LoadScene("MainMenu");	// Back to the MainMenu scene
			// Stops here so no swipe is handled in the frame that requested the scene change.
			return;
        }

		// Swipe to change pages
		if((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Stationary)) {
			// Stores the current frame's movement so the next Moved frame can be compared against
			// it.
			lastTouchXPos = Input.GetTouch(0).deltaPosition.x;
		} else if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved) {
			float currentTouchXPos = Input.touches[0].deltaPosition.x;
			// A drop in horizontal delta of more than 5 counts as a swipe. For example, 0 then -8
			// gives a distance of 8 and turns to the next page, while 0 then 8 goes back.
			float distance = (lastTouchXPos - currentTouchXPos);
			
			if(distance > 5) {
				NextBtnPressed();
			} else if (distance < -5) {
				LastBtnPressed();
			}
		} else {
			// Resets when there is no touch or the touch ended, so a new swipe starts from 0.
			lastTouchXPos = 0;
		}
	}
	#endregion

	#region Utility methods
	public void HomeBtnPressed () {
		// Go back to the HomeScreen
		SceneManager.LoadScene("MainMenu");
	}

	public void LastBtnPressed () {
		// Ignores the press while any iTween runs on Teacher_01. Moved fires every frame, so this
		// keeps one swipe from skipping several pages.
		if(iTween.Count(GameObject.Find("Teacher_01")) == 0) {
			// Turn to the last Page
			CurrentPageIndex = (CurrentPageIndex <= FirstPage) ? CurrentPageIndex = FirstPage : CurrentPageIndex-1;
			GoToPage(CurrentPageIndex);
		}
	}

	public void NextBtnPressed () {
		if(iTween.Count(GameObject.Find("Teacher_01")) == 0) {
			// Turn to the next Page
			CurrentPageIndex = (CurrentPageIndex >= LastPage) ? CurrentPageIndex = LastPage : CurrentPageIndex+1;
			GoToPage(CurrentPageIndex);
		}
	}
	#endregion
	
	#region Auxiliary methods
	/// <summary>
	/// Child Image index p is compared with the page number, so pages must be the first Teacher
	/// images in hierarchy order. The loop stops at the first Teacher image whose name contains
	/// "Left".
	/// </summary>
	protected void GoToPage (int newPage) {
		Image[] Pages = GetComponentsInChildren<Image>();
		// The three anchors are read on every call, so a layout change made by UpdateScreenLayout
		// applies to the next page turn.
		Vector3 LeftPoint = GameObject.Find("TeacherLeft").transform.position;
		Vector3 CenterPoint = GameObject.Find("TeacherCenter").transform.position;
		Vector3 RightPoint = GameObject.Find("TeacherRight").transform.position;

		for(int p=0; p<Pages.Length; p++){
			if(Pages[p].gameObject.name.Contains("Teacher")){
				if(Pages[p].gameObject.name.Contains("Left")) break;
				// Earlier pages slide to the left anchor, later ones to the right, and the
				// selected page to the center, all over 0.66 seconds.
				if(p < newPage){
					iTween.MoveTo(Pages[p].gameObject, iTween.Hash("position", LeftPoint, "time", 0.66f, "easetype", "easeInOutExpo"));
				}	else if(p > newPage){
					iTween.MoveTo(Pages[p].gameObject, iTween.Hash("position", RightPoint, "time", 0.66f, "easetype", "easeInOutExpo"));
				} else {
					iTween.MoveTo(Pages[p].gameObject, iTween.Hash("position", CenterPoint, "time", 0.66f, "easetype", "easeInOutExpo"));
				}
			}
		}
		
		UpdatePageNumber();
	}

	/// <summary>
	/// Unity calls this when the RectTransform size changes, for example on a resolution change or
	/// screen rotation. The layout and counter are rebuilt from the new canvas size.
	/// </summary>
	protected void OnRectTransformDimensionsChange() {
		UpdateScreenLayout();
		UpdatePageNumber();
	}
	
	protected void UpdateScreenLayout() {
		// Calculate proper size for the buttons
		float widgetSize = UICanvas.pixelRect.width * 0.1f;
		// Buttons are 10% of the canvas width and at least 8 pixels.
		widgetSize = (widgetSize < 8) ? 8 : widgetSize;
		
		// Limit button size only in 'desktop' resolutions
		if(UICanvas.pixelRect.width > UICanvas.pixelRect.height){
			// Landscape is capped at 80. A 1920-wide landscape canvas gives 192, which becomes 80,
			// while a 720-wide portrait canvas keeps 72.
			widgetSize = (widgetSize > 80) ? 80 : widgetSize;
		}
		
		// Top left button
		HomeBtn.rectTransform.anchorMin = new Vector2(0.0f, 1.0f);
		HomeBtn.rectTransform.anchorMax = new Vector2(0.0f, 1.0f);
		HomeBtn.rectTransform.pivot = new Vector2(0.5f, 0.5f);
		HomeBtn.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, widgetSize);
		HomeBtn.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, widgetSize);
		// With a centered pivot, a 0.6×size offset leaves a gap of 0.1×size between the button and
		// the corner.
		HomeBtn.rectTransform.anchoredPosition = new Vector2(widgetSize*0.6f, -(widgetSize*0.6f));
		
		// Bottom left button
		LastPageBtn.rectTransform.anchorMin = new Vector2(0.0f, 0.0f);
		LastPageBtn.rectTransform.anchorMax = new Vector2(0.0f, 0.0f);
		LastPageBtn.rectTransform.pivot = new Vector2(0.5f, 0.5f);
		LastPageBtn.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, widgetSize);
		LastPageBtn.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, widgetSize);
		// The bottom buttons sit AdOffset higher so they clear the ad area.
		LastPageBtn.rectTransform.anchoredPosition = new Vector2(widgetSize*0.6f, widgetSize*0.6f+AdOffset);
		
		// Bottom right button
		NextPageBtn.rectTransform.anchorMin = new Vector2(1.0f, 0.0f);
		NextPageBtn.rectTransform.anchorMax = new Vector2(1.0f, 0.0f);
		NextPageBtn.rectTransform.pivot = new Vector2(0.5f, 0.5f);
		NextPageBtn.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, widgetSize);
		NextPageBtn.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, widgetSize);
		NextPageBtn.rectTransform.anchoredPosition = new Vector2(-(widgetSize*0.6f), widgetSize*0.6f+AdOffset);
		
		// Top right number
		PageNumber.rectTransform.anchorMin = new Vector2(1.0f, 1.0f);
		PageNumber.rectTransform.anchorMax = new Vector2(1.0f, 1.0f);
		PageNumber.rectTransform.pivot = new Vector2(0.5f, 0.5f);
		PageNumber.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, widgetSize);
		PageNumber.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, widgetSize);
		PageNumber.rectTransform.anchoredPosition = new Vector2(-(widgetSize*1.5f), -(widgetSize*0.5f));
		
		PageNumber.fontSize = Mathf.RoundToInt(widgetSize*0.5f);
		
		// Set changing images
		Image[] Pages = GetComponentsInChildren<Image>();
		float offset = 0;

		// Lays Teacher images side by side from x=0, each one canvas width apart. It stops at the
		// first Teacher image whose name contains "Right".
		for (int p=0; p<Pages.Length; p++){
			if(Pages[p].gameObject.name.Contains("Teacher")){
				if(Pages[p].gameObject.name.Contains("Right")) break;
				Pages[p].rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
				Pages[p].rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
				Pages[p].rectTransform.pivot = new Vector2(0.5f, 0.5f);
				
				// Leave room for the nav buttons only in 'mobile' resolutions
				if(UICanvas.pixelRect.width > UICanvas.pixelRect.height){
					Pages[p].rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, UICanvas.pixelRect.width);
					Pages[p].rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, UICanvas.pixelRect.height-AdOffset);
				} else {
					Pages[p].rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, UICanvas.pixelRect.width);
					// Portrait leaves room for the buttons. On a 720×1280 canvas with ads, the
					// height is 1280-(72×2.6+100)=992.8.
					Pages[p].rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, UICanvas.pixelRect.height-(widgetSize*2.6f+AdOffset));
				}
				
				// Half the ad offset shifts the page up so it stays centered in the area above the
				// ad.
				Pages[p].rectTransform.anchoredPosition = new Vector2(offset, AdOffset/2);
				offset += Pages[p].rectTransform.rect.width;
			}
		}
		
		// Update side pages
		RectTransform LeftPage = GameObject.Find("TeacherLeft").GetComponent<RectTransform>();
		LeftPage.anchorMin = new Vector2(0.5f, 0.5f);
		LeftPage.anchorMax = new Vector2(0.5f, 0.5f);
		LeftPage.pivot = new Vector2(0.5f, 0.5f);
		LeftPage.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, UICanvas.pixelRect.width);
		LeftPage.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, UICanvas.pixelRect.height);
		// At 1.33 widths from center, the side anchor sits fully off-screen.
		LeftPage.anchoredPosition = new Vector2(-LeftPage.rect.width*1.33f, AdOffset/2);
		
		RectTransform RightPage = GameObject.Find("TeacherRight").GetComponent<RectTransform>();
		RightPage.anchorMin = new Vector2(0.5f, 0.5f);
		RightPage.anchorMax = new Vector2(0.5f, 0.5f);
		RightPage.pivot = new Vector2(0.5f, 0.5f);
		RightPage.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, UICanvas.pixelRect.width);
		RightPage.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, UICanvas.pixelRect.height);
		RightPage.anchoredPosition = new Vector2(RightPage.rect.width*1.33f, AdOffset/2);
		
		RectTransform CenterPage = GameObject.Find("TeacherCenter").GetComponent<RectTransform>();
		// Only the vertical position of the center anchor is changed here.
		CenterPage.anchoredPosition = new Vector2(0, AdOffset/2);
	}

	protected void UpdatePageNumber() {
		// Update page counter
		PageNumber.text = "Page " + (CurrentPageIndex+1) + "/" + (LastPage+1);
		
		// Enable / disable page nav buttons
		if(CurrentPageIndex == FirstPage) {
			LastPageBtn.GetComponent<Button>().interactable = false;
		} else if(CurrentPageIndex == LastPage) {
			NextPageBtn.GetComponent<Button>().interactable = false;
		} else {
			LastPageBtn.GetComponent<Button>().interactable = true;
			NextPageBtn.GetComponent<Button>().interactable = true;
		}
	}
	#endregion
}
