/// <summary>
/// Shows a promotional screen that is set up from a JSON resource and laid out to fit the canvas.
/// Start calls Init, which checks that every inspector reference is assigned and parses the data
/// into features and products. Init then builds one button and one title per product inside the
/// scroll panel, sets sprites and sizes everything from the canvas pixel rect. Update rotates the
/// spotlight through the features, using each one's display duration. The spotlight and product
/// buttons open URLs, while exit, play and Escape load another scene. The initialized flag gates
/// updating, image and layout work, and OnRectTransformDimensionsChange reruns the layout whenever
/// the canvas size changes.
/// </summary>
public class MoreFunGUI : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Init checks each public reference from here to PlayButtonDownSprite for null and refuses to
    /// initialize if any of them is missing.
    /// </summary>
    public UnityEngine.Canvas UICanvas;
    public UnityEngine.UI.Image BackgroundImage;
    public UnityEngine.UI.Image BorderImage;
    public UnityEngine.UI.Button ExitButton;
    public UnityEngine.UI.Button PlayButton;
    public UnityEngine.UI.Button SpotlightButton;
    public UnityEngine.UI.Image PlayButtonImage;
    public UnityEngine.UI.Image SpotlightButtonImage;
    public UnityEngine.UI.Image MoreGamesBackdropImage;
    /// <summary>
    /// The header is created at runtime by CreateProductButtons and is never assigned in the
    /// inspector. UpdateLayout dereferences it, so it must exist before layout runs.
    /// </summary>
    protected UnityEngine.GameObject MoreGamesHeaderTextGameObject;
    protected UnityEngine.UI.Text MoreGamesHeaderText;
    public UnityEngine.UI.ScrollRect MoreGamesScrollView;
    public UnityEngine.Component MoreGamesPanel;
    /// <summary>
    /// The bar's sprite aspect ratio sets its height, and 35% of that height also pads the bottom
    /// of the scroll view in UpdateLayout.
    /// </summary>
    public UnityEngine.UI.Image JalnodorBar;
    public UnityEngine.Sprite BackgroundSprite;
    public UnityEngine.Sprite PlayButtonUpSprite;
    public UnityEngine.Sprite PlayButtonDownSprite;
    
    /// <summary>
    /// These paths are relative to a Resources folder and carry no file extension, as
    /// Resources.Load expects. Feature images load from MoreFun/Android/Features and product images
    /// from MoreFun/Android/Products, each followed by a name derived from the item's icon path.
    /// </summary>
    public const string MoreFunDataFileName = "MoreFunData";
    public const string MoreFunDataFilePath = "MoreFun";
    public const string MoreFunImageDirectoryPath = "MoreFun/Android";
    public const string MoreFunFeatureImageSubdirectoryName = "Features";
    public const string MoreFunProductImageSubdirectoryName = "Products";
    
    /// <summary>
    /// The pointer enter and exit handlers set this flag, and UpdatePlayButtonImage then picks
    /// PlayButtonDownSprite when it is true and PlayButtonUpSprite when it is false.
    /// </summary>
    protected bool PlayButtonHighlighted = false;
    protected bool SpotlightButtonHighlighted = false;
    protected string title;
    protected string shortName;
    protected System.Collections.Generic.List<MoreFunFeature> features;
    protected System.Collections.Generic.List<MoreFunProduct> products;
    /// <summary>
    /// This list runs parallel to productTitles and products: index i in each list refers to the
    /// same product. UpdateProductButtonsLayout indexes productTitles with the productButtons
    /// count, so both lists must grow together.
    /// </summary>
    protected System.Collections.Generic.List<UnityEngine.UI.Button> productButtons;
    protected System.Collections.Generic.List<UnityEngine.UI.Text> productTitles;
    /// <summary>
    /// This is the index into features of the entry now shown on the spotlight button. Update wraps
    /// it back to 0 when it reaches the end of the list.
    /// </summary>
    protected int currentFeatureIndex;
    /// <summary>
    /// Seconds spent on the current feature. When the feature advances, only its duration is
    /// subtracted, so any overshoot carries over to the next feature.
    /// </summary>
    protected float timeElapsed;
    
    /// <summary>
    /// The flag becomes true only after validation, parsing and button creation all succeed.
    /// Update, UpdateImages and every Update*Image and UpdateLayout method return early while it is
    /// false.
    /// </summary>
    protected bool initialized = false;

    protected static MoreFunGUI instance = null;
    
    protected void Start() {
        // This call runs before Init, so it happens even when Init later fails validation or
        // parsing.
        Advertising.DestroyBannerAd();
        Init();
    }

    /// <summary>
    /// Init returns true at once if it has already succeeded. Otherwise it validates, allocates the
    /// lists, parses, builds the product buttons, and only then sets initialized and performs the
    /// first image and layout pass. Any failure returns false and leaves initialized false.
    /// </summary>
    protected bool Init() {
        if (this.initialized) {
            return true;
        }
        
        bool initializationSuccess = true;
        
        // Each check only logs and clears the success flag without returning, so a single run
        // reports every missing reference instead of just the first.
        if (this.UICanvas == null) {
            UnityEngine.Debug.LogError("MoreFun: UICanvas must be set to an instance of an object.");
            initializationSuccess = false;
        }

        if (this.BackgroundImage == null) {
            UnityEngine.Debug.LogError("MoreFun: BackgroundImage must be set to an instance of an object.");
            initializationSuccess = false;
        }

        if (this.BorderImage == null) {
            UnityEngine.Debug.LogError("MoreFun: BorderImage must be set to an instance of an object.");
            initializationSuccess = false;
        }

        if (this.ExitButton == null) {
            UnityEngine.Debug.LogError("MoreFun: ExitButton must be set to an instance of an object.");
            initializationSuccess = false;
        }
        
        if (this.PlayButton == null) {
            UnityEngine.Debug.LogError("MoreFun: PlayButton must be set to an instance of an object.");
            initializationSuccess = false;
        }
        
        if (this.SpotlightButton == null) {
            UnityEngine.Debug.LogError("MoreFun: SpotlightButton must be set to an instance of an object.");
            initializationSuccess = false;
        }
        
        if (this.PlayButtonImage == null) {
            UnityEngine.Debug.LogError("MoreFun: PlayButtonImage must be set to an instance of an object.");
            initializationSuccess = false;
        }
        
        if (this.SpotlightButtonImage == null) {
            UnityEngine.Debug.LogError("MoreFun: SpotlightButtonImage must be set to an instance of an object.");
            initializationSuccess = false;
        }
        
        if (this.MoreGamesBackdropImage == null) {
            UnityEngine.Debug.LogError("MoreFun: MoreGamesBackdropImage must be set to an instance of an object.");
            initializationSuccess = false;
        }

        if (this.MoreGamesScrollView == null) {
            UnityEngine.Debug.LogError("MoreFun: MoreGamesScrollView must be set to an instance of an object.");
            initializationSuccess = false;
        }
        
        if (this.MoreGamesPanel == null) {
            UnityEngine.Debug.LogError("MoreFun: MoreGamesPanel must be set to an instance of an object.");
            initializationSuccess = false;
        }
        
        if (this.JalnodorBar == null) {
            UnityEngine.Debug.LogError("MoreFun: JalnodorBar must be set to an instance of an object.");
            initializationSuccess = false;
        }
        
        if (this.BackgroundSprite == null) {
            UnityEngine.Debug.LogError("MoreFun: BackgroundSprite must be set to an instance of a sprite.");
            initializationSuccess = false;
        }

        if (this.PlayButtonUpSprite == null) {
            UnityEngine.Debug.LogError("MoreFun: PlayButtonUpSprite must be set to an instance of a sprite.");
            initializationSuccess = false;
        }

        if (this.PlayButtonDownSprite == null) {
            UnityEngine.Debug.LogError("MoreFun: PlayButtonDownSprite must be set to an instance of a sprite.");
            initializationSuccess = false;
        }
        
        // The method returns before any list is allocated, so features and products stay null
        // after a validation failure. Update tests initialized before touching features for this
        // reason.
        if (false == initializationSuccess) {
            UnityEngine.Debug.LogError("MoreFun: Failed to initialize due to one or more components not being set.");
            return false;
        }
        
        // Initialize.
        this.features = new System.Collections.Generic.List<MoreFunFeature>();
        // The lists must exist before parsing because ParseMoreFunJSONDataFile appends to features
        // and products, and CreateProductButtons appends to productButtons and productTitles.
        this.products = new System.Collections.Generic.List<MoreFunProduct>();
        this.productButtons = new System.Collections.Generic.List<UnityEngine.UI.Button>();
        this.productTitles = new System.Collections.Generic.List<UnityEngine.UI.Text>();
        this.currentFeatureIndex = 0;
        
        // Parse the MoreFun JSON data file.
        if (false == ParseMoreFunJSONDataFile(MoreFunDataFileName, MoreFunDataFilePath)) {
            UnityEngine.Debug.LogError("MoreFun: Failed to initialize because MoreFun data file failed parsing.");
            return false;
        }

        // This runs while initialized is still false. The layout pass it triggers does not check
        // the flag, so it uses the panel's scene size until UpdateLayout resizes the panel and
        // lays the buttons out again.
        CreateProductButtons();
        
        // Done.
        initialized = true;
        
        // UpdateImages and UpdateLayout do nothing unless initialized is true, so they are called
        // only after the flag has been set.
        UnityEngine.Debug.Log("MoreFun: Initialized.");

        // Finalize the UI.
        UpdateImages();
        UpdateLayout();

        return true;
    }

    /// <summary>
    /// Builds the header text plus one button and one title per product, all parented under the
    /// scroll content panel. UpdateLayout places the header, so it is made even with no products.
    /// </summary>
    private void CreateProductButtons() {
        // The header is created even when there are no products, because UpdateLayout always sizes
        // and positions it. It is parented to the backdrop, so its position is an offset from the
        // backdrop's centre.
        this.MoreGamesHeaderTextGameObject = new UnityEngine.GameObject("HeaderText");
        this.MoreGamesHeaderText = this.MoreGamesHeaderTextGameObject.AddComponent<UnityEngine.UI.Text>();
        this.MoreGamesHeaderText.text = "More games we think you would enjoy";
        this.MoreGamesHeaderText.font = UnityEngine.Resources.GetBuiltinResource(typeof(UnityEngine.Font), "Arial.ttf") as UnityEngine.Font;
        this.MoreGamesHeaderText.fontSize = 24;
        this.MoreGamesHeaderText.fontStyle = UnityEngine.FontStyle.Bold;
        this.MoreGamesHeaderText.color = UnityEngine.Color.white;
        this.MoreGamesHeaderText.alignment = UnityEngine.TextAnchor.MiddleCenter;
        this.MoreGamesHeaderText.horizontalOverflow = UnityEngine.HorizontalWrapMode.Wrap;
        this.MoreGamesHeaderText.verticalOverflow = UnityEngine.VerticalWrapMode.Overflow;
        this.MoreGamesHeaderTextGameObject.transform.SetParent(this.MoreGamesBackdropImage.transform);

        // With no products, no buttons are made and the early return skips the layout call.
        // UpdateLayout still calls UpdateProductButtonsLayout, which then sizes the panel to one
        // padding width.
        if (this.products.Count == 0) {
            return;
        }

        UnityEngine.GameObject productButtonGameObject = null;
        UnityEngine.GameObject productTitleTextGameObject = null;
        UnityEngine.UI.Button productButton = null;
        UnityEngine.UI.Image productButtonImage = null;
        UnityEngine.UI.Text productTitleText = null;
        string folderPath = null;
        
        for (int i = 0; i < this.products.Count; i++) {
            // The object name is the title with its spaces removed plus "Button", so "Sky Race"
            // becomes "SkyRaceButton". An empty or null title gives "Product" followed by the
            // 1-based index, and the title text object then gets the same name.
            productButtonGameObject = new UnityEngine.GameObject(string.IsNullOrEmpty(this.products[i].title) ? "Product" + (i + 1) : this.products[i].title.Replace(" ", string.Empty) + "Button");
            productButtonImage = productButtonGameObject.AddComponent<UnityEngine.UI.Image>();
            productButton = productButtonGameObject.AddComponent<UnityEngine.UI.Button>();
            productButton.targetGraphic = productButtonImage;
            // The copy of i is needed because a C# for-loop variable is shared by every closure.
            // Capturing i directly would make every button read products[products.Count] when
            // clicked, not its own product's url.
            int productIndex = i;
                productButton.onClick.AddListener(() => {
                    UnityEngine.Application.OpenURL(this.products[productIndex].url);
                    return;
                }
            );
            
            productTitleTextGameObject = new UnityEngine.GameObject(string.IsNullOrEmpty(this.products[i].title) ? "Product" + (i + 1) : this.products[i].title.Replace(" ", string.Empty) + "Text");
            productTitleText = productTitleTextGameObject.AddComponent<UnityEngine.UI.Text>();
            productTitleText.text = this.products[i].title;
            productTitleText.font = UnityEngine.Resources.GetBuiltinResource(typeof(UnityEngine.Font), "Arial.ttf") as UnityEngine.Font;
            productTitleText.fontSize = 20;
            productTitleText.color = UnityEngine.Color.white;
            productTitleText.alignment = UnityEngine.TextAnchor.MiddleCenter;
            productTitleText.horizontalOverflow = UnityEngine.HorizontalWrapMode.Wrap;
            productTitleText.verticalOverflow = UnityEngine.VerticalWrapMode.Overflow;
            
            // The resource path is built as MoreFun/Android, then the Products subfolder, then the
            // value Utilities.GetFileNameNoExtension returns for the product's icon path.
            folderPath = MoreFunGUI.MoreFunImageDirectoryPath;
            if (false == string.IsNullOrEmpty(MoreFunProductImageSubdirectoryName)) {
                folderPath = System.IO.Path.Combine(folderPath, MoreFunGUI.MoreFunProductImageSubdirectoryName);
            }
            folderPath = System.IO.Path.Combine(folderPath, Utilities.GetFileNameNoExtension(this.products[i].androidIconPath));

            UnityEngine.Debug.Log("MoreFun: Loading product button image from path: \"" + folderPath + "\".");
            // If no sprite exists at that path, Resources.Load returns null and the button image
            // is left with no sprite. Nothing here fails in that case.
            productButtonImage.sprite = UnityEngine.Resources.Load(folderPath, typeof(UnityEngine.Sprite)) as UnityEngine.Sprite;
            
            // Both the button and its title are children of MoreGamesPanel, so
            // UpdateProductButtonsLayout positions them relative to the panel's centre.
            productButtonGameObject.transform.SetParent(this.MoreGamesPanel.transform);
            productTitleTextGameObject.transform.SetParent(this.MoreGamesPanel.transform);
            
            this.productButtons.Add(productButton);
            this.productTitles.Add(productTitleText);
        }
        
        UpdateProductButtonsLayout();
    }
    
    protected void Update() {
        // Escape is handled before the initialized check, so it still leaves the scene when Init
        // has failed.
        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.Escape)) {
            UnityEngine.SceneManagement.SceneManager.LoadScene(RenmetoSceneManager.GetPreviousLevel);
            return;
        }
        
        // initialized is tested first so that the || stops before reading features. That list is
        // still null when validation fails.
        if (false == this.initialized || features.Count < 1) {
            return;
        }
        
        // Only one advance can happen per frame. For example, with a duration of 5 and 5.2 seconds
        // elapsed, the index moves on and 0.2 seconds carries over. A longer stall leaves the
        // surplus to be consumed over the following frames.
        if (this.timeElapsed >= this.features[this.currentFeatureIndex].displayDuration) {
            this.timeElapsed -= this.features[this.currentFeatureIndex].displayDuration;
            this.currentFeatureIndex++;
            
            if (this.currentFeatureIndex >= this.features.Count) {
                this.currentFeatureIndex = 0;
            }
            
            UpdateSpotlightButtonImage();
        }
        
        // Time is added after the check, so the frame that advances a feature also begins counting
        // toward the next one.
        this.timeElapsed += UnityEngine.Time.deltaTime;
    }
    
    public void OnExitButtonPressed() {
        LoadPreviousLevel();
    }
    
    public void OnPlayButtonPressed() {
        LoadPreviousLevel();
    }
    
    public void OnSpotlightButtonPressed() {
        // When there are no features the click does nothing, and no URL is opened.
        if (this.features.Count == 0) {
            return;
        }
        
        UnityEngine.Application.OpenURL(this.features[this.currentFeatureIndex].url);
    }

    /// <summary>
    /// Unity calls this when the RectTransform's size changes, for example on rotation. Before Init
    /// succeeds, UpdateLayout ignores it.
    /// </summary>
    public void OnRectTransformDimensionsChange() {
        UpdateLayout();
    }
    
    /// <summary>
    /// The BaseEventData parameter allows this handler to be wired from an EventTrigger. The
    /// handler itself never reads it.
    /// </summary>
    public void OnPointerEnterPlayButton(UnityEngine.EventSystems.BaseEventData e) {
        this.PlayButtonHighlighted = true;
        
        UpdatePlayButtonImage();
    }
    
    public void OnPointerExitPlayButton(UnityEngine.EventSystems.BaseEventData e) {
        this.PlayButtonHighlighted = false;
        
        UpdatePlayButtonImage();
    }

    /// <summary>
    /// The handler reloads the sprite of the current feature. UpdateSpotlightButtonImage picks its
    /// sprite by currentFeatureIndex alone.
    /// </summary>
    public void OnPointerEnterSpotlightButton(UnityEngine.EventSystems.BaseEventData e) {
        this.SpotlightButtonHighlighted = true;
        
        UpdateSpotlightButtonImage();
    }
    
    public void OnPointerExitSpotlightButton(UnityEngine.EventSystems.BaseEventData e) {
        this.SpotlightButtonHighlighted = false;
        
        UpdateSpotlightButtonImage();
    }

    protected void LoadPreviousLevel() {
        // The stored PreviousLevel is used unless it is absent or names this scene (compared
        // case-insensitively). Those cases fall back to MainMenu, so the screen never reloads
        // itself.
        if (UnityEngine.PlayerPrefs.HasKey("PreviousLevel") && false == string.Equals(UnityEngine.PlayerPrefs.GetString("PreviousLevel"), "MoreFunScene", System.StringComparison.OrdinalIgnoreCase)) {
            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.PlayerPrefs.GetString("PreviousLevel"));
        }
        else {
            UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
        }
    }
    
    /// <summary>
    /// The three image updates are independent of each other. Each one checks initialized again, so
    /// it can also be called on its own.
    /// </summary>
    protected void UpdateImages() {
        if (false == this.initialized) {
            return;
        }
        
        UpdateBackgroundImage();
        UpdatePlayButtonImage();
        UpdateSpotlightButtonImage();
    }

    protected void UpdateBackgroundImage() {
        if (false == this.initialized) {
            return;
        }
        
        if (this.BackgroundImage == null) {
            return;
        }
        
        this.BackgroundImage.sprite = this.BackgroundSprite;
    }

    protected void UpdatePlayButtonImage() {
        if (false == this.initialized) {
            return;
        }
        
        if (this.PlayButtonImage == null) {
            return;
        }
        
        // A hovered button shows the Down sprite, and leaving it restores the Up sprite.
        this.PlayButtonImage.sprite = this.PlayButtonHighlighted ? this.PlayButtonDownSprite : this.PlayButtonUpSprite;
    }
    
    protected void UpdateSpotlightButtonImage() {
        if (false == this.initialized) {
            return;
        }
        
        if (this.SpotlightButtonImage == null) {
            return;
        }

        // An empty feature list leaves the spotlight sprite unchanged. Update also never calls
        // this method when there are no features.
        if (this.features.Count == 0) {
            return;
        }
        
        string folderPath = MoreFunGUI.MoreFunImageDirectoryPath;
        if (false == string.IsNullOrEmpty(MoreFunFeatureImageSubdirectoryName)) {
            folderPath = System.IO.Path.Combine(folderPath, MoreFunGUI.MoreFunFeatureImageSubdirectoryName);
        }
        // The path mirrors the one for products, but uses the Features subfolder and the current
        // feature's icon path.
        folderPath = System.IO.Path.Combine(folderPath, Utilities.GetFileNameNoExtension(this.features[this.currentFeatureIndex].androidIconPath));

        UnityEngine.Debug.Log("MoreFun: Loading spotlight button image from path: \"" + folderPath + "\".");
        this.SpotlightButtonImage.sprite = UnityEngine.Resources.Load(folderPath, typeof(UnityEngine.Sprite)) as UnityEngine.Sprite;
    }
    
    /// <summary>
    /// Every size and offset below derives from the canvas pixel rect, so the whole screen is
    /// recomputed on each call. It requires the sprites on ExitButton, PlayButton, SpotlightButton
    /// and JalnodorBar, because their rects supply the aspect ratios.
    /// </summary>
    protected void UpdateLayout() {
        if (false == this.initialized) {
            return;
        }
        // In the examples below, the canvas is 1080 wide and 1920 tall.
        var cameraHeight = this.UICanvas.pixelRect.height;
        var cameraWidth = this.UICanvas.pixelRect.width;
        // Background.
        this.BackgroundImage.rectTransform.anchorMin = new UnityEngine.Vector2(0.5f, 0.5f);
        this.BackgroundImage.rectTransform.anchorMax = new UnityEngine.Vector2(0.5f, 0.5f);
        this.BackgroundImage.rectTransform.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
        this.BackgroundImage.rectTransform.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Horizontal, cameraWidth);
        this.BackgroundImage.rectTransform.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Vertical, cameraHeight);
        
        this.BackgroundImage.rectTransform.anchoredPosition = new UnityEngine.Vector2(0.0f, 0.0f);


        // Border.
        this.BorderImage.rectTransform.anchorMin = new UnityEngine.Vector2(0.5f, 0.5f);
        this.BorderImage.rectTransform.anchorMax = new UnityEngine.Vector2(0.5f, 0.5f);
        this.BorderImage.rectTransform.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
        this.BorderImage.rectTransform.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Horizontal, cameraWidth);
        this.BorderImage.rectTransform.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Vertical, cameraHeight);
        
        this.BorderImage.rectTransform.anchoredPosition = new UnityEngine.Vector2(0.0f, 0.0f);
        
        // Exit button.
        
        // Set up width, height, position.

        
        float scaleFactor = (cameraWidth < cameraHeight ? cameraWidth : cameraHeight);
        float exitButtonWidthHeight = scaleFactor * 0.09f;
        float borderWidthHeight = scaleFactor * 0.01f;

        // The width follows the sprite's aspect ratio. A 100x100 sprite gives a 97.2x97.2 button,
        // and a 200x100 sprite gives 194.4x97.2.
        float exitButtonAspect = this.ExitButton.image.sprite.rect.width / this.ExitButton.image.sprite.rect.height;

        this.ExitButton.GetComponent<UnityEngine.RectTransform>().anchorMin = new UnityEngine.Vector2(0.5f, 0.5f);
        this.ExitButton.GetComponent<UnityEngine.RectTransform>().anchorMax = new UnityEngine.Vector2(0.5f, 0.5f);
        this.ExitButton.GetComponent<UnityEngine.RectTransform>().pivot = new UnityEngine.Vector2(0.5f, 0.5f);
        this.ExitButton.GetComponent<UnityEngine.RectTransform>().SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Horizontal, exitButtonWidthHeight * exitButtonAspect);
        this.ExitButton.GetComponent<UnityEngine.RectTransform>().SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Vertical, exitButtonWidthHeight);
        
        // The offset is half the canvas minus half the button minus the margin, which places the
        // button in the top-right corner. For the 97.2 square, x = 540 - 48.6 - 10.8 = 480.6 and y
        // = 960 - 48.6 - 10.8 = 900.6.
        this.ExitButton.GetComponent<UnityEngine.RectTransform>().anchoredPosition = new UnityEngine.Vector2(cameraWidth / 2.0f - (this.ExitButton.GetComponent<UnityEngine.RectTransform>().rect.width / 2.0f) - borderWidthHeight,
                                                                                                        cameraHeight / 2.0f - (this.ExitButton.GetComponent<UnityEngine.RectTransform>().rect.height / 2.0f) - borderWidthHeight);

        // Play button and spotlight button.
        float heightFraction = (float)this.PlayButton.image.sprite.rect.height / (this.PlayButton.image.sprite.rect.height + this.SpotlightButton.image.sprite.rect.height);

        float playSpotlightHeightFraction = 0.75f;
        // At first both buttons span the full canvas width, with heights scaled to keep each
        // sprite's aspect ratio.
        float playButtonWidth = this.UICanvas.pixelRect.width;
        float spotlightButtonWidth = this.UICanvas.pixelRect.width;
        float playButtonHeight = this.PlayButton.image.sprite.rect.height * (this.UICanvas.pixelRect.width / this.PlayButton.image.sprite.rect.width);
        float spotlightButtonHeight = this.SpotlightButton.image.sprite.rect.height * (this.UICanvas.pixelRect.width / this.SpotlightButton.image.sprite.rect.width);
        
        this.PlayButton.GetComponent<UnityEngine.RectTransform>().anchorMin = new UnityEngine.Vector2(0.5f, 0.5f);
        this.PlayButton.GetComponent<UnityEngine.RectTransform>().anchorMax = new UnityEngine.Vector2(0.5f, 0.5f);
        this.PlayButton.GetComponent<UnityEngine.RectTransform>().pivot = new UnityEngine.Vector2(0.5f, 0.5f);
        this.PlayButtonImage.rectTransform.anchorMin = new UnityEngine.Vector2(0.5f, 0.5f);
        this.PlayButtonImage.rectTransform.anchorMax = new UnityEngine.Vector2(0.5f, 0.5f);
        this.PlayButtonImage.rectTransform.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
        this.SpotlightButton.GetComponent<UnityEngine.RectTransform>().anchorMin = new UnityEngine.Vector2(0.5f, 0.5f);
        this.SpotlightButton.GetComponent<UnityEngine.RectTransform>().anchorMax = new UnityEngine.Vector2(0.5f, 0.5f);
        this.SpotlightButton.GetComponent<UnityEngine.RectTransform>().pivot = new UnityEngine.Vector2(0.5f, 0.5f);
        this.SpotlightButtonImage.rectTransform.anchorMin = new UnityEngine.Vector2(0.5f, 0.5f);
        this.SpotlightButtonImage.rectTransform.anchorMax = new UnityEngine.Vector2(0.5f, 0.5f);
        this.SpotlightButtonImage.rectTransform.pivot = new UnityEngine.Vector2(0.5f, 0.5f);

        // If the stack exceeds 75% of the canvas height, that 75% is shared by the ratio of sprite
        // heights, and each width shrinks by the same factor as its height. With 1080x1200 and
        // 1080x600 sprites, the heights 1200 + 600 = 1800 exceed 1440, the fraction is 2/3, and
        // the result is 864x960 and 864x480.
        if (playButtonHeight + spotlightButtonHeight > this.UICanvas.pixelRect.height * playSpotlightHeightFraction) {
            float aggregateButtonHeight = this.UICanvas.pixelRect.height * playSpotlightHeightFraction;

            // Resize the play button; constrain within width of screen.
            playButtonWidth = this.UICanvas.pixelRect.width * ((aggregateButtonHeight * heightFraction) / playButtonHeight);
            // The width cap only applies if the new height is larger than the full-width height.
            // The branch never scales a button up, so the cap guards the bound rather than
            // changing the usual result.
            playButtonWidth = playButtonWidth > this.UICanvas.pixelRect.width ? this.UICanvas.pixelRect.width : playButtonWidth;
            playButtonHeight = aggregateButtonHeight * heightFraction;

            // Resize the spotlight button; constrain within width of screen.
            spotlightButtonWidth = this.UICanvas.pixelRect.width * ((aggregateButtonHeight * (1 - heightFraction)) / spotlightButtonHeight);
            spotlightButtonWidth = spotlightButtonWidth > this.UICanvas.pixelRect.width ? this.UICanvas.pixelRect.width : spotlightButtonWidth;
            spotlightButtonHeight = aggregateButtonHeight * (1 - heightFraction);
        }

        this.PlayButton.GetComponent<UnityEngine.RectTransform>().SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Horizontal, playButtonWidth);
        this.PlayButton.GetComponent<UnityEngine.RectTransform>().SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Vertical,  playButtonHeight);
        this.PlayButtonImage.rectTransform.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Horizontal, playButtonWidth);
        this.PlayButtonImage.rectTransform.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Vertical,  playButtonHeight);
        
        this.SpotlightButton.GetComponent<UnityEngine.RectTransform>().SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Horizontal, spotlightButtonWidth);
        this.SpotlightButton.GetComponent<UnityEngine.RectTransform>().SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Vertical,  spotlightButtonHeight);
        this.SpotlightButtonImage.rectTransform.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Horizontal, spotlightButtonWidth);
        this.SpotlightButtonImage.rectTransform.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Vertical,  spotlightButtonHeight);

        // The play button's top edge meets the canvas top, and the spotlight button sits directly
        // beneath it. For the 960 and 480 heights, the centres are y = 960 - 480 = 480 and y = 960
        // - 960 - 240 = -240.
        UnityEngine.Vector2 playButtonCenter = new UnityEngine.Vector2(0.0f, this.UICanvas.pixelRect.height / 2.0f - this.PlayButton.GetComponent<UnityEngine.RectTransform>().rect.height / 2.0f);
        UnityEngine.Vector2 spotlightButtonCenter = new UnityEngine.Vector2(0.0f, this.UICanvas.pixelRect.height / 2.0f - this.PlayButton.GetComponent<UnityEngine.RectTransform>().rect.height - this.SpotlightButton.GetComponent<UnityEngine.RectTransform>().rect.height / 2.0f);

        this.PlayButton.GetComponent<UnityEngine.RectTransform>().anchoredPosition = playButtonCenter;
        this.PlayButtonImage.rectTransform.anchoredPosition = playButtonCenter;
        this.SpotlightButton.GetComponent<UnityEngine.RectTransform>().anchoredPosition = spotlightButtonCenter;
        this.SpotlightButtonImage.rectTransform.anchoredPosition = spotlightButtonCenter;

        
        // Jalnodor bar.
        float barHeight = this.JalnodorBar.sprite.rect.height * (this.UICanvas.pixelRect.width / this.JalnodorBar.sprite.rect.width);

        this.JalnodorBar.rectTransform.anchorMin = new UnityEngine.Vector2(0.5f, 0.5f);
        this.JalnodorBar.rectTransform.anchorMax = new UnityEngine.Vector2(0.5f, 0.5f);
        this.JalnodorBar.rectTransform.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
        this.JalnodorBar.rectTransform.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Horizontal, this.UICanvas.pixelRect.width);
        this.JalnodorBar.rectTransform.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Vertical, barHeight);

        this.JalnodorBar.rectTransform.anchoredPosition = new UnityEngine.Vector2(0.0f, - (this.UICanvas.pixelRect.height / 2.0f) + (this.JalnodorBar.rectTransform.rect.height / 2.0f));

        // Providers.
        float moreGamesHeightFraction = this.UICanvas.pixelRect.height * (1.0f - playSpotlightHeightFraction);
        
        this.MoreGamesBackdropImage.GetComponent<UnityEngine.RectTransform>().anchorMin = new UnityEngine.Vector2(0.5f, 0.5f);
        this.MoreGamesBackdropImage.GetComponent<UnityEngine.RectTransform>().anchorMax = new UnityEngine.Vector2(0.5f, 0.5f);
        this.MoreGamesBackdropImage.GetComponent<UnityEngine.RectTransform>().pivot = new UnityEngine.Vector2(0.5f, 0.5f);
        this.MoreGamesBackdropImage.GetComponent<UnityEngine.RectTransform>().SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Horizontal, this.UICanvas.pixelRect.width);
        this.MoreGamesBackdropImage.GetComponent<UnityEngine.RectTransform>().SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Vertical, moreGamesHeightFraction * 0.95f);
        
        // The backdrop is 95% of that height, or 456 in the example, and sits on the canvas bottom
        // at y = -960 + 228 = -732.
        this.MoreGamesBackdropImage.GetComponent<UnityEngine.RectTransform>().anchoredPosition = new UnityEngine.Vector2(0.0f, - (this.UICanvas.pixelRect.height / 2.0f) + (this.MoreGamesBackdropImage.rectTransform.rect.height / 2.0f));

        this.MoreGamesHeaderText.rectTransform.anchorMin = new UnityEngine.Vector2(0.5f, 0.5f);
        this.MoreGamesHeaderText.rectTransform.anchorMax = new UnityEngine.Vector2(0.5f, 0.5f);
        this.MoreGamesHeaderText.rectTransform.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
        
        // The starting font size is 5.25% of the shorter canvas side, truncated to an int, so a
        // side of 1080 gives 56.
        int moreGamesHeaderFontSize = (int)((this.UICanvas.pixelRect.width < this.UICanvas.pixelRect.height ? this.UICanvas.pixelRect.width : this.UICanvas.pixelRect.height) * 0.0525f);
        this.MoreGamesHeaderText.fontSize = moreGamesHeaderFontSize;
        this.MoreGamesHeaderText.rectTransform.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Horizontal, this.MoreGamesHeaderText.preferredWidth);
        this.MoreGamesHeaderText.rectTransform.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Vertical, moreGamesHeaderFontSize);

        // The loop shrinks the font one point at a time until the header's preferred width fits
        // the canvas width. The stop at size 2 ends the loop even if the text never fits.
        while (this.MoreGamesHeaderText.rectTransform.rect.width > this.UICanvas.pixelRect.width) {
            moreGamesHeaderFontSize--;
            this.MoreGamesHeaderText.fontSize = moreGamesHeaderFontSize;
            this.MoreGamesHeaderText.rectTransform.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Horizontal, this.MoreGamesHeaderText.preferredWidth);
            this.MoreGamesHeaderText.rectTransform.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Vertical, moreGamesHeaderFontSize);

            if (moreGamesHeaderFontSize <= 2) {
                break;
            }
        }
        
        // The header is a child of the backdrop, so this offset puts its top edge on the
        // backdrop's top edge. For a 456 backdrop and a 56 header, y = 228 - 28 = 200.
        this.MoreGamesHeaderText.rectTransform.anchoredPosition = new UnityEngine.Vector2(0.0f, this.MoreGamesBackdropImage.rectTransform.rect.height / 2.0f - this.MoreGamesHeaderText.rectTransform.rect.height / 2.0f);

        // The scroll view's height is the backdrop minus the header and a padding of 35% of the
        // bar height. In the example that is 456 - 37.8 - 56 = 362.2.
        float moreGamesBackdropTopPadding = this.JalnodorBar.rectTransform.rect.height * 0.35f;
        float moreGamesBackdropMaxHeight = this.MoreGamesBackdropImage.rectTransform.rect.height - moreGamesBackdropTopPadding - this.MoreGamesHeaderText.rectTransform.rect.height;

        this.MoreGamesScrollView.GetComponent<UnityEngine.RectTransform>().anchorMin = new UnityEngine.Vector2(0.5f, 0.5f);
        this.MoreGamesScrollView.GetComponent<UnityEngine.RectTransform>().anchorMax = new UnityEngine.Vector2(0.5f, 0.5f);
        this.MoreGamesScrollView.GetComponent<UnityEngine.RectTransform>().pivot = new UnityEngine.Vector2(0.5f, 0.5f);
        this.MoreGamesScrollView.GetComponent<UnityEngine.RectTransform>().SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Horizontal, this.UICanvas.pixelRect.width);
        this.MoreGamesScrollView.GetComponent<UnityEngine.RectTransform>().SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Vertical, moreGamesBackdropMaxHeight);
        // The offset is computed from the canvas half-height, so the scroll view's bottom edge
        // lies one padding above the canvas bottom. In the example, y = -960 + 181.1 + 37.8 =
        // -741.1.
        this.MoreGamesScrollView.GetComponent<UnityEngine.RectTransform>().anchoredPosition = new UnityEngine.Vector2(0.0f, -(this.UICanvas.pixelRect.height / 2.0f) + this.MoreGamesScrollView.GetComponent<UnityEngine.RectTransform>().rect.height / 2.0f + moreGamesBackdropTopPadding);
              
        this.MoreGamesPanel.GetComponent<UnityEngine.RectTransform>().anchorMin = new UnityEngine.Vector2(0.5f, 0.5f);
        this.MoreGamesPanel.GetComponent<UnityEngine.RectTransform>().anchorMax = new UnityEngine.Vector2(0.5f, 0.5f);
        this.MoreGamesPanel.GetComponent<UnityEngine.RectTransform>().pivot = new UnityEngine.Vector2(0.5f, 0.5f);
        // Only the panel's height is set here; UpdateProductButtonsLayout sets its width from the
        // button count. Keeping the current x preserves the horizontal scroll offset while y is
        // reset to centre the panel vertically.
        this.MoreGamesPanel.GetComponent<UnityEngine.RectTransform>().SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Vertical, moreGamesBackdropMaxHeight);
        this.MoreGamesPanel.GetComponent<UnityEngine.RectTransform>().anchoredPosition = new UnityEngine.Vector2(this.MoreGamesPanel.GetComponent<UnityEngine.RectTransform>().anchoredPosition.x, 0.0f);

        // This must run after the panel's height is set, because every product size is derived
        // from that height.
        UpdateProductButtonsLayout();
    }
    
    /// <summary>
    /// All product sizes derive from the panel height h. The font is int(h*0.14), the button side
    /// is 96.5% of what remains, and the padding is h*0.1. The buttons sit in a row centred on the
    /// panel, and each title sits below its button.
    /// </summary>
    private void UpdateProductButtonsLayout() {
        float moreGamesBackdropHeight = this.MoreGamesPanel.GetComponent<UnityEngine.RectTransform>().rect.height;
        int productButtonFontSize = (int)(moreGamesBackdropHeight * 0.14f);
        float productButtonAreaHeight = moreGamesBackdropHeight - productButtonFontSize;
        float productButtonWidthHeight = productButtonAreaHeight * 0.965f;
        float productButtonPadding = this.MoreGamesPanel.GetComponent<UnityEngine.RectTransform>().rect.height * 0.1f;
        // The width holds n buttons plus n+1 gaps. With h = 362.2, the font is 50, the side is
        // 301.27 and the padding is 36.22, so three buttons need 903.82 + 144.88 = 1048.70.
        float panelWidth = this.productButtons.Count * productButtonWidthHeight + productButtonPadding * (this.productButtons.Count + 1);
        // The first centre lies one padding plus half a button in from the left edge, and each
        // next centre adds one side plus one padding. In the example that gives x = -337.49, 0 and
        // 337.49, symmetric about the panel centre.
        float currentPanelPositionX = -(panelWidth / 2.0f) + productButtonWidthHeight / 2.0f + productButtonPadding;
        this.MoreGamesPanel.GetComponent<UnityEngine.RectTransform>().SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Horizontal, panelWidth);
                
        for (int i = 0; i < this.productButtons.Count; i++) {
            float targetButtonPositionX = currentPanelPositionX + (productButtonWidthHeight + productButtonPadding) * i;
            
            this.productButtons[i].GetComponent<UnityEngine.RectTransform>().anchorMin = new UnityEngine.Vector2(0.5f, 0.5f);
            this.productButtons[i].GetComponent<UnityEngine.RectTransform>().anchorMax = new UnityEngine.Vector2(0.5f, 0.5f);
            this.productButtons[i].GetComponent<UnityEngine.RectTransform>().pivot = new UnityEngine.Vector2(0.5f, 0.5f);
            this.productButtons[i].GetComponent<UnityEngine.RectTransform>().SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Horizontal, productButtonWidthHeight);
            this.productButtons[i].GetComponent<UnityEngine.RectTransform>().SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Vertical, productButtonWidthHeight);
            
            // This offset centres the square button in the strip above the title. In the example
            // it is 181.1 - 150.64 - 5.46, about 25.0.
            this.productButtons[i].GetComponent<UnityEngine.RectTransform>().anchoredPosition = new UnityEngine.Vector2(targetButtonPositionX, moreGamesBackdropHeight / 2.0f - productButtonWidthHeight / 2.0f - (productButtonAreaHeight - productButtonWidthHeight) / 2.0f);

            this.productTitles[i].rectTransform.anchorMin = new UnityEngine.Vector2(0.5f, 0.5f);
            this.productTitles[i].rectTransform.anchorMax = new UnityEngine.Vector2(0.5f, 0.5f);
            this.productTitles[i].rectTransform.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
            this.productTitles[i].fontSize = productButtonFontSize;
            this.productTitles[i].rectTransform.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Horizontal, this.productTitles[i].preferredWidth);
            this.productTitles[i].rectTransform.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Vertical, productButtonFontSize);
            // Each title shares its button's x position. Its centre is 0.6 of its own height above
            // the panel's bottom edge, which is -181.1 + 30 = -151.1 in the example.
            this.productTitles[i].rectTransform.anchoredPosition = new UnityEngine.Vector2(targetButtonPositionX, -(this.MoreGamesPanel.GetComponent<UnityEngine.RectTransform>().rect.height / 2.0f) + this.productTitles[i].rectTransform.rect.height * 0.6f);
        }
        
        // The content pivot's x becomes half the ratio of scroll view width to panel width, so
        // 1080 over 1048.7 gives 0.515. sizeDelta equals the actual size here because both rects
        // have coinciding anchors.
        float moreGamesPanelWidthHalf = (this.MoreGamesScrollView.GetComponent<UnityEngine.RectTransform>().sizeDelta.x / this.MoreGamesPanel.GetComponent<UnityEngine.RectTransform>().sizeDelta.x) / 2.0f;
        this.MoreGamesScrollView.content.GetComponent<UnityEngine.RectTransform>().pivot = new UnityEngine.Vector2(moreGamesPanelWidthHalf, 0.5f);
    }

    /// <summary>
    /// The data file fills features and products, plus title and shortName. A missing key only logs
    /// a warning and the entry is still added. A load failure or any exception while decoding
    /// returns false, and entries already appended stay in the lists.
    /// </summary>
    private bool ParseMoreFunJSONDataFile(string fileName, string filePath) {
        if (string.IsNullOrEmpty(fileName)) {
            UnityEngine.Debug.LogError("MoreFun: Empty or null MoreFun data file name specified.");
            return false;
        }

        MoreFunFeature feature = null;
        MoreFunProduct product = null;
        
        // An empty filePath uses fileName alone. Otherwise the two are joined, so "MoreFun" and
        // "MoreFunData" give the resource MoreFun/MoreFunData.
        string resourcePath = string.IsNullOrEmpty(filePath) ? fileName : System.IO.Path.Combine(filePath, fileName);
            
        UnityEngine.Debug.Log("MoreFun: Reading from MoreFun JSON data file: " + resourcePath);
   
        UnityEngine.TextAsset rawFileTextAsset;
        try {
            // Resources.Load returns null for a missing file instead of throwing. A null asset
            // then fails on .text in the block below, which returns false.
            rawFileTextAsset = UnityEngine.Resources.Load(resourcePath, typeof(UnityEngine.TextAsset)) as UnityEngine.TextAsset;
        }
        catch (System.Exception exception) {
            UnityEngine.Debug.LogError("MoreFun: Failed to load MoreFun JSON data file:");
            UnityEngine.Debug.LogException(exception);
            return false;
        }
        
        try {
            // Parse the data file
            System.Collections.Hashtable firstLevel = (System.Collections.Hashtable)AmazonCommon.MiniJSON.jsonDecode(rawFileTextAsset.text);
            if (firstLevel.ContainsKey("mainapp")) {
                System.Collections.Hashtable mainAppInformation = (System.Collections.Hashtable)firstLevel["mainapp"];
                
                if (mainAppInformation.ContainsKey("title")) {
                    // If a key is present but its value decodes to null, ToString throws and the
                    // whole parse fails. Each ToString call below carries the same risk.
                    this.title = mainAppInformation["title"].ToString();
                }
                else {
                    UnityEngine.Debug.LogWarning("MoreFun: MoreFun JSON application information missing title.");
                }
                
                if (mainAppInformation.ContainsKey("shortname")) {
                    this.shortName = mainAppInformation["shortname"].ToString();
                }
                else {
                    UnityEngine.Debug.LogWarning("MoreFun: MoreFun JSON application information missing short name.");
                }
            }
            else {
                UnityEngine.Debug.LogWarning("MoreFun: MoreFun JSON file missing application information.");
            }
            
            if (firstLevel.ContainsKey("featuredlist")) {
                System.Collections.ArrayList featuredListArray = (System.Collections.ArrayList)firstLevel["featuredlist"];
                
                for (int i = 0; i < featuredListArray.Count; i++) {
                    System.Collections.Hashtable featuredListItem = (System.Collections.Hashtable)featuredListArray[i];
                    
                    // A new feature is added for every list entry, even one missing every key.
                    // Fields with no matching key keep whatever MoreFunFeature sets by default.
                    feature = new MoreFunFeature();
                    
                    if (featuredListItem.ContainsKey("title")) {
                        feature.title = featuredListItem["title"].ToString();
                    }
                    else {
                        UnityEngine.Debug.LogWarning("MoreFun: MoreFun JSON feature #" + (i + 1) + " missing title.");
                    }
                    
                    if (featuredListItem.ContainsKey("shortname")) {
                        feature.shortName = featuredListItem["shortname"].ToString();
                    }
                    else {
                        // Indexing a Hashtable with a missing key returns null, so a feature with
                        // no title logs empty quotes here instead of throwing.
                        UnityEngine.Debug.LogWarning("MoreFun: MoreFun JSON feature #" + (i + 1) + " (\"" + featuredListItem["title"] + "\") missing short name.");
                    }
                    
                    if (featuredListItem.ContainsKey("desc")) {
                        feature.description = featuredListItem["desc"].ToString();
                    }
                    else {
                        UnityEngine.Debug.LogWarning("MoreFun: MoreFun JSON feature #" + (i + 1) + " (\"" + featuredListItem["title"] + "\") missing description.");
                    }
                    
                    if (featuredListItem.ContainsKey("url")) {
                        feature.url = featuredListItem["url"].ToString();
                    }
                    else {
                        UnityEngine.Debug.LogWarning("MoreFun: MoreFun JSON feature #" + (i + 1) + " (\"" + featuredListItem["title"] + "\") missing url.");
                    }
                    
                    if (featuredListItem.ContainsKey("product-type")) {
                        feature.productType = featuredListItem["product-type"].ToString();
                    }
                    else {
                        UnityEngine.Debug.LogWarning("MoreFun: MoreFun JSON feature #" + (i + 1) + " (\"" + featuredListItem["title"] + "\") missing product type.");
                    }
                    
                    if (featuredListItem.ContainsKey("display-duration")) {
                        string value = featuredListItem["display-duration"].ToString();
                        // The duration is passed on as text, and setDisplayDuration does the
                        // conversion. Update compares timeElapsed against the result.
                        feature.setDisplayDuration(value);
                    }
                    else {
                        UnityEngine.Debug.LogWarning("MoreFun: MoreFun JSON feature #" + (i + 1) + " (\"" + featuredListItem["title"] + "\") missing display duration.");
                    }
                    
                    // The icon path read in this block is what UpdateSpotlightButtonImage turns
                    // into the feature's sprite path. An entry without an Android object keeps the
                    // default icon path.
                    if (featuredListItem.ContainsKey("Android")) {
                        System.Collections.Hashtable featuredListItemAndroidInformation = (System.Collections.Hashtable)featuredListItem["Android"];
                        
                        if (featuredListItemAndroidInformation.ContainsKey("featurebackground-path")) {
                            feature.androidBackgroundPath = featuredListItemAndroidInformation["featurebackground-path"].ToString();
                        }
                        else {
                            UnityEngine.Debug.LogWarning("MoreFun JSON feature #" + (i + 1) + " (\"" + featuredListItem["title"] + "\") missing Android background path.");
                        }

                        if (featuredListItemAndroidInformation.ContainsKey("featureicon-path")) {
                            feature.androidIconPath = featuredListItemAndroidInformation["featureicon-path"].ToString();
                        }
                        else {
                            UnityEngine.Debug.LogWarning("MoreFun JSON feature #" + (i + 1) + " (\"" + featuredListItem["title"] + "\") missing Android icon path.");
                        }
                    }

                    this.features.Add(feature);
                }
            }
            else {
                UnityEngine.Debug.LogWarning("MoreFun: MoreFun JSON file missing featured list.");
            }
                
            if (firstLevel.ContainsKey("prodlist")) {
                System.Collections.ArrayList productListArray = (System.Collections.ArrayList)firstLevel["prodlist"];
                
                for (int i = 0; i < productListArray.Count; i++) {
                    System.Collections.Hashtable productListItem = (System.Collections.Hashtable)productListArray[i];
                    
                    // As with features, every product entry becomes a product, and its index
                    // matches the button and title that CreateProductButtons later creates for it.
                    product = new MoreFunProduct();
                    
                    if (productListItem.ContainsKey("title")) {
                        product.title = productListItem["title"].ToString();
                    }
                    else {
                        UnityEngine.Debug.LogWarning("MoreFun: MoreFun JSON product #" + (i + 1) + " missing title.");
                    }
                    
                    if (productListItem.ContainsKey("shortname")) {
                        product.shortName = productListItem["shortname"].ToString();
                    }
                    else {
                        UnityEngine.Debug.LogWarning("MoreFun: MoreFun JSON product #" + (i + 1) + " (\"" + productListItem["title"] + "\") missing shortname.");
                    }

                    if (productListItem.ContainsKey("url")) {
                        product.url = productListItem["url"].ToString();
                    }
                    else {
                        UnityEngine.Debug.LogWarning("MoreFun: MoreFun JSON product #" + (i + 1) + " (\"" + productListItem["title"] + "\") missing url.");
                    }
                    
                    if (productListItem.ContainsKey("Android")) {
                        System.Collections.Hashtable productListItemAndroidInformation = (System.Collections.Hashtable)productListItem["Android"];
                        
                        if (productListItemAndroidInformation.ContainsKey("icon-path")) {
                            // CreateProductButtons builds each product button's sprite path from
                            // this value.
                            product.androidIconPath = productListItemAndroidInformation["icon-path"].ToString();
                        }
                        else {
                            UnityEngine.Debug.LogWarning("MoreFun: MoreFun JSON product #" + (i + 1) + " (\"" + productListItem["title"] + "\") missing Android icon path.");
                        }
                    }
                    
                    this.products.Add(product);
                }
            }
            else {
                UnityEngine.Debug.LogWarning("MoreFun: MoreFun JSON file missing product list.");
            }
        }
        catch (System.Exception exception) {
            UnityEngine.Debug.LogError("MoreFun: Missing, invalid or corrupted MoreFun JSON file - exception thrown while reading from file:");
            UnityEngine.Debug.LogException(exception);
            return false;
        }
        
        return true;
    }
}
