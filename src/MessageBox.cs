/*
 * Builds and manages a dialog on a Unity UI canvas: a dimming panel that covers the canvas, plus a
 * box made of header and body images, title and message texts, and a row of buttons. The
 * constructor stores the fonts, sprites and message data, then InitComponents creates the
 * GameObjects hidden, lays them out and adds the buttons for the chosen preset. Buttons live in
 * two parallel lists (buttons and buttonText) that share indexes, and typed fields point at the
 * special buttons. Each button click forwards its info to every registered listener. SetVisible,
 * Show and Hide toggle the GameObjects and rerun the layout when showing, while Dismiss destroys
 * them and blocks later showing or button creation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI; 

public class MessageBox  
{
    /// <summary>
    /// Black at 50% alpha, used by the shorter constructor as the overlay colour.
    /// </summary>
    public static readonly Color DEFAULT_BACKGROUND_COLOUR = new Color(0.0f, 0.0f, 0.0f, 0.5f);
    protected MessageBoxInfo messageInfo;
    protected Canvas targetCanvas;
    /// <summary>
    /// True while the background and box GameObjects are active; only SetVisible changes it.
    /// </summary>
    protected bool visible;
    /// <summary>
    /// Once true, SetVisible and CreateButton refuse to act; set by Dismiss.
    /// </summary>
    protected bool dismissed;
    /// <summary>
    /// Set at the end of InitComponents; layout and button creation return early until then.
    /// </summary>
    protected bool initialized;   
    protected Font titleFont;
    protected Font messageFont;
    protected Font buttonFont;
   protected Sprite headerSprite;
   protected Sprite bodySprite;
   protected Sprite buttonSprite;
    /// <summary>
    /// Overlay that fills the canvas. It is a sibling of messageBox under the canvas rather than a
    /// child, so SetVisible toggles it separately.
    /// </summary>
    protected Image backgroundImage;    
    protected Color backgroundColour;
    protected GameObject  messageBox;
    protected Image headerImage;
    protected Image bodyImage;
    protected Text  titleText;
    protected Text messageText;
    /// <summary>
    /// Created by the first CreateButton; ClearButtons destroys it and sets it back to null, so the
    /// next CreateButton builds a new one.
    /// </summary>
    protected GameObject buttonContainer;
    /// <summary>
    /// Counter handed to preset buttons; it is not reset by ClearButtons, so preset buttons created
    /// later keep counting up.
    /// </summary>
    protected int currentButtonIndex;
    /// <summary>
    /// Parallel to buttonText: entry i in both lists belongs to the same button, so every add or
    /// remove must touch both at the same index.
    /// </summary>
    protected List<Button> buttons;
    /// <summary>
    /// Typed shortcuts set by CreateButton from the button type; a later button of the same type
    /// overwrites the earlier reference.
    /// </summary>
    protected Button okayButton;
    protected Button yesButton;
    protected Button noButton;
    protected Button cancelButton;
    protected Button closeButton; 
    protected Button resetButton;
    protected Button cameraButton;
    protected Button galleryButton;   
    protected List<Text> buttonText;   
    /// <summary>
    /// Notified in list order on every button click.
    /// </summary>
    protected List<MessageBoxButtonListener> buttonListeners;
    protected MessageBoxButtonPreset buttonPreset;

    /// <summary>
    /// Delegates to the full constructor with DEFAULT_BACKGROUND_COLOUR; the preset defaults to a
    /// single Okay button.
    /// </summary>
    public MessageBox(MessageBoxInfo messageInfo,  Canvas targetCanvas, Font titleFont, Font messageFont, Font buttonFont, Sprite headerSprite, Sprite bodySprite, Sprite buttonSprite,  MessageBoxButtonPreset preset = MessageBoxButtonPreset.Okay): this(messageInfo, targetCanvas, titleFont, messageFont, buttonFont, headerSprite, bodySprite, buttonSprite, preset, DEFAULT_BACKGROUND_COLOUR)
    {

    }

    /// <summary>
    /// Stores the arguments, resets all state and builds the UI at once via InitComponents. If
    /// IsValid fails, InitComponents logs an error and leaves the box uninitialized with null UI
    /// references, so layout, showing and button creation then refuse to run.
    /// </summary>
    public MessageBox(MessageBoxInfo messageInfo, Canvas targetCanvas, Font titleFont, Font messageFont, Font buttonFont, Sprite headerSprite, Sprite bodySprite, Sprite buttonSprite, MessageBoxButtonPreset preset, Color backgroundColour)
    {
        this.messageInfo = messageInfo;
        this.targetCanvas = targetCanvas;
        this.titleFont = titleFont;
        this.messageFont = messageFont;
        this.buttonFont = buttonFont;
        this.backgroundColour = backgroundColour;
        this.headerSprite = headerSprite;
        this.bodySprite = bodySprite;
        this.buttonSprite = buttonSprite;
        this.buttonPreset = preset;
       
        visible = false;
        dismissed = false;
        initialized = false;
        messageBox = null;
        headerImage = null;
        bodyImage = null;
        titleText = null;
        messageText = null;
        buttonContainer = null;       
        currentButtonIndex = 0;       
        // The lists must exist before InitComponents runs, because it calls
        // CreateButtonsUsingPreset, which appends to them through CreateButton.
        buttons = new List<Button>();
        okayButton = null;
        yesButton = null;
        noButton = null;
        cancelButton = null;
        closeButton  = null;
        resetButton = null;
        cameraButton = null;
        galleryButton = null;
        buttonText = new List<Text>(); 
        buttonListeners = new List<MessageBoxButtonListener>();
        InitComponents();        
    }

    /// <summary>
    /// Creates the hierarchy: the background and the box directly under the canvas, both inactive,
    /// with the header, body, title and message as children of the box. Returns true when already
    /// initialized (with a warning) or after building, and false when IsValid fails.
    /// </summary>
    protected bool InitComponents()
    {
        if (initialized)
        {
            Debug.LogWarning("MessageSystem: Message box is already initialized.");
            return true;
        }

        if (!IsValid())
        {
            Debug.LogError("MessageSystem: Cannot initialize message box, as it is in an invalid state.");
            return false;
        }
        // Object names include MessageIndex so that several boxes on one canvas can be told apart
        // in the hierarchy.
        GameObject bg = new GameObject("MessageBox" + messageInfo.MessageIndex + "Background");
        RectTransform rtBg = bg.AddComponent<RectTransform>();
        backgroundImage = bg.AddComponent<Image>();
        backgroundImage.sprite = null;
        backgroundImage.color = backgroundColour;
        // Created inactive so nothing appears until SetVisible(true).
        bg.SetActive(false);
        // The background is parented before the box, so it becomes the earlier sibling; Unity UI
        // draws later siblings on top, which puts the box over the overlay.
        backgroundImage.transform.SetParent(targetCanvas.transform);

        messageBox = new GameObject("MessageBox" + messageInfo.MessageIndex);
        RectTransform rtBox = messageBox.AddComponent<RectTransform>();
        messageBox.SetActive(false);
        messageBox.transform.SetParent(targetCanvas.transform);

        // Header and body are children of messageBox, so activating or destroying the box affects
        // them together.
        GameObject header = new GameObject("MessageBox" + messageInfo.MessageIndex + "HeaderImage");
        RectTransform rtHeader = header.AddComponent<RectTransform>();
        headerImage = header.AddComponent<Image>();
        headerImage.sprite = headerSprite;
        headerImage.transform.SetParent(messageBox.transform);

        GameObject body = new GameObject("MessageBox" + messageInfo.MessageIndex + "BodyImage");
        RectTransform rtBody = body.AddComponent<RectTransform>();
        bodyImage = body.AddComponent<Image>();
        bodyImage.sprite = bodySprite;
        bodyImage.transform.SetParent(messageBox.transform);

        GameObject title = new GameObject("MessageBox" + messageInfo.MessageIndex + "TitleText");
        RectTransform rtTitle = title.AddComponent<RectTransform>();
        titleText = title.AddComponent<Text>();
        titleText.text = messageInfo.Title;
        titleText.font = titleFont;
        // This starting size, and the 20 used for the message, are replaced by UpdateLayout a few
        // lines below.
        titleText.fontSize = 32;
        titleText.color = Color.white;
        titleText.alignment = TextAnchor.UpperCenter;
        // With horizontal overflow the title stays on one line, so preferredWidth measures the
        // full title; UpdateLayout shrinks the font until that width fits the header.
        titleText.horizontalOverflow = HorizontalWrapMode.Overflow;
        titleText.verticalOverflow = VerticalWrapMode.Overflow;
        titleText.transform.SetParent(messageBox.transform);

        GameObject message = new GameObject("MessageBox" + messageInfo.MessageIndex + "MessageText");
        RectTransform rtMessage = message.AddComponent<RectTransform>();
        messageText = message.AddComponent<Text>();
        messageText.text = messageInfo.Text;
        messageText.font = messageFont;
        messageText.fontSize = 20;
        messageText.color = Color.black;
        messageText.alignment = TextAnchor.MiddleCenter;
        // The message wraps to its rect width and grows downward; UpdateLayout shrinks the font
        // until the wrapped height fits the body.
        messageText.horizontalOverflow = HorizontalWrapMode.Wrap;
        messageText.verticalOverflow = VerticalWrapMode.Overflow;
        messageText.transform.SetParent(messageBox.transform);
  
        // Must be set before UpdateLayout and CreateButton run, since both return early while it
        // is false.
        initialized = true;
        UpdateLayout();
        // Buttons come after the layout because UpdateButtonLayout sizes them from the box and
        // body rects that UpdateLayout has just computed.
        CreateButtonsUsingPreset(buttonPreset);
        return true;
    }

    public MessageBoxInfo MessageInfo
    {
        get { return messageInfo;  }
    }

    public Canvas TargetCanvas
    {
        get { return targetCanvas; }
    }

    public bool IsVisible
    {
        get { return visible; }
    }

    public bool IsDismissed
    {
        get { return dismissed;  }
    }

    public Font TitleFont
    {
        get { return titleFont; }
    }

    public Font MessageFont
    {
        get { return messageFont; }
    }

    public Font ButtonFont
    {
        get { return buttonFont;  }
    }

    public Color BackgroundColour  
    {
        get { return backgroundColour; }
    }
    
    public Sprite HeaderSprite  
    {
        get { return headerSprite;  }
    }
    
    public Sprite BodySprite  
    {
        get { return bodySprite; }
    }
    
    public Sprite ButtonSprite  
    {
        get { return buttonSprite;  }
    }
    
    public Button OkayButton
    {
        get { return okayButton; }
    }
    
    public Button YesButton
    {
        get { return yesButton;  }
    }
    
    public Button NoButton
    {
        get { return noButton; }
    }

    public Button CancelButton
    {
        get { return cancelButton; }
    }

    public Button CloseButton
    {
        get { return closeButton; }
    }
    
    public Button ResetButton
    {
        get { return resetButton; }
    }

    public Button CameraButton
    {
        get { return cameraButton; }
    }

    public Button GalleryButton
    {
        get { return galleryButton; }
    }

    /// <summary>
    /// Delegates the ID check to messageInfo and reports false when there is no info.
    /// </summary>
    public bool checkID(string idToCheck)
    {
        if (messageInfo == null)
        {
            return false;
        }
        return messageInfo.checkID(idToCheck);
    }

    public int NumberOfButtons()
    {
        return buttons.Count;
    }

    public Button GetButton(int index)
    {
      if ((index < 0) || (index >= buttons.Count))
      {
         return null;
      }
      return buttons[index];
    }

    /// <summary>
    /// Casts outside 0..8 are rejected before the switch; values inside that range without a case
    /// fall to the default and return null.
    /// </summary>
    public Button GetButton(MessageBoxButtonType buttonType)
    {
        if (((int)buttonType < 0) || ((int)buttonType >= 9))
        {
            return null;
        }

        switch (buttonType)
        {
            case MessageBoxButtonType.Okay:
                return okayButton;
            case MessageBoxButtonType.Yes:
                return yesButton;
            case MessageBoxButtonType.No:
                return noButton;
            case MessageBoxButtonType.Cancel:
                return cancelButton;
            case MessageBoxButtonType.Close:
                return closeButton;
            case MessageBoxButtonType.Reset:
                return resetButton;
            case MessageBoxButtonType.MCamera:
                return cameraButton;
            case MessageBoxButtonType.Gallery:
                return galleryButton;
            default:
                return null;
         }
    }

    /// <summary>
    /// Trims the query, but not the labels, and compares it case-insensitively against each label
    /// in list order, returning the first match. For example, " ok " matches a label "OK". Null,
    /// empty or whitespace-only input returns null.
    /// </summary>
    public Button GetButtonWithText(string text)
    {
      if (String.IsNullOrEmpty(text)) 
      {
         return null;
      }
      string trimmedText = text.Trim();
      if (trimmedText.Length == 0)
      {
         return null;
      }
      for (int i = 0; i < buttons.Count; i++)
      {
         if (trimmedText.Equals(buttonText[i].text,StringComparison.OrdinalIgnoreCase))
         {
            return buttons[i];
         }
      }
      return null;     
    }

    /// <summary>
    /// Same search as GetButtonWithText, but it returns the Text component found at the same index
    /// in buttonText.
    /// </summary>
    public Text GetButtonTextWithText(string text)
    {
        if (String.IsNullOrEmpty(text))
        {
            return null;
        }
        string trimmedText = text.Trim();
        if (trimmedText.Length == 0)
        {
            return null;
        }
        for (int i = 0; i < buttons.Count; i++)
        {
            if (trimmedText.Equals(buttonText[i].text, StringComparison.OrdinalIgnoreCase))
            {
                return buttonText[i];
            }
        }
        return null;
    }

     public bool HasButton(Button b)
    {
        return buttons.Contains(b);
    }

     public bool HasButtonWithText(string text)
     {
        return (GetButtonWithText(text) != null);
     }
    
     /// <summary>
     /// Returns -1 when the button is not in this box.
     /// </summary>
     public int IndexOfButton(Button b)
    {
        return buttons.IndexOf(b);
    }

     /// <summary>
     /// Same matching rules as GetButtonWithText; returns -1 for blank input or no match.
     /// </summary>
     public int IndexOfButtonWithText(string text)
     {
         if (String.IsNullOrEmpty(text))
         {
             return -1;
         }
         string trimmedText = text.Trim();
         if (trimmedText.Length == 0)
         {
             return -1;
         }
         for (int i = 0; i < buttons.Count; i++)
         {
             if (trimmedText.Equals(buttonText[i].text, StringComparison.OrdinalIgnoreCase))
             {            
                 return i;
             }
         }
         return -1;
     }

    /// <summary>
    /// Logs and returns null when the box is uninitialized, the info is invalid, the box is visible
    /// or it is dismissed. Otherwise it builds a button GameObject with a sliced sprite image and a
    /// child label, appends both to the parallel lists, records the typed reference and redoes the
    /// button layout.
    /// </summary>
    public Button CreateButton(MessageBoxButtonInfo buttonInfo)
    {
        if (!initialized)
        {
            Debug.Log("MessageSystem: Must initialize message box before buttons can be created.");
            return null;
        }
        if (!MessageBoxButtonInfo.IsValid(buttonInfo))
        {
            Debug.Log("MessageSystem: Failed to create button due to invalid button info.");
            return null;
        }
        if (visible)
        {
            Debug.Log("MessageSystem: Error: Cannot create additional buttons while message is visible."); 
            return null;
        }
        if (dismissed)
        {
            Debug.Log("MessageSystem: Error: Message has already been dismissed, cannot create additional buttons.");
            return null;
        }

        if (buttonContainer == null)
        {
            buttonContainer = new GameObject("MessageBox" + messageInfo.MessageIndex + "ButtonContainer");
            RectTransform rtButtonContainer = buttonContainer.AddComponent<RectTransform>();
            buttonContainer.transform.SetParent(messageBox.transform);
        }

        GameObject newButton = new GameObject("MessageBox" + messageInfo.MessageIndex + "Button" + buttonInfo.ButtonIndex);
        RectTransform rtNewButton = newButton.AddComponent<RectTransform>();
        Image nbImage = newButton.AddComponent<Image>();
        nbImage.sprite = buttonSprite;
        // Sliced mode keeps the sprite's borders unscaled when UpdateButtonLayout stretches the
        // button to the width of its label.
        nbImage.type = Image.Type.Sliced;
        Button newButtonButton = newButton.AddComponent<Button>();
        newButtonButton.targetGraphic = nbImage;
        SetButtonColour(newButtonButton, buttonInfo.Colour);
        // The lambda captures this buttonInfo, so every click reports the info the button was
        // created with, even after SetButtonText changes its label.
        newButtonButton.onClick.AddListener(() => { NotifyButtonPressed(buttonInfo); });
        newButtonButton.transform.SetParent(buttonContainer.transform);
        // The button is appended here and its label a few lines below, both in this method, which
        // keeps the indexes of buttons and buttonText aligned.
        buttons.Add(newButtonButton);

        GameObject newText = new GameObject("MessageBox" + messageInfo.MessageIndex + "Button" + buttonInfo.ButtonIndex + "Text");
        RectTransform rtNewText = newText.AddComponent<RectTransform>();
        Text ntText = newText.AddComponent<Text>();
        ntText.text = buttonInfo.Text;
        ntText.font = buttonFont;
        // Placeholder size; UpdateButtonLayout overwrites it with 10% of the box height.
        ntText.fontSize = 24;
        ntText.color = Color.black;
        ntText.alignment = TextAnchor.UpperCenter;
        ntText.horizontalOverflow = HorizontalWrapMode.Overflow;
        ntText.verticalOverflow = VerticalWrapMode.Overflow;
        ntText.transform.SetParent(newButtonButton.transform);
        buttonText.Add(ntText);
         
        // Set special button types.
        switch (buttonInfo.Type)
        {
            // A type listed here becomes reachable through the typed getters, setters and
            // removers; any other type is reachable only by index or label.
            case MessageBoxButtonType.Okay:
                okayButton = newButtonButton;
                break;
            case MessageBoxButtonType.Yes:
                yesButton = newButtonButton;
                break;
            case MessageBoxButtonType.No:
                noButton = newButtonButton;
                break;
            case MessageBoxButtonType.Cancel:
                cancelButton = newButtonButton;
                break;
            case MessageBoxButtonType.Close:
                closeButton = newButtonButton;
                break;
            case MessageBoxButtonType.Reset:
                resetButton = newButtonButton;
                break;
            case MessageBoxButtonType.MCamera:
                cameraButton = newButtonButton;
                break;
            case MessageBoxButtonType.Gallery:
                galleryButton = newButtonButton;
                break;
            default:
                // Generic button. Nothing special to note.
                break;
        }
        // Layout is redone after each add because the new button changes the total row width,
        // which moves every button.
        UpdateButtonLayout();
        // Return the new button.
        return newButtonButton;
    }

    /// <summary>
    /// Checks that the box is valid and the preset lies in 0..8, warns when buttons already exist
    /// but still appends, maps the preset to an ordered list of button types and creates one green
    /// button per type. It returns true even if individual CreateButton calls return null.
    /// </summary>
    public bool CreateButtonsUsingPreset(MessageBoxButtonPreset preset)
    {
        if (!IsValid())
        {
            return false;
        }
        if (((int)preset < 0) || ((int)preset >= 9))
        {
            return false;
        }
        if (buttons.Count > 0)
        {
            Debug.LogWarning("MessageSystem: Creating button preset on top of existing buttons, was this intended?");
        }
        var presetButtonTypes = new List<MessageBoxButtonType>();
        // List order is left-to-right order on screen, since UpdateButtonLayout places buttons in
        // list order; CancelOkay therefore puts Cancel on the left.
        switch (preset)
        {
            case MessageBoxButtonPreset.Okay:
                 
                presetButtonTypes.Add(MessageBoxButtonType.Okay);   
                break;
            case MessageBoxButtonPreset.OkayCancel:
               
                presetButtonTypes.Add(MessageBoxButtonType.Okay);   
                presetButtonTypes.Add(MessageBoxButtonType.Cancel);
                break;
            case MessageBoxButtonPreset.CancelOkay:
                
                presetButtonTypes.Add(MessageBoxButtonType.Cancel);                  
                presetButtonTypes.Add(MessageBoxButtonType.Okay);
                break;
            case MessageBoxButtonPreset.YesNo:
                
                presetButtonTypes.Add(MessageBoxButtonType.Yes);   
                presetButtonTypes.Add(MessageBoxButtonType.No);
                break;
            case MessageBoxButtonPreset.YesNoCancel:
                 
                presetButtonTypes.Add(MessageBoxButtonType.Yes);   
                presetButtonTypes.Add(MessageBoxButtonType.No);
                presetButtonTypes.Add(MessageBoxButtonType.Cancel);
                break;
            case MessageBoxButtonPreset.Close:
               
                presetButtonTypes.Add(MessageBoxButtonType.Close);   
                break;
            case MessageBoxButtonPreset.YesNoReset:
             
                presetButtonTypes.Add(MessageBoxButtonType.Yes);
                presetButtonTypes.Add(MessageBoxButtonType.No);
                presetButtonTypes.Add(MessageBoxButtonType.Reset); 
                break;
            case MessageBoxButtonPreset.PhotoGalleryCancel:              
                presetButtonTypes.Add(MessageBoxButtonType.MCamera);
                presetButtonTypes.Add(MessageBoxButtonType.Gallery);
                presetButtonTypes.Add(MessageBoxButtonType.Cancel);
                break;
            // In-range preset values without a case create no buttons yet still return true.
            default:
                break;
            
        }
        for (int i = 0; i < presetButtonTypes.Count; i++)
        {
            // The post-increment gives the first preset button of a fresh box index 0 and the next
            // one 1, and so on; the index ends up in the GameObject name.
            MessageBoxButtonInfo newButtonInfo = new MessageBoxButtonInfo(currentButtonIndex++, null, MessageBoxButtonColour.Green, presetButtonTypes[i]);
            CreateButton(newButtonInfo);
        }
        return true;
    }

    /// <summary>
    /// Derives all tints from one colour: normal is 10% of the way toward black, highlighted is the
    /// colour itself, pressed is 25% toward black, and disabled keeps the normal RGB with the
    /// existing disabled alpha. For example, red (1,0,0) gives normal (0.9,0,0) and pressed
    /// (0.75,0,0). A null button returns false.
    /// </summary>
    public bool SetButtonColour(Button button, Color colour)
    {
        if (button == null)
        {
            return false;
        }
        // ColorBlock is a struct, so it is copied, edited and assigned back; editing button.colors
        // in place would not change the button.
        ColorBlock cb = button.colors;
        cb.normalColor = Color.Lerp(colour, Color.black, 0.1f);
        cb.highlightedColor = colour; 
        cb.pressedColor = Color.Lerp(colour, Color.black, 0.25f);
        cb.disabledColor = new Color(cb.normalColor.r, cb.normalColor.g, cb.normalColor.b, cb.disabledColor.a);
        button.colors = cb;
        return true;
    }

    /// <summary>
    /// A type whose typed field is null returns false through the Button overload's null check.
    /// </summary>
    public bool SetButtonColour(MessageBoxButtonType buttonType, Color colour)
    {
        switch (buttonType)
        {
            case MessageBoxButtonType.Okay:
                return SetButtonColour(okayButton, colour);
            case MessageBoxButtonType.Yes:
                return SetButtonColour(yesButton, colour);
            case MessageBoxButtonType.No:
                return SetButtonColour(noButton, colour);
            case MessageBoxButtonType.Cancel:
                return SetButtonColour(cancelButton, colour);
            case MessageBoxButtonType.Close:
                return SetButtonColour(closeButton, colour);
            case MessageBoxButtonType.Reset:
                return SetButtonColour(resetButton, colour);
            case MessageBoxButtonType.MCamera:
                return SetButtonColour(cameraButton, colour);
            case MessageBoxButtonType.Gallery:
                return SetButtonColour(galleryButton, colour);
            default:
                return false;
        }
    }

    /// <summary>
    /// When no label matches, the lookup yields null, which the Button overload turns into false.
    /// </summary>
    public bool SetButtonColour(string buttonText, Color colour)
    {
        return SetButtonColour(GetButtonWithText(buttonText), colour);
    }

    public bool SetButtonColour(int index, Color colour)
    {
        if ((index < 0) || (index >= buttons.Count))
        {
            return false;
        }
        return SetButtonColour(buttons[index], colour);
    }

    /// <summary>
    /// Requires a button that belongs to this box and text that is non-blank after trimming, then
    /// writes the trimmed text into the label at the same index. Button widths catch up on the next
    /// UpdateButtonLayout, for example when SetVisible(true) runs UpdateLayout.
    /// </summary>
    public bool SetButtonText(Button button, string newText)
    {
        if ((button == null) || (String.IsNullOrEmpty(newText)))
        {
            return false;          
        }
        int index = IndexOfButton(button);
        if (index == -1)
        {
            return false;
        }        
        string tNewText = newText.Trim();
        if (tNewText.Length == 0)
        {
            return false;
        }
        buttonText[index].text = tNewText;
        return true;
    }

    public bool SetButtonText(MessageBoxButtonType buttonType, string newText)
    {
        switch (buttonType)
        {
            case MessageBoxButtonType.Okay:
                return SetButtonText(okayButton, newText);
            case MessageBoxButtonType.Yes:
                return SetButtonText(yesButton,newText);
            case MessageBoxButtonType.No:
                return SetButtonText(noButton, newText);
            case MessageBoxButtonType.Cancel:
                return SetButtonText(cancelButton, newText);
            case MessageBoxButtonType.Close:
                return SetButtonText(closeButton, newText);
            case MessageBoxButtonType.Reset:
                return SetButtonText(resetButton, newText);
            case MessageBoxButtonType.MCamera:
                return SetButtonText(cameraButton, newText);
            case MessageBoxButtonType.Gallery:
                return SetButtonText(galleryButton, newText);
            default:
                return false;
        }
    }

    public bool SetButtonText(string buttonText, string newText)
    {
        return SetButtonText(GetButtonWithText(buttonText), newText);
    }

    public bool SetButtonText(int index, string newText)
    {
        if ((index < 0) || (index >= buttons.Count))
        {
            return false;
        }
        return SetButtonText(buttons[index], newText);
    }

    /// <summary>
    /// Detaches the label and the button from their parents and removes both at the same index so
    /// the parallel lists stay aligned; the objects are not destroyed here.
    /// </summary>
    public bool RemoveButton(int index)
    {
        if ((index < 0) || (index >= buttons.Count))
        {
            return false;
        }
        buttonText[index].transform.SetParent(null);
        buttons[index].transform.SetParent(null);        
        buttonText.RemoveAt(index);
        buttons.RemoveAt(index);
        return true;
    }

    /// <summary>
    /// A null typed field goes to RemoveButton(Button), which returns false.
    /// </summary>
    public bool RemoveButton(MessageBoxButtonType buttonType)
    {
        switch (buttonType)
        {
            case MessageBoxButtonType.Okay:
                return RemoveButton(okayButton);
            case MessageBoxButtonType.Yes:
                return RemoveButton(yesButton);
            case MessageBoxButtonType.No:
                return RemoveButton(noButton);
            case MessageBoxButtonType.Cancel:
                return RemoveButton(cancelButton);
            case MessageBoxButtonType.Close:
                return RemoveButton(closeButton);
            case MessageBoxButtonType.Reset:
                return RemoveButton(resetButton);
            case MessageBoxButtonType.MCamera:
                return RemoveButton(cameraButton);
            case MessageBoxButtonType.Gallery:
                return RemoveButton(galleryButton);
            default:
                return false;
        }
    }

    /// <summary>
    /// A button not in this box yields index -1, which the index overload rejects as out of range.
    /// </summary>
    public bool RemoveButton(Button b)
    {
        if (b == null)
        {
            return false;
        }
        return RemoveButton(IndexOfButton(b));
    }

    /// <summary>
    /// Removes the first button whose label matches, under GetButtonWithText's rules; -1 from the
    /// lookup makes it return false.
    /// </summary>
    public bool RemoveButtonTextWithText(string text)
    {
        return RemoveButton(IndexOfButtonWithText(text));
    }

    /// <summary>
    /// Toggles only the container, so it does nothing before the first button is created.
    /// </summary>
    public void SetButtonsVisible(bool visibility)
    {
        if (buttonContainer != null)
        {
            buttonContainer.SetActive(visibility);
        }
    }

    public void ShowButtons()
    {
        SetButtonsVisible(true);
    }

    public void HideButtons()
    {
        SetButtonsVisible(false);
    }

     /// <summary>
     /// Destroys every label and button object, empties both lists and destroys the container;
     /// Unity defers Destroy to the end of the frame.
     /// </summary>
     public void ClearButtons()
     {
        for (int i = 0; i < buttonText.Count; i++)
        {
            GameObject.Destroy(buttonText[i].gameObject);
        }
        for (int i = 0; i < buttons.Count; i++)
        {
            GameObject.Destroy(buttons[i].gameObject);
        }
        buttonText.Clear();
        buttons.Clear();
        if (buttonContainer != null)
        {
            GameObject.Destroy(buttonContainer);
            buttonContainer = null;
        }
     }

    public int NumberOfButtonListeners()
    {
        return buttonListeners.Count;
    }

    public MessageBoxButtonListener GetButtonListener(int index)
    {
        if ((index < 0) || (index >= buttonListeners.Count))
        {
            return null;
        }
        return buttonListeners[index];
    }
    
    public bool HasButtonListener(MessageBoxButtonListener b)
    {
        return buttonListeners.Contains(b);
    }

    public int IndexOfButtonListener(MessageBoxButtonListener b)
    {
        return buttonListeners.IndexOf(b);
    }

    /// <summary>
    /// Rejects null and duplicates, so each listener receives one call per click.
    /// </summary>
    public bool AddButtonListener(MessageBoxButtonListener b)
    {
        if ((b == null) || (buttonListeners.Contains(b)))
        {
            return false;
        }
       
        buttonListeners.Add(b);
        return true;
    }

    /// <summary>
    /// Out-of-range indexes return false without changes.
    /// </summary>
    public bool RemoveButtonListener(int index)
    {
        if ((index < 0) || (index >= buttonListeners.Count))
        {
            return false;
        }
        buttonListeners.RemoveAt(index);
        return true;
    }

    /// <summary>
    /// Returns false for null or when the listener is not registered.
    /// </summary>
    public bool RemoveButtonListener(MessageBoxButtonListener b)
    {
        if (b == null)
        {
            return false;
        }        
        return buttonListeners.Remove(b);        
    }

    public void ClearButtonListeners()
    {
        buttonListeners.Clear();
    }

    /// <summary>
    /// Called by each button's onClick lambda; every listener receives this box and the clicked
    /// button's info, in registration order.
    /// </summary>
    public void NotifyButtonPressed(MessageBoxButtonInfo buttonInfo)
    {
         for (int i = 0; i < buttonListeners.Count; i++)
         {
            buttonListeners[i].OnMessageBoxButtonPressed(this, buttonInfo);
         }
    }

    /// <summary>
    /// Refuses when the box is invalid or dismissed. Requests that match the current state log a
    /// warning and return true without touching objects. Otherwise it updates the flag and toggles
    /// the background and the box together.
    /// </summary>
    public bool SetVisible(bool visibility)
    {
        if (!IsValid())
        {
            Debug.LogError("MessageSystem: Message box is invalid and cannot be displayed.");
            return false;
        }
        if (dismissed)
        {
            Debug.LogError("MessageSystem: Cannot show message box, it is already dismissed.");
            return false;
        }
        if (visible && visibility)
        {
            Debug.LogWarning("MessageSystem: Message box is already visible.");
            return true;
        }
        if (!visible && !visibility)
        {
            Debug.LogWarning("MessageSystem: Message box is already hidden.");
            return true;
        }
        visible = visibility;
        if (visible)
        {
            // Layout runs before activation so the first visible frame uses the current canvas
            // size.
            UpdateLayout();
        }
        backgroundImage.gameObject.SetActive(visible);
        messageBox.SetActive(visible);
        return true;
    }


    public bool Show()
    {
        return SetVisible(true);
    }
    
    public bool Hide()
    {
        return SetVisible(false);
    }

    /// <summary>
    /// Repeated calls return true. A box that never initialized has no objects, so it is only
    /// marked dismissed. Otherwise it hides the box, destroys each UI object and the buttons, and
    /// then the box itself.
    /// </summary>
    public bool Dismiss()
    {
        if (dismissed)
        {
            Debug.LogWarning("MessageSystem: Message box is already dismissed.");
            return true;
        }
        if (!initialized)
        {
            dismissed = true;
            return true;
        }
        if (visible)
        {
            // Hiding first clears the visible flag before the objects are destroyed.
            SetVisible(false);
        }
        GameObject.Destroy(backgroundImage.gameObject);
        GameObject.Destroy(headerImage.gameObject);
        GameObject.Destroy(bodyImage.gameObject);
        GameObject.Destroy(titleText.gameObject);
        GameObject.Destroy(messageText.gameObject);
        // ClearButtons destroys the container, a child of messageBox, before the box itself goes.
        ClearButtons();
        GameObject.Destroy(messageBox);
        // From here on, Show returns false and CreateButton returns null.
        dismissed = true;
        return true;
    }

    /// <summary>
    /// Sizes everything from the canvas pixel rect: the background fills the canvas, and the box
    /// width is 80% of the shorter canvas side. The header and body take that width, with heights
    /// taken from their sprites' aspect ratios, and the box height is their sum. The header is
    /// pinned to the top of the box with the body beneath it, the fonts are shrunk to fit, and then
    /// the buttons are laid out.
    /// </summary>
    public void UpdateLayout()
    {
        if ((!initialized) || (!IsValid()))
        {
            return;
        }
        // Set fullscreen background.
        backgroundImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,targetCanvas.pixelRect.width);
        backgroundImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, targetCanvas.pixelRect.height);
        backgroundImage.rectTransform.anchoredPosition = new Vector2(0.0f, 0.0f);

        // On a 1920x1080 canvas the shorter side is 1080, giving baseSize 864.
        float baseSize = (targetCanvas.pixelRect.width > targetCanvas.pixelRect.height ? targetCanvas.pixelRect.height : targetCanvas.pixelRect.width) * 0.8f;
        float scale = 0.0f;

        // An aspect ratio comes from the sprite's pixel rect; a 400x100 header sprite gives 4, so
        // the header becomes 864/4 = 216 high.
        float headerAspectRatio= headerImage.sprite.rect.width/ headerImage.sprite.rect.height;
        float bodyAspectRatio = bodyImage.sprite.rect.width / bodyImage.sprite.rect.height;

       
         // Set the sizes of the components of the box...
        headerImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, baseSize);
        headerImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, baseSize / headerAspectRatio);         
        bodyImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, baseSize);
        bodyImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, baseSize / bodyAspectRatio);
         // Calculate total dimensions of the message box...
        
         scale = headerImage.rectTransform.rect.height + bodyImage.rectTransform.rect.height;
         // The box height is header plus body height; a 400x300 body sprite gives a 648-high body,
         // so the box is 864x864 in this example.
         messageBox.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, baseSize);
         messageBox.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, scale);                
         messageBox.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, 0.0f);         
         // Calulate position of the components...
         headerImage.rectTransform.anchoredPosition = new Vector2(messageBox.GetComponent<RectTransform>().anchoredPosition.x, messageBox.GetComponent<RectTransform>().anchoredPosition.y + (messageBox.GetComponent<RectTransform>().rect.height/2.0f) - (headerImage.rectTransform.rect.height/2.0f));
         // The header, placed above, has its top at the box's top (box centre + half box height -
         // half header height = 432 - 108 = 324). The body goes directly beneath it (324 - 108 -
         // 324 = -108), so together they span -432..432.
         bodyImage.rectTransform.anchoredPosition = new Vector2(headerImage.rectTransform.anchoredPosition.x, headerImage.rectTransform.anchoredPosition.y - (headerImage.rectTransform.rect.height / 2.0f) - (bodyImage.rectTransform.rect.height / 2.0f));

         // Calculate fontsizes of the text compenents.
         int tFontSize = (int)(headerImage.rectTransform.rect.height * 0.8f); // Start the font sizes slightly smaller than the elements they are contained within to prevent the text from touching the borders of the elements.
         // The title starts at 80% of the header height and the message at 15% of the body height;
         // in the example, (int)172.8 = 172 and (int)97.2 = 97.
         int tmFontSize = (int)(bodyImage.rectTransform.rect.height * 0.15f); 
          
         // Set fontsizes.
         titleText.fontSize = tFontSize;
         messageText.fontSize = tmFontSize;
         // The title rect width is set to its one-line preferred width so that the loop below can
         // compare it with the header width.
         titleText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, titleText.preferredWidth);
         titleText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, tFontSize); // The height of the text rect will be the full height of the text in its current form.
         messageText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, bodyImage.rectTransform.rect.width * 0.95f); // Ensure that the width is less than the width of the body image when its set for the first time.
         messageText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, bodyImage.rectTransform.rect.height); // The height of the text rect will initially be the height of the body image.

         // Calculate and set text positions.        
         titleText.rectTransform.anchoredPosition = new Vector2(headerImage.rectTransform.anchoredPosition.x, headerImage.rectTransform.anchoredPosition.y - (headerImage.rectTransform.rect.height * 0.0125f));
         // Nudges the title 1.25% of the header height below the header centre and the message the
         // same share of the body height above the body centre.
         messageText.rectTransform.anchoredPosition = new Vector2(bodyImage.rectTransform.anchoredPosition.x, bodyImage.rectTransform.anchoredPosition.y + (bodyImage.rectTransform.rect.height * 0.0125f));

         // Drops the title font one point at a time and refits the rect each pass, until the width
         // is at most 95% of the header width. It stops once the size falls below 10, even if the
         // title still overflows.
         while (titleText.rectTransform.rect.width > headerImage.rectTransform.rect.width*0.95f)
         {
             tFontSize--;
             titleText.fontSize = tFontSize;
             titleText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, titleText.preferredWidth);
             titleText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, titleText.preferredHeight); // The height of the text rect will be the full height of the text in its current form.
             // Break loop if text is not going to fit within the limits of the size of the window...
             if (tFontSize < 10)
             {
                 break;
             }
         }
         // The message rect starts at the full body height, so with a positive body height this
         // loop runs at least once. Each pass refits the height to the wrapped text at the smaller
         // size, until it is within 97.5% of the body or the size falls below 10.
         while (messageText.rectTransform.rect.height > bodyImage.rectTransform.rect.height*0.975f)
         {
             tmFontSize--;
             messageText.fontSize = tmFontSize;
             messageText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, messageText.preferredHeight); // The height of the text rect will be the full height of the text in its current form.
             // Break loop if text is not going to fit within the limits of the size of the window...
             if (tmFontSize < 10)
             {
                 break;
             }
         }  
         // Buttons are laid out last because their sizes derive from the box rect set above.
         UpdateButtonLayout();
    }

    /// <summary>
    /// Returns early when the box is uninitialized, has no buttons or is invalid. Each button is
    /// max(25% of box width, 1.25 × label width) wide and 1.25 × label height tall. The container
    /// spans the total row width and the tallest button, and its centre sits on the body's bottom
    /// edge. Buttons are then placed left to right, centred in the container.
    /// </summary>
    public void UpdateButtonLayout()
    {
        if ((!initialized) || (buttons.Count == 0) || (!IsValid()))
        {
            return;
        }
        // For an 864x864 box: font (int)86.4 = 86, gap 43.2 between buttons and minimum width 216.
        int tFontSize = (int)(messageBox.GetComponent<RectTransform>().rect.height * 0.1f); // Default font size.
        float ySpacing = (messageBox.GetComponent<RectTransform>().rect.height * 0.05f);
        // In the example the body spans -432..216, so this is -432, the box's bottom edge; the
        // buttons straddle it.
        float buttonContainerY = bodyImage.rectTransform.anchoredPosition.y - (bodyImage.rectTransform.rect.height / 2.0f); // Use to anchor the button container at the bottom of the body image.
        float currentButtonWidth = 0.0f;
        float minimumButtonWidth = messageBox.GetComponent<RectTransform>().rect.width * 0.25f;
        float totalButtonWidth = 0f;
        float maxButtonHeight = 0f;
        for (int i = 0; i < buttons.Count; i++)
        {
            buttonText[i].fontSize = tFontSize;
            buttonText[i].rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, buttonText[i].preferredWidth);
            buttonText[i].rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, tFontSize);
            buttonText[i].rectTransform.anchoredPosition = new Vector2(0.0f, 0.0f);
            currentButtonWidth = (buttonText[i].preferredWidth * 1.25f);
            buttons[i].GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, (minimumButtonWidth > currentButtonWidth) ? minimumButtonWidth : currentButtonWidth); // Ensure that each button is no smaller than the minimum width allowed.
            buttons[i].GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, buttonText[i].preferredHeight * 1.25f);
            // Adds a gap after every button except the last; three 216-wide buttons give 648 + 2 ×
            // 43.2 = 734.4.
            totalButtonWidth += buttons[i].GetComponent<RectTransform>().rect.width + ((i < buttons.Count - 1) ? ySpacing : 0.0f); // Add space after each button if its not the last one.
            maxButtonHeight = (buttons[i].GetComponent<RectTransform>().rect.height > maxButtonHeight ? buttons[i].GetComponent<RectTransform>().rect.height : maxButtonHeight);
        }
        if (buttonContainer != null)
        {
            buttonContainer.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, totalButtonWidth);
            buttonContainer.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,  maxButtonHeight);
            buttonContainer.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, buttonContainerY);
        }
        // Starts at the container's left edge, then for each button moves half its width to its
        // centre, places it, and moves the other half plus the gap. With 734.4, the centres land
        // at -259.2, 0 and 259.2.
        float xPosition = -(buttonContainer.GetComponent<RectTransform>().rect.width / 2.0f);
        for (int i = 0; i < buttons.Count; i++)
        {
            xPosition += (buttons[i].GetComponent<RectTransform>().rect.width / 2.0f);
            buttons[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(xPosition, 0.0f);
            xPosition += ((buttons[i].GetComponent<RectTransform>().rect.width / 2.0f) + ((i < buttons.Count-1)?ySpacing:0.0f));
        }
    }

    /// <summary>
    /// Valid when the message info passes MessageBoxInfo.IsValid and the canvas, title and message
    /// fonts, and all three sprites are non-null.
    /// </summary>
    public bool IsValid()
    {
        return ((MessageBoxInfo.IsValid(messageInfo)) && 
                (targetCanvas != null) && 
                (titleFont != null) && 
                (messageFont != null) && 
                (headerSprite != null) && 
                (bodySprite != null)  && 
                (buttonSprite != null)) ;                 
    }
    /// <summary>
    /// Null-safe form of the instance check.
    /// </summary>
    public static bool IsValid(MessageBox messageBox)
    {
        return ((messageBox != null) && (messageBox.IsValid()));
    }
}
