// The screen of other games: play and spotlight banners, the exit button, and a scroll view whose
// content panel MoreFunGUI fills with one button per product.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static partial void MoreFunScene()
	{
		// Every scene starts with the shared services, which survive scene loads.
		Services();
		Canvas canvas = Canvas("UICanvas");
		MoreFunGUI gui = Add<MoreFunGUI>("MoreFunGUI");
		gui.UICanvas = canvas;
		// These sprites carry real sizes: the background matches Host's 720 by 1280 screen and the
		// play banners are 720 by 400, not the 64 by 64 default.
		gui.BackgroundSprite = Placeholders.Sprite("MoreFunBackground", 720, 1280);
		gui.PlayButtonUpSprite = Placeholders.Sprite("PlayButtonUp", 720, 400);
		gui.PlayButtonDownSprite = Placeholders.Sprite("PlayButtonDown", 720, 400);

		gui.BackgroundImage = Image("BackgroundImage", canvas.transform);
		gui.BorderImage = Image("BorderImage", canvas.transform);
		gui.PlayButton = Button("PlayButton", canvas.transform, gui.OnPlayButtonPressed);
		// Button gave the image a default sprite named after the button; this replaces it with a
		// banner-sized one.
		gui.PlayButton.image.sprite = Placeholders.Sprite("PlayButton", 720, 400);
		gui.PlayButtonImage = Image("PlayButtonImage", canvas.transform);
		gui.SpotlightButton = Button("SpotlightButton", canvas.transform, gui.OnSpotlightButtonPressed);
		gui.SpotlightButton.image.sprite = Placeholders.Sprite("SpotlightButton", 720, 500);
		gui.SpotlightButtonImage = Image("SpotlightButtonImage", canvas.transform);
		gui.JalnodorBar = Image("JalnodorBar", canvas.transform);
		gui.JalnodorBar.sprite = Placeholders.Sprite("JalnodorBar", 720, 40);

		gui.MoreGamesBackdropImage = Image("MoreGamesBackdropImage", canvas.transform);
		// Rect makes the object with a RectTransform before the ScrollRect is added.
		gui.MoreGamesScrollView = Rect("MoreGamesScrollView", canvas.transform).gameObject.AddComponent<ScrollRect>();
		RectTransform panel = Rect("MoreGamesPanel", gui.MoreGamesScrollView.transform);
		// The same panel is the scroll view's content and MoreFunGUI's panel, so the product
		// buttons MoreFunGUI adds to it are what scrolls.
		gui.MoreGamesScrollView.content = panel;
		gui.MoreGamesPanel = panel;
		gui.ExitButton = Button("ExitButton", canvas.transform, gui.OnExitButtonPressed);
	}
}
