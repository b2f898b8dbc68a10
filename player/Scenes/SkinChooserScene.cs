// The skin and size chooser: a header with the home and restore buttons, the timer toggle and the
// inspection time slider; four size buttons (tag "SizeButton") and eight skin buttons, each with its
// lock image (paid skins) as first child and its saved-progress text; the input block overlay.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static readonly string[] skinButtonNames = { "Classic", "Wood", "Icon", "Fruit", "Neon", "Diamond", "Crazy", "Picture" };
	static readonly bool[] paidSkins = { false, true, true, true, true, true, false, false };

	static partial void SkinChooserScene()
	{
		Services();
		Canvas canvas = Canvas("Canvas");
		MessageBoxQueue(canvas);
		SkinChooserMenu menu = Add<SkinChooserMenu>("SkinChooserMenu");
		menu.UICanvas = canvas;

		RectTransform header = Rect("HeaderPanel", canvas.transform);
		menu.HeaderPanel = header;
		menu.UpperBarImage = Image("UpperBar", header);
		menu.LowerBarImage = Image("LowerBar", header);
		menu.CornerImage = Image("CornerImage", header);
		menu.HomeButton = Button("HomeButton", header, menu.OnHomeButtonPressed);
		menu.StartGameTextImage = Image("StartGameTextImage", header);
		menu.RestoreTransactionsButton = Button("RestoreTransactionsButton", header, menu.OnRestoreTransactionsButtonPressed);
		menu.TimerText = Text("TimerText", header, "Timer");
		menu.InspectionTimeText = Text("InspectionTimeText", header, "Inspection Time: 10s");
		menu.FreePlayText = Text("FreePlayText", header, "Free Play");
		menu.FreePlayText.gameObject.SetActive(false);

		// The scene is saved with the defaults (timer on, 10 s): the script's own settings then
		// only call the handlers where the saved values differ.
		Toggle toggle = Image("TimerToggle", header).gameObject.AddComponent<Toggle>();
		toggle.isOn = true;
		toggle.onValueChanged.AddListener(on => menu.OnTimerToggled());
		menu.TimerToggle = toggle;
		Slider slider = Add<Slider>("TimerSlider", header);
		slider.minValue = 0f;
		slider.maxValue = 15f;
		slider.wholeNumbers = true;
		slider.value = 10f;
		menu.TimerSliderMinTime = Image("TimerSliderMinTime", slider.transform);
		menu.TimerSliderMaxTime = Image("TimerSliderMaxTime", slider.transform);
		menu.TimerSliderHandle = Image("TimerSliderHandle", slider.transform);
		slider.handleRect = menu.TimerSliderHandle.rectTransform;
		slider.onValueChanged.AddListener(value => menu.OnTimerSliderValueChanged());
		menu.TimerSlider = slider;

		for (int size = 2; size <= 5; size++)
		{
			int chosen = size;
			Button button = Button("Size" + size + "Button", canvas.transform, () => menu.CubeSizeChangerButtons(chosen));
			button.gameObject.tag = "SizeButton";
			menu.SizeButtons[size - 2] = button.image;
		}
		menu.ShadowsEnabled = true;
		menu.ShadowSprite = Placeholders.Sprite("SkinButtonShadow");
		for (int i = 0; i < skinButtonNames.Length; i++)
		{
			int type = i + 1;
			Button button = Button(skinButtonNames[i] + "SkinButton", canvas.transform, () => menu.CubeTypeButtonPressed(type));
			if (paidSkins[i])
				Image(skinButtonNames[i] + "Lock", button.transform);
			Text("SavedProgressText", button.transform).enabled = false;
			menu.SkinButtons[i] = button.image;
		}

		menu.InputBlockOverlay = Image("InputBlockOverlay", canvas.transform);
		menu.InputBlockOverlay.gameObject.SetActive(false);
	}
}
