/*
 * Runs the menu where the player picks a cube size, a skin and timer settings, lays out the whole
 * screen from the canvas pixel size, and sells locked skins through Unibiller. Start attaches
 * handlers to Unibiller's purchase events only when Unibiller is initialised, runs the first
 * layout, loads CubeManager settings into the controls, and OnDestroy removes the same handlers.
 * Button handlers write choices into CubeManager and save them. Picking an unlocked skin queues a
 * message box whose reply comes back through OnMessageBoxButtonPressed, keyed by message ID, to
 * load a cube scene, reset the saved cube or dismiss. Most handlers return early while any message
 * is queued, and purchaseInProgress, with a canvas-sized overlay, marks a pending purchase until a
 * purchase callback or a lost connection clears it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Passes itself as owner to every message it queues and handles the replies in
/// OnMessageBoxButtonPressed, which branches on the ID each message was created with.
/// </summary>
public class SkinChooserMenu : MonoBehaviour, MessageBoxButtonListener
{
	/// <summary>
	/// Apart from ShadowSprite, which InitShadows checks for null, these references are used
	/// without null checks in UpdateLayout and the handlers, so each must be assigned;
	/// UICanvas.pixelRect is the base for every layout size.
	/// </summary>
	[Header("Required References")]
	public Canvas UICanvas = null;
	public RectTransform HeaderPanel = null;
	public Image UpperBarImage = null;
	public Image LowerBarImage = null;
	public Image CornerImage = null;
	public Button HomeButton = null;
	public Image StartGameTextImage = null;
	public Button RestoreTransactionsButton = null;
	public Text TimerText = null;
	public Toggle TimerToggle = null;
	public Text InspectionTimeText = null;
	public Text FreePlayText = null;
	public Slider TimerSlider = null;
	public Image TimerSliderMinTime = null;
	public Image TimerSliderMaxTime = null;
	public Image TimerSliderHandle = null;
	public Sprite ShadowSprite = null;
	/// <summary>
	/// When false, or when ShadowSprite is unset, InitShadows creates no shadow images and
	/// UpdateShadows does nothing.
	/// </summary>
	public bool ShadowsEnabled;
	/// <summary>
	/// Read in LateUpdate; nothing in this class sets it to true, so LateUpdate refreshes the
	/// shadows on every frame after the first.
	/// </summary>
	protected bool shadowsUpdated = false;
	/// <summary>
	/// One shadow Image per skin button at the same index; stays null when shadows are off, which
	/// UpdateShadows treats as nothing to do.
	/// </summary>
	protected List<Image> skinButtonShadows = null;
	public Image InputBlockOverlay = null;
	/// <summary>
	/// Pixels taken off the canvas width when sizing skin buttons: 20 while ads are shown, 0 once
	/// the user removed ads. It is assigned at the end of Start, after the first UpdateLayout, so
	/// it only affects later layout passes.
	/// </summary>
	protected float adOffset = 0.0f;
	/// <summary>
	/// True only while this menu's handlers are attached to Unibiller's events, so OnDestroy
	/// removes exactly what Start added.
	/// </summary>
	protected bool unibillListenersActive = false;
	/// <summary>
	/// Changed only through SetPurchaseInProgress so the scene manager calls and the overlay follow
	/// it; while true, CubeTypeButtonPressed ignores skin presses.
	/// </summary>
	protected bool purchaseInProgress = false;
	/// <summary>
	/// Becomes true at the end of the first LateUpdate rather than in Start; once set, Start
	/// refuses to repeat its setup.
	/// </summary>
	protected bool initialized = false;
	public CubeSize cubeSize = CubeSize.Three;
	public CubeType cubeType = CubeType.Classic;
	/// <summary>
	/// Size buttons laid out left to right by UpdateLayout, whose spacing centers a row of four.
	/// </summary>
	public Image[] SizeButtons = new Image[4];
	/// <summary>
	/// Order matters: UpdateSavedText maps indexes 0 to 7 to Classic, WoodNew, IconNew, Fruit,
	/// Neon, Diamond, Crazy and Picture. Each button's first child RectTransform is treated as its
	/// lock icon, and each needs a Text child for its saved-cube label.
	/// </summary>
	public Image[] SkinButtons = new Image[8];

	/// <summary>
	/// Runs the one-time setup. Layout and shadows are built before CubeManager.LoadSettings, so
	/// the first layout and its labels use the size held in the cubeSize field;
	/// CubeSizeChangerButtons later relabels for the loaded size.
	/// </summary>
	protected void Start()
	{
		// Limits the menu to a single touch so one gesture cannot press two controls at once.
		Input.multiTouchEnabled = false;
		if (initialized)
		{
			Debug.LogWarning("SkinChooser: Skin chooser already initialized!");
			return;
		}

		// Resets per-instance state before anything reads it; purchaseInProgress is already false,
		// so SetPurchaseInProgress(false) returns early here without calling PurchaseStop.
		shadowsUpdated = false;
		skinButtonShadows = null;
		unibillListenersActive = false;
		SetPurchaseInProgress(false);
		FlurryManager.LogEvent("Skin Chooser");
		PlayerPrefs.SetString("PreviousLevel", SceneManager.GetActiveScene().name);
		Upsight.recordMilestoneEvent("skin_chooser", null);

		// If Unibiller is not initialised yet, this menu gets no purchase callbacks at all, and
		// BuySkin shows the Store Unavailable message instead of buying.
		if (Unibiller.Initialised)
		{
			Debug.Log("SkinChooser: Adding Unibill event listeners.");
			Unibiller.onPurchaseCompleteEvent += OnPurchaseCompleted;
			Unibiller.onPurchaseDeferred += OnPurchaseDeferred;
			Unibiller.onPurchaseRefunded += OnPurchaseRefunded;
			Unibiller.onPurchaseCancelled += OnPurchaseCancelled;
			Unibiller.onPurchaseFailed += OnPurchaseFailed;
			Unibiller.onTransactionsRestored += OnTransactionsRestored;
			unibillListenersActive = true;
		}
		RestoreTransactionsButton.gameObject.SetActive(true);

		UpdateSkinButtons();
		UpdateLayout();
		// InitShadows must follow UpdateLayout because the shadows copy the laid-out button sizes
		// and positions.
		InitShadows();
		Advertising.ShowBannerAd();
		Debug.Log("SkinChooser Initialized!");
		CubeManager.LoadSettings();
		// Copies the loaded settings into the controls and fields; passing the loaded size to
		// CubeSizeChangerButtons highlights its button, saves it back and refreshes the saved-cube
		// labels for that size.
		TimerSlider.value = CubeManager.InspectionTime;
		TimerToggle.isOn = CubeManager.Timer;
		cubeSize = CubeManager.Size;
		cubeType = CubeManager.Type;
		CubeSizeChangerButtons((int)CubeManager.Size);
		adOffset = Advertising.UserRemovedAds() ? 0.0f : 20.0f;
	}

	/// <summary>
	/// Escape (the Android back key in Unity) goes straight to MainMenu; unlike OnHomeButtonPressed
	/// it does not copy the control values into CubeManager before leaving.
	/// </summary>
	protected void Update()
	{
		if (Input.GetKey(KeyCode.Escape))
		{
			SceneManager.LoadScene("MainMenu");
			return;
		}

		// Polled every frame: if reachability drops to none while a purchase is pending, the flag
		// and overlay are cleared and a NoInternetConnection warning is queued, which
		// OnMessageBoxButtonPressed simply dismisses.
		if (purchaseInProgress && Application.internetReachability == NetworkReachability.NotReachable)
		{
			SetPurchaseInProgress(false);
			Debug.LogError("SkinChooser: Lost connection to internet during purchase.");
			MessageBoxQueue.Instance.CreateWarningMessage(this, "Lost connection to internet, aborting purchase.", "Purchase Aborted",
												"NoInternetConnection", MessageBoxButtonPreset.Okay);
			return;
		}
	}

	/// <summary>
	/// The events are reached through the Unibiller type and outlive this scene, so the handlers
	/// are removed here to stop callbacks into a destroyed menu.
	/// </summary>
	protected void OnDestroy()
	{
		if (unibillListenersActive)
		{
			Debug.Log("SkinChooser: Removing Unibill event listeners.");
			Unibiller.onPurchaseCompleteEvent -= OnPurchaseCompleted;
			Unibiller.onPurchaseDeferred -= OnPurchaseDeferred;
			Unibiller.onPurchaseRefunded -= OnPurchaseRefunded;
			Unibiller.onPurchaseCancelled -= OnPurchaseCancelled;
			Unibiller.onPurchaseFailed -= OnPurchaseFailed;
			Unibiller.onTransactionsRestored -= OnTransactionsRestored;
			unibillListenersActive = false;
		}
	}

	/// <summary>
	/// The first LateUpdate only sets initialized; from the second on, UpdateShadows runs every
	/// frame, so shadows follow any layout change made during the frame.
	/// </summary>
	protected void LateUpdate()
	{
		if (!shadowsUpdated && initialized)
			UpdateShadows();
		initialized = true;
	}

	/// <summary>
	/// Creates one shadow Image per skin button, parented to the canvas. Buttons are detached first
	/// and re-attached afterwards because SetParent appends a child at the end of the sibling list;
	/// the shadows therefore precede the buttons and Unity UI draws them underneath.
	/// </summary>
	protected void InitShadows()
	{
		if (!ShadowsEnabled || ShadowSprite == null)
			return;
		Button[] buttons = new Button[SkinButtons.Length];
		for (int i = 0; i < SkinButtons.Length; i++)
			buttons[i] = SkinButtons[i].GetComponent<Button>();
		if (buttons == null || buttons.Length == 0)
			return;
		// First, let's detach all the buttons from the UICanvas
		for (int i = 0; i < SkinButtons.Length; i++)
			SkinButtons[i].transform.SetParent(null);
		// Create the list
		skinButtonShadows = new List<Image>(buttons.Length);
		// Create the Image components
		GameObject go = null;
		Image image = null;
		for (int i = 0; i < buttons.Length; i++)
		{
			// Each shadow gets its own GameObject named after its index, for example
			// SkinButton0ShadowImage.
			go = new GameObject("SkinButton" + i + "ShadowImage");
			go.AddComponent<RectTransform>();
			image = go.AddComponent<Image>();
			image.sprite = ShadowSprite;
			// Parented to the canvas, not to the button, so UpdateShadows can copy the button's
			// anchoredPosition directly; the buttons are re-attached to the canvas below, which
			// keeps both in the same parent space.
			image.transform.SetParent(UICanvas.transform);
			skinButtonShadows.Add(image);
		}
		// Finally, re-attach the buttons to the UICanvas (to preserve hierarchy order)
		for (int i = 0; i < SkinButtons.Length; i++)
			SkinButtons[i].transform.SetParent(UICanvas.transform);
		// Update the shadows to match the buttons
		UpdateShadows();
	}

	/// <summary>
	/// Acts only on a real change, so PurchaseStart and PurchaseStop on RenmetoSceneManager are
	/// called once per transition and never twice in a row; the overlay is shown or hidden with the
	/// flag.
	/// </summary>
	protected void SetPurchaseInProgress(bool purchaseInProgress)
	{
		if (this.purchaseInProgress == purchaseInProgress)
			return;
		if (purchaseInProgress)
			RenmetoSceneManager.Instance.PurchaseStart();
		else
			RenmetoSceneManager.Instance.PurchaseStop();
		this.purchaseInProgress = purchaseInProgress;
		InputBlockOverlay.gameObject.SetActive(this.purchaseInProgress);
	}

	/// <summary>
	/// Unity calls this when the RectTransform's size changes, for example on rotation, so the
	/// whole screen is laid out again.
	/// </summary>
	protected void OnRectTransformDimensionsChange()
	{
		UpdateLayout();
	}

	/// <summary>
	/// Ignored while any message is queued. The int cast stores the slider in whole seconds, e.g.
	/// 12.7 becomes 12, before settings are saved and MainMenu loads.
	/// </summary>
	public void OnHomeButtonPressed()
	{
		if (MessageBoxQueue.Instance.NumberOfMessagesInQueue() > 0)
			return;
		CubeManager.Size = cubeSize;
		CubeManager.Type = cubeType;
		CubeManager.InspectionTime = (int)TimerSlider.value;
		CubeManager.Timer = TimerToggle.isOn;
		CubeManager.SaveSettings();
		SceneManager.LoadScene("MainMenu");
	}

	public void OnRestoreTransactionsButtonPressed()
	{
		PromptRestoreTransactions();
	}

	/// <summary>
	/// Shows the slider when the timer is on and the Free Play text when it is off; UpdateLayout
	/// gives both the same position, so one of them fills that spot.
	/// </summary>
	public void OnTimerToggled()
	{
		if (MessageBoxQueue.Instance.NumberOfMessagesInQueue() > 0)
			return;
		TimerSlider.gameObject.SetActive(TimerToggle.isOn);
		FreePlayText.gameObject.SetActive(!TimerToggle.isOn);
		CubeManager.Timer = TimerToggle.isOn;
		CubeManager.SaveSettings();
		UpdateInspectionTimeText();
	}

	/// <summary>
	/// Saves on every change; the int cast truncates, so a slider value of 12.7 is stored as 12.
	/// </summary>
	public void OnTimerSliderValueChanged()
	{
		if (MessageBoxQueue.Instance.NumberOfMessagesInQueue() > 0)
			return;
		CubeManager.InspectionTime = (int)TimerSlider.value;
		CubeManager.SaveSettings();
		UpdateInspectionTimeText();
	}

	/// <summary>
	/// Receives the CubeSize value as an int from a size button. Each active object tagged
	/// SizeButton whose name contains that number as text is drawn fully opaque and the rest at
	/// half alpha; for example 4 highlights an object whose name contains "4". The labels are
	/// refreshed because they depend on the size.
	/// </summary>
	public void CubeSizeChangerButtons(int size)
	{
		if (MessageBoxQueue.Instance.NumberOfMessagesInQueue() > 0)
			return;
		cubeSize = (CubeSize)size;
		CubeManager.Size = cubeSize;
		CubeManager.SaveSettings();
		for (int i = 0; i < GameObject.FindGameObjectsWithTag("SizeButton").Length; i++)
		{
			GameObject obj = GameObject.FindGameObjectsWithTag("SizeButton")[i];
			if (obj.name.Contains(size.ToString()))
				obj.GetComponent<Image>().color = Color.white;
			else
				obj.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
		}
		UpdateSavedText();
	}

	/// <summary>
	/// Locked skins start a purchase instead of being chosen; an unlocked skin becomes the current
	/// type and opens the new or load cube prompt. The type is not saved here; each reply to that
	/// prompt saves it.
	/// </summary>
	public void CubeTypeButtonPressed(int type)
	{
		if (purchaseInProgress)
		{
			Debug.LogWarning("SkinChooser: Purchase in progress! Please complete or cancel this purchase before starting another.");
			return;
		}
		if (!IsSkinUnlocked((CubeType)type))
		{
			BuySkin((CubeType)type);
			return;
		}
		cubeType = (CubeType)type;
		CubeManager.Type = cubeType;
		StartMessageBoxProcess();
	}

	/// <summary>
	/// CubeManager.CheckCube picks the prompt: false gives a Yes/No StartNewCube prompt, true gives
	/// a StartOldCube prompt showing CubeManager's time and moves text, with an extra Reset button.
	/// </summary>
	protected void StartMessageBoxProcess()
	{
		if (MessageBoxQueue.Instance.NumberOfMessagesInQueue() > 0)
			return;
		string name = GetCubeName();
		if (!CubeManager.CheckCube())
			MessageBoxQueue.Instance.CreateMessage(this, "Would you like to start a new\n" + name + "?", "New Cube",
												   "StartNewCube", MessageBoxType.Information, MessageBoxButtonPreset.YesNo);
		else
			MessageBoxQueue.Instance.CreateMessage(this, name + ":\n" + CubeManager.GetCubeTimeAndMoves(), "Load Cube",
												   "StartOldCube", MessageBoxType.Information, MessageBoxButtonPreset.YesNoReset);
	}

	/// <summary>
	/// Builds the display name: sizes other than Two, Four and Five read as 3x3, WoodNew and
	/// IconNew lose their suffix, and other types use the enum name. Example: Four with WoodNew
	/// gives "4x4 Wood Cube"; Three with Neon gives "3x3 Neon Cube".
	/// </summary>
	protected string GetCubeName()
	{
		string name;
		switch (cubeSize)
		{
			case CubeSize.Two:
				name = "2x2 ";
				break;
			case CubeSize.Four:
				name = "4x4 ";
				break;
			case CubeSize.Five:
				name = "5x5 ";
				break;
			default:
				name = "3x3 ";
				break;
		}
		switch (cubeType)
		{
			case CubeType.WoodNew:
				name += "Wood";
				break;
			case CubeType.IconNew:
				name += "Icon";
				break;
			default:
				name += cubeType.ToString();
				break;
		}
		name += " Cube";
		return name;
	}

	/// <summary>
	/// Branches on the message ID. A Yes on either start prompt saves settings and loads
	/// PictureCubeScene for Picture cubes, or requests a start_game ad and loads CubeScene for the
	/// others; those paths do not return, so they fall through the remaining ID checks to the final
	/// Dismiss.
	/// </summary>
	public void OnMessageBoxButtonPressed(MessageBox messageBox, MessageBoxButtonInfo buttonInfo)
	{
		if (messageBox == null || buttonInfo == null)
			return;

		if (messageBox.checkID("NoInternetConnection"))
		{
			messageBox.Dismiss();
			return;
		}

		if (messageBox.checkID("StartNewCube"))
		{
			if (buttonInfo.IsYesButton)
			{
				CubeManager.SaveSettings();
				if (CubeManager.Type == CubeType.Picture)
					SceneManager.LoadScene("PictureCubeScene");
				else
				{
					Advertising.ShowGeneralAd("start_game");
					SceneManager.LoadScene("CubeScene");
				}
			}
			else
			{
				// Declining keeps the menu open; a Picture choice without picture.jpg in
				// persistentDataPath falls back to Classic, so the saved type does not point at a
				// missing image.
				if (!File.Exists(Path.Combine(Application.persistentDataPath, "picture.jpg")) && CubeManager.Type == CubeType.Picture)
				{
					cubeType = CubeType.Classic;
					CubeManager.Type = CubeType.Classic;
				}
				CubeManager.SaveSettings();
				messageBox.Dismiss();
				return;
			}
		}

		if (messageBox.checkID("StartOldCube"))
		{
			if (buttonInfo.IsYesButton)
			{
				CubeManager.SaveSettings();
				if (CubeManager.Type == CubeType.Picture)
					SceneManager.LoadScene("PictureCubeScene");
				else
				{
					Advertising.ShowGeneralAd("start_game");
					SceneManager.LoadScene("CubeScene");
				}
			}
			else
			{
				// Reset deletes nothing yet: it queues a DeleteCube confirmation and dismisses
				// this box, and deletion happens only on a Yes to that confirmation.
				if (buttonInfo.IsResetButton)
				{
					MessageBoxQueue.Instance.CreateErrorMessage(this, "Are you sure you want to reset the\n" + GetCubeName() + "?\nThis action can't be reversed!",
																"Reset Cube", "DeleteCube", MessageBoxButtonPreset.YesNo);
					messageBox.Dismiss();
					return;
				}
				if (!File.Exists(Path.Combine(Application.persistentDataPath, "picture.jpg")) && CubeManager.Type == CubeType.Picture)
				{
					cubeType = CubeType.Classic;
					CubeManager.Type = CubeType.Classic;
				}
				CubeManager.SaveSettings();
				messageBox.Dismiss();
				return;
			}
		}

		if (messageBox.checkID("DeleteCube"))
		{
			if (buttonInfo.IsYesButton)
			{
				// After deleting, the same Picture fallback applies, settings are saved, and the
				// labels are refreshed so the buttons show what CubeManager now reports.
				CubeManager.DeleteCube();
				if (!File.Exists(Path.Combine(Application.persistentDataPath, "picture.jpg")) && CubeManager.Type == CubeType.Picture)
				{
					cubeType = CubeType.Classic;
					CubeManager.Type = CubeType.Classic;
				}
				CubeManager.SaveSettings();
				UpdateSavedText();
				messageBox.Dismiss();
				return;
			}
			else
			{
				if (!File.Exists(Path.Combine(Application.persistentDataPath, "picture.jpg")) && CubeManager.Type == CubeType.Picture)
				{
					cubeType = CubeType.Classic;
					CubeManager.Type = CubeType.Classic;
				}
				CubeManager.SaveSettings();
				messageBox.Dismiss();
				return;
			}
		}

		if (messageBox.checkID("StoreUnavailable"))
		{
			messageBox.Dismiss();
			return;
		}

		if (messageBox.checkID("AwaitingApproval"))
		{
			messageBox.Dismiss();
			return;
		}

		if (messageBox.checkID("PurchaseFailed"))
		{
			messageBox.Dismiss();
			return;
		}

		// Yes asks Unibiller to restore; the outcome arrives later through OnTransactionsRestored.
		if (messageBox.checkID("RestoreTransactions"))
		{
			if (buttonInfo.IsYesButton)
				RestoreTransactions();
			messageBox.Dismiss();
			return;
		}

		if (messageBox.checkID("TransactionRestoreSucceeded"))
		{
			messageBox.Dismiss();
			return;
		}

		if (messageBox.checkID("TransactionRestoreFailed"))
		{
			messageBox.Dismiss();
			return;
		}

		// Any other ID, and the start-prompt Yes paths that fall through, end here.
		messageBox.Dismiss();
	}

	/// <summary>
	/// Lays out each control in canvas pixels from UICanvas.pixelRect, mostly anchored and pivoted
	/// at the parent's center and sized as fractions of the header height. Example on a 1080x1920
	/// canvas: the header is 1080 wide and 1920*0.175 = 336 tall, with anchored y = 1920/2 - 336/2
	/// = 792. Later blocks read earlier results (header rect, corner width, text widths), so their
	/// order matters.
	/// </summary>
	protected void UpdateLayout()
	{
		// Set the anchors and pivots of the header panel to center
		HeaderPanel.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
		HeaderPanel.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
		HeaderPanel.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
		// Set the size of the HeaderPanel relative to the parent
		HeaderPanel.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, UICanvas.pixelRect.width);
		// Height uses the longer canvas side, so the header keeps the same height when the device
		// rotates.
		HeaderPanel.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, (UICanvas.pixelRect.height > UICanvas.pixelRect.width ?
			UICanvas.pixelRect.height : UICanvas.pixelRect.width) * 0.175f);
		// Now move the header to the top
		HeaderPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, UICanvas.pixelRect.height / 2 -
			HeaderPanel.GetComponent<RectTransform>().rect.height / 2);
		// Set the anchors and pivots
		UpperBarImage.rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
		UpperBarImage.rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
		UpperBarImage.rectTransform.pivot = new Vector2(0.5f, 0.5f);
		LowerBarImage.rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
		LowerBarImage.rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
		LowerBarImage.rectTransform.pivot = new Vector2(0.5f, 0.5f);
		// Set the size
		UpperBarImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, HeaderPanel.rect.width);
		// Each bar is half the header height; the lines below put the upper bar on the top half
		// and the lower bar on the bottom half, e.g. y = +84 and -84 for a 336 header.
		UpperBarImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, HeaderPanel.rect.height / 2.0f);
		LowerBarImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, HeaderPanel.rect.width);
		LowerBarImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, HeaderPanel.rect.height / 2.0f);
		// Now move them to the top
		UpperBarImage.rectTransform.anchoredPosition = new Vector2(0.0f, HeaderPanel.rect.height / 2 - UpperBarImage.rectTransform.rect.height / 2);
		LowerBarImage.rectTransform.anchoredPosition = new Vector2(0.0f, -(HeaderPanel.rect.height / 2) + LowerBarImage.rectTransform.rect.height / 2);
		// Set the corner images's size
		float cornerImageAspect = (float)CornerImage.sprite.rect.width / (float)CornerImage.sprite.rect.height;
		float cornerImageSize = HeaderPanel.rect.height * 1.145f;
		CornerImage.rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
		CornerImage.rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
		CornerImage.rectTransform.pivot = new Vector2(0.5f, 0.5f);
		CornerImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, cornerImageSize * cornerImageAspect);
		CornerImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, cornerImageSize);
		// Now move the top corner image to the top left corner
		CornerImage.rectTransform.anchoredPosition = new Vector2(-(HeaderPanel.rect.width / 2) + CornerImage.rectTransform.rect.width / 2,
			HeaderPanel.rect.height / 2 - CornerImage.rectTransform.rect.height / 2);
		// Calculate and store the cornerImageOffset for later
		float cornerImageOffset = CornerImage.rectTransform.rect.width * 0.925f;
		// Set the icon's size
		float homeImageAspect = (float)HomeButton.image.sprite.rect.width / (float)HomeButton.image.sprite.rect.height;
		// The home icon is 70% of the header height, at the left edge, nudged right by 2.5% of the
		// corner width and up by 1.25% of the header height.
		float iconSize = HeaderPanel.rect.height * 0.7f;
		HomeButton.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
		HomeButton.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
		HomeButton.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
		HomeButton.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, iconSize * homeImageAspect);
		HomeButton.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, iconSize);
		// Now move the icon so it's in the top left corner
		HomeButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-(HeaderPanel.rect.width / 2) +
			HomeButton.GetComponent<RectTransform>().rect.width / 2 + CornerImage.rectTransform.rect.width * 0.025f,
			HeaderPanel.rect.height * 0.0125f);
		// Set the start game text's size
		float startGameTextImageAspect = (float)StartGameTextImage.sprite.rect.width / (float)StartGameTextImage.sprite.rect.height;
		// The title image is 80% of the upper bar's height; if it plus cornerImageOffset exceeds
		// the header width, it shrinks to end at 97.5% of that width, keeping its aspect. It sits
		// beside the corner image, 10% of its own height below the upper bar's center.
		float startGameTextImageSize = UpperBarImage.rectTransform.rect.height * 0.8f;
		StartGameTextImage.rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
		StartGameTextImage.rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
		StartGameTextImage.rectTransform.pivot = new Vector2(0.5f, 0.5f);
		StartGameTextImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, startGameTextImageSize * startGameTextImageAspect);
		StartGameTextImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, startGameTextImageSize);
		// Now check if the icon is overlapping with the text and if so resize the text
		if (cornerImageOffset + StartGameTextImage.rectTransform.rect.width > HeaderPanel.rect.width)
		{
			// Resize the text
			float newSize = HeaderPanel.rect.width * 0.975f - cornerImageOffset;
			StartGameTextImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, newSize);
			StartGameTextImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, newSize / startGameTextImageAspect);
		}
		// Now move the text to the top left of the upperbar, beside the icon
		StartGameTextImage.rectTransform.anchoredPosition = new Vector2(
			-(HeaderPanel.rect.width / 2) + StartGameTextImage.rectTransform.rect.width / 2 + cornerImageOffset,
			HeaderPanel.rect.height / 2 - UpperBarImage.rectTransform.rect.height / 2 - StartGameTextImage.rectTransform.rect.height * 0.1f);
		// Set the restore transactions buttons size
		float restoreTransactionsButtonSize = StartGameTextImage.rectTransform.rect.height * 0.78f;
		// The restore button is a square 78% of the title's height, right-aligned in the upper bar
		// with a margin of 5% of the bar height. The next test shrinks the title again so title,
		// button and two margins fit; the title's x is then recomputed for its new width while its
		// earlier y is kept.
		float restoreTransactionsButtonMargin = UpperBarImage.rectTransform.rect.height * 0.05f;
		RestoreTransactionsButton.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
		RestoreTransactionsButton.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
		RestoreTransactionsButton.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
		RestoreTransactionsButton.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, restoreTransactionsButtonSize);
		RestoreTransactionsButton.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, restoreTransactionsButtonSize);
		// Move the button to the top right of the upperbar, then resize the text if it overlaps the button
		RestoreTransactionsButton.GetComponent<RectTransform>().anchoredPosition = new Vector2((HeaderPanel.rect.width / 2) -
			RestoreTransactionsButton.GetComponent<RectTransform>().rect.width / 2 - restoreTransactionsButtonMargin,
			HeaderPanel.rect.height / 2 - UpperBarImage.rectTransform.rect.height / 2);
		// Example: header 1080, offset 300, title 700, button 100, margin 8 gives 300+700+16+100 =
		// 1116 > 1080, so the title becomes 1080-300-100-16 = 664 wide.
		if (cornerImageOffset + StartGameTextImage.rectTransform.rect.width + restoreTransactionsButtonMargin * 2.0f + restoreTransactionsButtonSize
			> HeaderPanel.rect.width)
		{
			float newSize = HeaderPanel.rect.width - cornerImageOffset - restoreTransactionsButtonSize - restoreTransactionsButtonMargin * 2.0f;
			StartGameTextImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, newSize);
			StartGameTextImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, newSize / startGameTextImageAspect);
		}
		// Now move the text to the top left of the upperbar, beside the icon
		StartGameTextImage.rectTransform.anchoredPosition = new Vector2(
			-(HeaderPanel.rect.width / 2) + StartGameTextImage.rectTransform.rect.width / 2 + cornerImageOffset,
			StartGameTextImage.rectTransform.anchoredPosition.y);
		// Set the anchors and pivot of the text
		int fontSize = (int)(HeaderPanel.rect.height * 0.175f);
		// Font sizes are truncated to int: a 336 header gives 58 for the timer and inspection
		// texts, 50 for Free Play, and a margin of 8.4.
		int freePlayFontSize = (int)(HeaderPanel.rect.height * 0.15f);
		float margin = HeaderPanel.rect.height * 0.025f;
		TimerText.fontSize = fontSize;
		TimerText.rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
		TimerText.rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
		TimerText.rectTransform.pivot = new Vector2(0.5f, 0.5f);
		// TimerText's width comes from its preferredWidth at this font size, and availableSpace
		// below subtracts it.
		TimerText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, TimerText.preferredWidth);
		TimerText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, fontSize);
		// Set the anchors 
		float toggleSize = HeaderPanel.rect.height * 0.285f;
		TimerToggle.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
		TimerToggle.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
		TimerToggle.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
		TimerToggle.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, toggleSize);
		TimerToggle.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, toggleSize);
		// Set the available space for inspection time text and slider
		float availableSpace = HeaderPanel.rect.width - cornerImageOffset - TimerText.rectTransform.rect.width;
		// Given the available space, set the size of the timer slider
		float timerSliderWidth = availableSpace * 0.9f;
		// availableSpace is the header width left after cornerImageOffset and the timer label; the
		// slider takes 90% of it, and its placement below leaves 5% free on each side.
		float timerSliderHeight = HeaderPanel.rect.height * 0.275f;
		TimerSlider.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
		TimerSlider.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
		TimerSlider.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
		TimerSlider.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, timerSliderWidth);
		TimerSlider.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, timerSliderHeight);
		// Set the size of the minimum and maximum time images
		float timerImageSize = HeaderPanel.rect.height * 0.285f;
		TimerSliderMinTime.rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
		TimerSliderMinTime.rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
		TimerSliderMinTime.rectTransform.pivot = new Vector2(0.5f, 0.5f);
		TimerSliderMaxTime.rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
		TimerSliderMaxTime.rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
		TimerSliderMaxTime.rectTransform.pivot = new Vector2(0.5f, 0.5f);
		// The min and max time images are squares 28.5% of the header height whose centers sit 20%
		// of their width inside each end of the slider; both offsets use the min image's width,
		// which equals the max image's.
		TimerSliderMinTime.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, timerImageSize);
		TimerSliderMinTime.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, timerImageSize);
		TimerSliderMaxTime.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, timerImageSize);
		TimerSliderMaxTime.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, timerImageSize);
		// Now position the minimum and maximum time images
		TimerSliderMinTime.rectTransform.anchoredPosition = new Vector2(-(TimerSlider.GetComponent<RectTransform>().rect.width / 2) +
			TimerSliderMinTime.rectTransform.rect.width * 0.2f, 0.0f);
		TimerSliderMaxTime.rectTransform.anchoredPosition = new Vector2(TimerSlider.GetComponent<RectTransform>().rect.width / 2 -
			TimerSliderMinTime.rectTransform.rect.width * 0.2f, 0.0f);
		// Set the handle size
		float timerSliderHandleSize = HeaderPanel.rect.height * 0.28f;
		TimerSliderHandle.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, timerSliderHandleSize);
		TimerSliderHandle.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, timerSliderHandleSize);
		// Set the anchors and pivot of the inspection time text
		InspectionTimeText.rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
		InspectionTimeText.rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
		InspectionTimeText.rectTransform.pivot = new Vector2(0.5f, 0.5f);
		FreePlayText.rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
		FreePlayText.rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
		FreePlayText.rectTransform.pivot = new Vector2(0.5f, 0.5f);
		// Set the size of the inspection time text
		InspectionTimeText.fontSize = fontSize;
		FreePlayText.fontSize = freePlayFontSize;
		InspectionTimeText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, InspectionTimeText.preferredWidth);
		InspectionTimeText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, fontSize);
		FreePlayText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, FreePlayText.preferredWidth);
		FreePlayText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, freePlayFontSize);
		// Finally, check if the texts are wider than the available space and resize them if need be
		while (InspectionTimeText.rectTransform.rect.width > availableSpace)
		{
			// Reduce the size of the text
			--fontSize;
			// Shrinks one font step at a time until the inspection text fits availableSpace,
			// resizing TimerText in step so both labels keep one size; it stops at size 2 even if
			// the text is still too wide.
			TimerText.fontSize = fontSize;
			InspectionTimeText.fontSize = fontSize;
			TimerText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, TimerText.preferredWidth);
			TimerText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, fontSize);
			InspectionTimeText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, InspectionTimeText.preferredWidth);
			InspectionTimeText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, fontSize);
			if (fontSize <= 2)
				break;
		}
		// Free Play shrinks separately from its own smaller starting size, with the same floor of
		// 2.
		while (FreePlayText.rectTransform.rect.width > availableSpace)
		{
			--freePlayFontSize;
			FreePlayText.fontSize = freePlayFontSize;
			FreePlayText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, FreePlayText.preferredWidth);
			FreePlayText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, freePlayFontSize);
			if (freePlayFontSize <= 2)
				break;
		}
		// Set the anchors and pivots of the input block overlay to the center
		InputBlockOverlay.rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
		// The overlay is centered and sized to the full canvas so it lies over every control while
		// a purchase is pending.
		InputBlockOverlay.rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
		InputBlockOverlay.rectTransform.pivot = new Vector2(0.5f, 0.5f);
		// Set the size of the input block overlay to the size of the UICanvas
		InputBlockOverlay.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, UICanvas.pixelRect.width);
		InputBlockOverlay.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, UICanvas.pixelRect.height);
		// Now position it so it covers the entire UICanvas
		InputBlockOverlay.rectTransform.anchoredPosition = new Vector2(0.0f, 0.0f);
		// Now position the controls
		TimerText.rectTransform.anchoredPosition = new Vector2(-(HeaderPanel.rect.width / 2) + TimerText.rectTransform.rect.width / 2 + cornerImageOffset,
			-(HeaderPanel.rect.height / 2) + LowerBarImage.rectTransform.rect.height - margin - TimerText.rectTransform.rect.height / 2);
		// TimerText's top sits margin below the header's vertical center, which is the lower bar's
		// top edge; the toggle is centered under the label, directly below its bottom.
		TimerToggle.GetComponent<RectTransform>().anchoredPosition = new Vector2(-(HeaderPanel.rect.width / 2) + cornerImageOffset +
			TimerText.rectTransform.rect.width / 2, TimerText.rectTransform.anchoredPosition.y - TimerText.rectTransform.rect.height / 2 -
			TimerToggle.GetComponent<RectTransform>().rect.height / 2);
		// The inspection label is centered over the slider's x; the slider and Free Play text then
		// share that x and the toggle's y.
		InspectionTimeText.GetComponent<RectTransform>().anchoredPosition = new Vector2(HeaderPanel.rect.width / 2 -
			TimerSlider.GetComponent<RectTransform>().rect.width / 2 - (availableSpace - timerSliderWidth) / 2, TimerText.rectTransform.anchoredPosition.y);
		Vector2 positionSliderAndFreePlayText = new Vector2(InspectionTimeText.GetComponent<RectTransform>().anchoredPosition.x,
			TimerToggle.GetComponent<RectTransform>().anchoredPosition.y);
		TimerSlider.GetComponent<RectTransform>().anchoredPosition = positionSliderAndFreePlayText;
		FreePlayText.GetComponent<RectTransform>().anchoredPosition = positionSliderAndFreePlayText;
		// Set the size of the skin choosing buttons
		float skinSizeButtonSize = UICanvas.pixelRect.width * 0.2f;
		// Size buttons are 20% of the canvas width, at least 8 px and at most 64 px in landscape.
		// Starting at -1.8 sizes and stepping 1.2 sizes puts four centers at -1.8, -0.6, 0.6 and
		// 1.8 sizes, symmetric about the top center, 0.4 sizes below the header's height.
		skinSizeButtonSize = skinSizeButtonSize < 8 ? 8 : skinSizeButtonSize;
		if (UICanvas.pixelRect.width > UICanvas.pixelRect.height)
			skinSizeButtonSize = skinSizeButtonSize > 64 ? 64 : skinSizeButtonSize;
		float skinSizeButtonX = -(skinSizeButtonSize * 1.8f);
		float skinSizeButtonY = HeaderPanel.rect.height + skinSizeButtonSize * 0.4f;
		for (int i = 0; i < SizeButtons.Length; ++i)
		{
			SizeButtons[i].rectTransform.anchorMin = new Vector2(0.5f, 1.0f);
			SizeButtons[i].rectTransform.anchorMax = new Vector2(0.5f, 1.0f);
			SizeButtons[i].rectTransform.pivot = new Vector2(0.5f, 0.5f);
			SizeButtons[i].rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, skinSizeButtonSize);
			SizeButtons[i].rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, skinSizeButtonSize);
			// Now position them
			SizeButtons[i].rectTransform.anchoredPosition = new Vector2(skinSizeButtonX, -skinSizeButtonY);
			skinSizeButtonX += skinSizeButtonSize * 1.2f;
		}
		// Set the size of the buttons
		skinSizeButtonY = HeaderPanel.rect.height + skinSizeButtonSize;
		// Skin rows start below the size row using the size-button size; the skin size is then 30%
		// of the canvas width minus adOffset, at least 8 and at most 100 in landscape. Example in
		// portrait: width 1080 with adOffset 20 gives 1060*0.3 = 318.
		skinSizeButtonSize = (UICanvas.pixelRect.width - adOffset) * 0.3f;
		skinSizeButtonSize = skinSizeButtonSize < 8 ? 8 : skinSizeButtonSize;
		if (UICanvas.pixelRect.width > UICanvas.pixelRect.height)
			skinSizeButtonSize = skinSizeButtonSize > 100 ? 100 : skinSizeButtonSize;
		skinSizeButtonY += (UICanvas.pixelRect.width > UICanvas.pixelRect.height ? skinSizeButtonSize * 0.2f : skinSizeButtonSize * 0.28f);
		// Landscape uses two rows of four starting at -1.5 sizes; portrait uses rows of three,
		// three and two starting at -1 size, the last starting at -0.5 size so its two buttons are
		// centered. Example for 318: -318, 0, 318 per full row, then -159, 159.
		skinSizeButtonX = UICanvas.pixelRect.width > UICanvas.pixelRect.height ? -(skinSizeButtonSize * 1.5f) : -skinSizeButtonSize;
		for (int i = 0; i < SkinButtons.Length; ++i)
		{
			SkinButtons[i].rectTransform.anchorMin = new Vector2(0.5f, 1.0f);
			SkinButtons[i].rectTransform.anchorMax = new Vector2(0.5f, 1.0f);
			SkinButtons[i].rectTransform.pivot = new Vector2(0.5f, 0.5f);
			if (UICanvas.pixelRect.width > UICanvas.pixelRect.height)
			{
				// In landscape the drawn square is adOffset*0.33 smaller than the step, leaving
				// small gaps; with adOffset 20 that is 6.6 px.
				SkinButtons[i].rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, skinSizeButtonSize - adOffset * 0.33f);
				SkinButtons[i].rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, skinSizeButtonSize - adOffset * 0.33f);
			}
			else
			{
				SkinButtons[i].rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, skinSizeButtonSize);
				SkinButtons[i].rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, skinSizeButtonSize);
			}
			// Now position them
			SkinButtons[i].rectTransform.anchoredPosition = new Vector2(skinSizeButtonX, -skinSizeButtonY);
			skinSizeButtonX += skinSizeButtonSize;
			if (UICanvas.pixelRect.width > UICanvas.pixelRect.height)
			{
				if (i == 3)
				{
					// The second landscape row is 0.88 sizes lower, a little closer than one full
					// size.
					skinSizeButtonY += skinSizeButtonSize * 0.88f;
					skinSizeButtonX = -(skinSizeButtonSize * 1.5f);
				}
			}
			else
			{
				if (i == 2 || i == 5)
				{
					skinSizeButtonY += skinSizeButtonSize;
					skinSizeButtonX = i == 2 ? -skinSizeButtonSize : -(skinSizeButtonSize * 0.5f);
				}
			}
		}
		// Set the size of the "LOCKED" icons
		for (int i = 0; i < SkinButtons.Length; ++i)
		{
			// GetComponentsInChildren returns the button's own RectTransform at index 0, so index
			// 1 is the first child RectTransform, taken as the lock icon; it gets the full skin
			// size without the landscape reduction.
			RectTransform rectTransform = SkinButtons[i].GetComponentsInChildren<RectTransform>()[1];
			if (rectTransform != null)
			{
				rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, skinSizeButtonSize);
				rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, skinSizeButtonSize);
			}
		}
		// A failure while updating the labels is logged and leaves the layout already applied in
		// place.
		try
		{
			UpdateSavedText();
		}
		catch (Exception e)
		{
			Debug.LogError("Cannot update saved text:");
			Debug.LogException(e);
		}
	}

	/// <summary>
	/// Writes each skin button's time-and-moves text for the current cubeSize, with index i mapped
	/// to a fixed CubeType and any index past 7 treated as Classic. A null or empty result hides
	/// the label; otherwise it uses 13% of the header height as font size and is centered 13% up
	/// its parent's height.
	/// </summary>
	protected void UpdateSavedText()
	{
		int fontSize = (int)(HeaderPanel.rect.height * 0.13f);
		// We have to keep track of the old settings so we can compare file data without changing the selected button
		CubeSize oldSize = CubeManager.Size;
		CubeType oldType = CubeManager.Type;
		for (int i = 0; i < SkinButtons.Length; ++i)
		{
			Text button = SkinButtons[i].GetComponentInChildren<Text>();

			// Get the cube data but without changing the size and type that's currently selected
			string cubeTimeAndMoves;
			switch (i)
			{
				case 0:
				default:
					cubeTimeAndMoves = CubeManager.GetCubeTimeAndMoves(cubeSize, CubeType.Classic);
					break;
				case 1:
					cubeTimeAndMoves = CubeManager.GetCubeTimeAndMoves(cubeSize, CubeType.WoodNew);
					break;
				case 2:
					cubeTimeAndMoves = CubeManager.GetCubeTimeAndMoves(cubeSize, CubeType.IconNew);
					break;
				case 3:
					cubeTimeAndMoves = CubeManager.GetCubeTimeAndMoves(cubeSize, CubeType.Fruit);
					break;
				case 4:
					cubeTimeAndMoves = CubeManager.GetCubeTimeAndMoves(cubeSize, CubeType.Neon);
					break;
				case 5:
					cubeTimeAndMoves = CubeManager.GetCubeTimeAndMoves(cubeSize, CubeType.Diamond);
					break;
				case 6:
					cubeTimeAndMoves = CubeManager.GetCubeTimeAndMoves(cubeSize, CubeType.Crazy);
					break;
				case 7:
					cubeTimeAndMoves = CubeManager.GetCubeTimeAndMoves(cubeSize, CubeType.Picture);
					break;
			}
			if (!String.IsNullOrEmpty(cubeTimeAndMoves))
			{
				button.enabled = true;
				button.text = cubeTimeAndMoves;
				button.fontSize = fontSize;
				button.rectTransform.anchorMin = new Vector2(0.5f, 0.13f);
				button.rectTransform.anchorMax = new Vector2(0.5f, 0.13f);
				button.rectTransform.pivot = new Vector2(0.5f, 0.5f);
				button.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, button.preferredWidth);
				button.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, fontSize);
			}
			else
			{
				button.enabled = false;
				button.text = string.Empty;
			}
		}
		CubeManager.Size = oldSize;
		CubeManager.Type = oldType;
	}

	/// <summary>
	/// Makes each shadow 1% larger than its button, with the same anchors and anchoredPosition, so
	/// it is centered behind it; the loop follows skinButtonShadows, which InitShadows built with
	/// one entry per skin button.
	/// </summary>
	protected void UpdateShadows()
	{
		if (ShadowsEnabled && skinButtonShadows != null && skinButtonShadows.Count > 0)
		{
			Button[] buttons = new Button[SkinButtons.Length];
			for (int i = 0; i < skinButtonShadows.Count; i++)
			{
				buttons[i] = SkinButtons[i].GetComponent<Button>();
				skinButtonShadows[i].rectTransform.anchorMin = new Vector2(0.5f, 1.0f);
				skinButtonShadows[i].rectTransform.anchorMax = new Vector2(0.5f, 1.0f);
				skinButtonShadows[i].rectTransform.pivot = new Vector2(0.5f, 0.5f);
				skinButtonShadows[i].rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, SkinButtons[i].rectTransform.rect.width * 1.01f);
				skinButtonShadows[i].rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, SkinButtons[i].rectTransform.rect.height * 1.01f);
				skinButtonShadows[i].rectTransform.anchoredPosition = new Vector2(SkinButtons[i].rectTransform.anchoredPosition.x,
					SkinButtons[i].rectTransform.anchoredPosition.y);
			}
		}
	}

	/// <summary>
	/// Saves PlayerPrefs to disk when a purchase arrives, then clears the purchase state and
	/// refreshes the lock icons, which read purchase counts through IsSkinUnlocked.
	/// </summary>
	protected void OnPurchaseCompleted(PurchaseEvent purchase)
	{
		if (purchase != null)
		{
			PurchasableItem item = purchase.PurchasedItem;
			if (item != null)
			{
				PlayerPrefs.Save();
				FlurryManager.LogEvent("IAP: " + item.Id);
				Debug.Log("SkinChooser: Successfully purchased item: \"" + item.Id + "\".");
			}
		}
		SetPurchaseInProgress(false);
		UpdateSkinButtons();
	}

	/// <summary>
	/// Locks are not refreshed, but the purchase flag is cleared so the menu is usable while
	/// approval is pending, and an AwaitingApproval message is queued when the item is known.
	/// </summary>
	protected void OnPurchaseDeferred(PurchasableItem item)
	{
		if (item != null)
		{
			Debug.Log("SkinChooser: Purchase for item: \"" + item.Id + "\" has been deferred.");
			MessageBoxQueue.Instance.CreateInfoMessage(this, "Your purchase of " + item.name + " is awaiting approval!", "Awaiting Approval",
													   "AwaitingApproval", MessageBoxButtonPreset.Okay);
		}
		SetPurchaseInProgress(false);
	}

	/// <summary>
	/// Only refreshes the lock icons; the purchase flag is left as it is.
	/// </summary>
	protected void OnPurchaseRefunded(PurchasableItem item)
	{
		if (item != null)
		{
			Debug.Log("SkinChooser: Refunded purchase of item: \"" + item.Id + "\".");
		}
		UpdateSkinButtons();
	}

	/// <summary>
	/// Clears the purchase flag without any message.
	/// </summary>
	protected void OnPurchaseCancelled(PurchasableItem item)
	{
		if (item != null)
		{
			Debug.Log("SkinChooser: Purchase cancelled for item: \"" + item.Id + "\".");
		}
		SetPurchaseInProgress(false);
	}

	/// <summary>
	/// Logs and queues a PurchaseFailed message only when the item is known, but clears the
	/// purchase flag either way.
	/// </summary>
	protected void OnPurchaseFailed(PurchasableItem item)
	{
		if (item != null)
		{
			Debug.LogError("SkinChooser: Purchase failed for item: \"" + item.Id + "\".");
			MessageBoxQueue.Instance.CreateErrorMessage(this, "Failed to purchase " + item.name + ".", "Purchase Failed",
													   "PurchaseFailed", MessageBoxButtonPreset.Okay);
		}
		SetPurchaseInProgress(false);
	}

	/// <summary>
	/// The success message is queued only when no other message is waiting, while the failure
	/// message is always queued; on success the lock icons are refreshed from the restored purchase
	/// counts.
	/// </summary>
	protected void OnTransactionsRestored(bool success)
	{
		if (success)
		{
			string message = "Transactions restored successfully!";
			Debug.Log("SkinChooser: " + message);
			if (MessageBoxQueue.Instance.NumberOfMessagesInQueue() == 0)
				MessageBoxQueue.Instance.CreateInfoMessage(this, message, "Transactions Restored", "TransactionRestoreSucceeded",
														   MessageBoxButtonPreset.Okay);
			UpdateSkinButtons();
		}
		else
		{
			string message = "Failed to restore transactions!";
			Debug.LogError("SkinChooser: " + message);
			MessageBoxQueue.Instance.CreateErrorMessage(this, message, "Transaction Restore Failed", "TransactionRestoreFailed",
														MessageBoxButtonPreset.Okay);
		}
	}

	/// <summary>
	/// Asks for confirmation first; the Yes reply in OnMessageBoxButtonPressed calls
	/// RestoreTransactions.
	/// </summary>
	protected void PromptRestoreTransactions()
	{
		if (MessageBoxQueue.Instance.NumberOfMessagesInQueue() > 0)
			return;
		MessageBoxQueue.Instance.CreateInfoMessage(this, "Would you like to restore your in-app purchases?", "Restore Transactions",
												   "RestoreTransactions", MessageBoxButtonPreset.YesNo);
	}

	protected void RestoreTransactions()
	{
		Debug.Log("SkinChooser: Restoring transactions...");
		Unibiller.restoreTransactions();
	}

	/// <summary>
	/// Checks reachability, then whether Unibiller is initialised; either failure queues a message
	/// and leaves the purchase flag clear. Only the five paid skins map to product IDs;
	/// IsSkinUnlocked reports every other type as unlocked, so CubeTypeButtonPressed does not send
	/// them here.
	/// </summary>
	protected void BuySkin(CubeType skin)
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			Debug.LogWarning("SkinChooser: No internet connection detected.");
			MessageBoxQueue.Instance.CreateWarningMessage(this, "No internet connection detected, in-app purchases will be unavailable.",
														 "No Internet Connection", "NoInternetConnection", MessageBoxButtonPreset.Okay);
			return;
		}

		if (!Unibiller.Initialised)
		{
			Debug.LogWarning("SkinChooser: Cannot purchase skin, Unibill is not initialized.");
			MessageBoxQueue.Instance.CreateErrorMessage(this, "In-app purchases are unavailable, sorry!", "Store Unavailable",
														"StoreUnavailable", MessageBoxButtonPreset.Okay);
			return;
		}

		SetPurchaseInProgress(true);
		switch (skin)
		{
			case CubeType.WoodNew:
				Unibiller.initiatePurchase("wood_skin", string.Empty);
				break;
			case CubeType.IconNew:
				Unibiller.initiatePurchase("icon_skin", string.Empty);
				break;
			case CubeType.Fruit:
				Unibiller.initiatePurchase("fruit_skin", string.Empty);
				break;
			case CubeType.Neon:
				Unibiller.initiatePurchase("neon_skin", string.Empty);
				break;
			case CubeType.Diamond:
				Unibiller.initiatePurchase("diamond_skin", string.Empty);
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Example: with the timer on and InspectionTime 15 the text reads "Inspection Time: 15s".
	/// </summary>
	protected void UpdateInspectionTimeText()
	{
		if (TimerToggle.isOn)
			InspectionTimeText.text = "Inspection Time: " + CubeManager.InspectionTime.ToString() + "s";
		else
			InspectionTimeText.text = "Free Play";
	}

	/// <summary>
	/// Shows each button's lock icon while its skin is still locked, choosing the skin from the
	/// icon object's name: a name containing Wood follows WoodNew, Icon follows IconNew, and so on.
	/// A lock whose name matches none of the five is left unchanged.
	/// </summary>
	protected void UpdateSkinButtons()
	{
		for (int i = 0; i < SkinButtons.Length; ++i)
		{
			// If the lock image exists, check the name and enable/disable it accordingly
			GameObject lockGO = SkinButtons[i].GetComponentsInChildren<RectTransform>()[1].gameObject;
			if (lockGO != null)
			{
				if (lockGO.name.Contains("Wood"))
					lockGO.SetActive(!IsSkinUnlocked(CubeType.WoodNew));
				else if (lockGO.name.Contains("Icon"))
					lockGO.SetActive(!IsSkinUnlocked(CubeType.IconNew));
				else if (lockGO.name.Contains("Fruit"))
					lockGO.SetActive(!IsSkinUnlocked(CubeType.Fruit));
				else if (lockGO.name.Contains("Neon"))
					lockGO.SetActive(!IsSkinUnlocked(CubeType.Neon));
				else if (lockGO.name.Contains("Diamond"))
					lockGO.SetActive(!IsSkinUnlocked(CubeType.Diamond));
			}
		}
	}

	/// <summary>
	/// A paid skin is unlocked once Unibiller reports a purchase count above zero for its product
	/// ID; every other type counts as unlocked.
	/// </summary>
	protected bool IsSkinUnlocked(CubeType skin)
	{
		switch (skin)
		{
			case CubeType.WoodNew:
				return Unibiller.GetPurchaseCount("wood_skin") > 0;
			case CubeType.IconNew:
				return Unibiller.GetPurchaseCount("icon_skin") > 0;
			case CubeType.Fruit:
				return Unibiller.GetPurchaseCount("fruit_skin") > 0;
			case CubeType.Neon:
				return Unibiller.GetPurchaseCount("neon_skin") > 0;
			case CubeType.Diamond:
				return Unibiller.GetPurchaseCount("diamond_skin") > 0;
			default:
				return true;
		}
	}
}
