/*
 * Runs the solver screen, forwarding the Back, Last, Next and Reverse buttons to the SolveCube and
 * enabling Last and Next each frame only when the cube is not at its first or last move. Escape or
 * Back resets the cube's SolveThis, if it has one, and reloads the setup scene. Whenever the rect
 * size changes, all buttons and labels are resized and placed in proportion to the canvas width.
 * Whether ads were removed, read once in Awake, enlarges the buttons and decides how far
 * bottom-anchored elements are lifted.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class SolverUI : MonoBehaviour
{
    public Canvas UICanvas;
    public Image BackBtn;
    public Image LastBtn;
    public Image NextBtn;
    public Image ReverseBtn;
    public Text StepText;
    public Text InstText;
    public Text HoldText;
    public Text SolveText;
    public SolveCube theCube;
    /// <summary>
    /// 0 when the user removed ads, otherwise 100; it is added to the heights of the
    /// bottom-anchored Last, Next and Hold elements, and a value of 0 also enlarges the buttons in
    /// the layout.
    /// </summary>
    private float AdOffset;
    void Awake()
    {
        // With multitouch off, Unity reports only one touch at a time.
        Input.multiTouchEnabled = false;
        AdOffset = Advertising.UserRemovedAds() ? 0 : 100;
    }
    void Update()
    {
        // GetKey stays true while Escape is held, and the scene load happens at once; the return
        // skips the interactable updates for this frame.
        if (Input.GetKey(KeyCode.Escape))
        {
            BackBtnPressed();
            return;
        }
        // Recomputed every frame, so the step buttons follow the cube's position in the move list
        // without any extra notification.
        LastBtn.GetComponent<Button>().interactable = !theCube.AtMin();
        NextBtn.GetComponent<Button>().interactable = !theCube.AtMax();
    }

    public void BackBtnPressed()
    {
        // SolveThis may be null, for example when no verified cube was handed over; otherwise it
        // is reset before the scene changes.
        if (theCube.SolveThis != null)
        {
            theCube.SolveThis.Reset();
        }
        SceneManager.LoadScene("SolverSetupScene");
    }

    public void LastBtnPressed()
    {
        theCube.LastMove();
    }
    public void NextBtnPressed()
    {
        theCube.NextMove();
    }

    public void ReverseBtnPressed()
    {
        theCube.ReverseCube();
    }

    /// <summary>
    /// Only a box with the matching ID is handled, and either button just dismisses it; boxes with
    /// other IDs are left open.
    /// </summary>
    public void OnMessageBoxButtonPressed(MessageBox messageBox, MessageBoxButtonInfo buttonInfo)
    {
        if (messageBox == null || buttonInfo == null) return;
        if (messageBox.checkID("???"))
        {
            if (buttonInfo.IsYesButton)
            {
                messageBox.Dismiss();
                return;
            }
            messageBox.Dismiss();
            return;
        }
    }

    /// <summary>
    /// Unity calls this when the RectTransform's size changes, such as on a resolution or
    /// orientation change, so the layout is rebuilt then.
    /// </summary>
    protected void OnRectTransformDimensionsChange()
    {
        UpdateScreenLayout();
    }
    protected void UpdateScreenLayout()
    {
        // Button side is 10% of the canvas width, scaled by 1.33 when ads are removed, with a
        // floor of 8. Example: width 1080 gives 108, or about 143.6 without ads.
        float buttonAxis = UICanvas.pixelRect.width *.1f;
        buttonAxis *= AdOffset == 0 ? 1.33f : 1;
        buttonAxis = buttonAxis < 8 ? 8 : buttonAxis;

        // back button
        BackBtn.rectTransform.anchorMin = new Vector2(0, 1f);
        BackBtn.rectTransform.anchorMax = new Vector2(0, 1f);
        BackBtn.rectTransform.pivot = new Vector2(.5f, .5f);
        BackBtn.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, buttonAxis);
        BackBtn.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, buttonAxis);
        // Each button is centred 0.6 of its side from its corner, which leaves a gap of 0.1 side
        // between its edges and the screen. Example: side 108 gives centre 64.8 and half-width 54,
        // so the gap is 10.8.
        BackBtn.rectTransform.anchoredPosition = new Vector2(buttonAxis * .6f, -buttonAxis * .6f);

        // last button
        LastBtn.rectTransform.anchorMin = new Vector2(0, 0);
        LastBtn.rectTransform.anchorMax = new Vector2(0, 0);
        LastBtn.rectTransform.pivot = new Vector2(.5f, .5f);
        LastBtn.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, buttonAxis);
        LastBtn.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, buttonAxis);
        // AdOffset lifts the bottom-corner buttons by 100 units while ads are shown.
        LastBtn.rectTransform.anchoredPosition = new Vector2(buttonAxis * .6f, buttonAxis * .6f + AdOffset);

        // next button
        NextBtn.rectTransform.anchorMin = new Vector2(1, 0);
        NextBtn.rectTransform.anchorMax = new Vector2(1, 0);
        NextBtn.rectTransform.pivot = new Vector2(.5f, .5f);
        NextBtn.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, buttonAxis);
        NextBtn.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, buttonAxis);
        NextBtn.rectTransform.anchoredPosition = new Vector2(-buttonAxis * .6f, buttonAxis * .6f + AdOffset);

        // reverse button
        ReverseBtn.rectTransform.anchorMin = new Vector2(1f, 1f);
        ReverseBtn.rectTransform.anchorMax = new Vector2(1f, 1f);
        ReverseBtn.rectTransform.pivot = new Vector2(.5f, .5f);
        ReverseBtn.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, buttonAxis);
        ReverseBtn.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, buttonAxis);
        ReverseBtn.rectTransform.anchoredPosition = new Vector2(-buttonAxis * .6f, -buttonAxis * .6f);

        // step text label
        StepText.rectTransform.anchorMin = new Vector2(.5f, 1f);
        StepText.rectTransform.anchorMax = new Vector2(.5f, 1f);
        StepText.rectTransform.pivot = new Vector2(.5f, .5f);
        StepText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, UICanvas.pixelRect.width);
        StepText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, buttonAxis * 1.5f);
        StepText.rectTransform.anchoredPosition = new Vector2(0f, -buttonAxis * .6f);
        // Font sizes follow buttonAxis. At 108 this gives Step 36, Inst 43, Hold 54 and Solve 108.
        StepText.fontSize = Mathf.RoundToInt(buttonAxis * .33f);

        // instruction
        InstText.rectTransform.anchorMin = new Vector2(.5f, 1f);
        InstText.rectTransform.anchorMax = new Vector2(.5f, 1f);
        InstText.rectTransform.pivot = new Vector2(.5f, .5f);
        InstText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, UICanvas.pixelRect.width);
        InstText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, buttonAxis * 2f);
        InstText.rectTransform.anchoredPosition = new Vector2(0, -buttonAxis * 1.6f);
        InstText.fontSize = Mathf.RoundToInt(buttonAxis * .4f);

        // Hold Text
        HoldText.rectTransform.anchorMin = new Vector2(.5f, 0f);
        HoldText.rectTransform.anchorMax = new Vector2(.5f, 0f);
        HoldText.rectTransform.pivot = new Vector2(.5f, .5f);
        HoldText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, UICanvas.pixelRect.width);
        HoldText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, buttonAxis * 2f);
        HoldText.rectTransform.anchoredPosition = new Vector2(0, buttonAxis * .5f + AdOffset);
        HoldText.fontSize = Mathf.RoundToInt(buttonAxis * .5f);

        // Solve Text
        SolveText.rectTransform.anchorMin = new Vector2(.5f, 1f);
        SolveText.rectTransform.anchorMax = new Vector2(.5f, 1f);
        SolveText.rectTransform.pivot = new Vector2(.5f, .5f);
        SolveText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, UICanvas.pixelRect.width);
        SolveText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, buttonAxis * 1.5f);
        SolveText.rectTransform.anchoredPosition = new Vector2(0, -buttonAxis * .8f);
        SolveText.fontSize = Mathf.RoundToInt(buttonAxis);

    }
}
