using System;
using System.Collections.Generic;
using UnityEngine;

//! Manages the display of message boxes.
/*!
 *  The message box queue component has a very specific purpose, to queue 
 *  the display of message boxes.  Creation of message boxes is to always 
 *  be done via this component and should never use the message box object 
 *  directly.  The purpose here is that any number of scripts can create 
 *  message boxes throughout the application, and this component will keep
 *  track of them to make sure that they are shown one at a time as they
 *  are dismissed by the user.
 */
public class MessageBoxQueue : MonoBehaviour {
	//////////////////
	// Static Members
	//////////////////
	protected static MessageBoxQueue instance;


	/////////////////
	// Editor Members
	/////////////////
	public Canvas TargetCanvas;
	public Font MessageBoxTitleFont;
	public Font MessageBoxMessageFont;
	public Font MessageBoxButtonFont;
	public Sprite MessageBoxInfoHeaderSprite;
	public Sprite MessageBoxWarningHeaderSprite;
	public Sprite MessageBoxErrorHeaderSprite;
	public Sprite MessageBoxBodySprite;
	public Sprite MessageBoxButtonSprite;
	
	
	/////////////////
	// Attributes
	/////////////////
	protected int currentMessageIndex;
	protected List<MessageBox> messageQueue;
	protected MessageBox currentMessageBox;
    protected bool initialized;


    #region Unity scripting events
    //! Sets up the message objects and verifies properties.
    protected void Start () {
		// The static instance is set in Start, so any script calling Instance before this runs
		// gets null.
		instance = this;
		currentMessageIndex = 0;
		messageQueue = new List<MessageBox>();
		currentMessageBox = null;
        // Every missing reference below clears this flag; all later creation and display calls are
        // refused while it is false, and Update does nothing.
        initialized = true;
		
		//Verify the target canvas
		if(TargetCanvas == null) {
			Debug.LogError("MessageSystem: Target canvas must be set in order to display message boxes.");
            initialized = false;
		}
		
		//Verify the fonts
		if(MessageBoxTitleFont == null) {
			Debug.LogError("MessageSystem: Title font must be set in order to display message boxes.");
            initialized = false;
		}
        if (MessageBoxMessageFont == null) {
			Debug.LogError("MessageSystem: Message font must be set in order to display message boxes.");
            initialized = false;
		}
		if(MessageBoxButtonFont == null) {
			Debug.LogError("MessageSystem: Button font must be set in order to display message boxes.");
            initialized = false;
		}
		
		//Verify the sprites
		if(MessageBoxInfoHeaderSprite == null) {
			Debug.LogError("MessageSystem: Information message box header sprite must be set in order to display message boxes.");
            initialized = false;
		}
		if(MessageBoxWarningHeaderSprite == null) {
			Debug.LogError("MessageSystem: Warning message box header sprite must be set in order to display message boxes.");
            initialized = false;
		}
		if(MessageBoxErrorHeaderSprite == null) {
			Debug.LogError("MessageSystem: Error message box header sprite must be set in order to display message boxes.");
            initialized = false;
		}
		if(MessageBoxBodySprite == null) {
			Debug.LogError("MessageSystem: Message box body sprite must be set in order to display message boxes.");
            initialized = false;
		}
		if(MessageBoxButtonSprite == null) {
			Debug.LogError("MessageSystem: Message box green button sprite must be set in order to display message boxes.");
            initialized = false;
		}

        if (!initialized) {
            Debug.Log("MessageSystem: Failed to initialize!");
        } else {
            Debug.Log("MessageSystem: Initialized.");
        }
    }
    #endregion


    /////////////////
    // Accessors
    /////////////////
    public static MessageBoxQueue Instance { get { return instance; } }
	public MessageBox CurrentMessageBox { get { return currentMessageBox; } }


    #region Unity scripting events
    //! Check if we need to display a new message box
    protected void Update () {
        if(!initialized) {
			return;
		}
		
		// At most one message is taken per frame, and only after the current box is dismissed or
		// absent.
		if(ShouldDisplayMessage()) {
			MessageBox nextMessage = messageQueue[0];
			// The box leaves the queue before display, so queue indices count only waiting
			// messages, not the one on screen.
			messageQueue.RemoveAt(0);
			DisplayMessage(nextMessage);
		}
	}
	
	protected void OnRectTransformDimensionsChange() {
		//Update the message's layout if it is visible and the rect transform has changed
		if(currentMessageBox != null && currentMessageBox.IsVisible) {
			currentMessageBox.UpdateLayout();
		}
	}
	#endregion


	
	/////////////////////
	// Public Methods
	/////////////////////
	
	//! Returns number of messages currently in the queue.
	public int NumberOfMessagesInQueue() {
		// messageQueue is created in Start, so calling these before Start throws on a null list.
		return messageQueue.Count;
	}
	
	//! Returns whether the queue contains any messages.
	public bool HasMessageInQueue() {
		return messageQueue.Count > 0;
	}
	
	//! Returns the index of the message in the queue.
	public int indexOfMessageInQueue(MessageBox message) {
		if(message == null) {
			return -1;
		}
		
		// Returns -1 both for null and for a box that is no longer waiting, including the one
		// currently shown.
		return messageQueue.IndexOf(message);
	}
	
	//! Returns whether the queue is ready to display a message and has one available.
	public bool ShouldDisplayMessage() {
		return HasMessageInQueue() && (currentMessageBox == null || currentMessageBox.IsDismissed);
	}
	
	
	//! Creates an information message box.
	public MessageBox CreateInfoMessage(MessageBoxButtonListener listener, string message, string title = null, string id = null, MessageBoxButtonPreset buttonPreset = MessageBoxButtonPreset.Okay) {
		return CreateMessage(listener, message, title, id, MessageBoxType.Information, buttonPreset);
	}
	
	//! Creates an error message box.
	public MessageBox CreateErrorMessage(MessageBoxButtonListener listener, string message, string title = null, string id = null, MessageBoxButtonPreset buttonPreset = MessageBoxButtonPreset.Okay) {
		return CreateMessage(listener, message, title, id, MessageBoxType.Error, buttonPreset);
	}
	
	//! Creates an warning message box.
	public MessageBox CreateWarningMessage(MessageBoxButtonListener listener, string message, string title = null, string id = null, MessageBoxButtonPreset buttonPreset = MessageBoxButtonPreset.Okay) {
		return CreateMessage(listener, message, title, id, MessageBoxType.Warning, buttonPreset);
	}
	
	//! Creates a custom message box.
	public MessageBox CreateMessage(MessageBoxButtonListener listener, string message, string title, string id, MessageBoxType messageType, MessageBoxButtonPreset buttonPreset = MessageBoxButtonPreset.Okay) {
		// The index is post-incremented, so the first message gets 0 and each call consumes a
		// number even if creation then fails.
		return CreateMessage(listener, new MessageBoxInfo(currentMessageIndex++, message, title, id, messageType, buttonPreset));
	}



	//! Creates a custom message box.
	protected MessageBox CreateMessage(MessageBoxButtonListener listener, MessageBoxInfo info) {
        if (!initialized) {
            Debug.LogError("MessageSystem: Failed to create message, system must be initialized first.");
            return null;
        }
		
		if(!MessageBoxInfo.IsValid(info)) {
			Debug.LogError("MessageSystem: Attempted create message with invalid information, please verify that all message attributes are set properly.");
			return null;
		}
		
		//Select the header image based on the message type
		Sprite headerSprite = null;
		if(info.MessageType == MessageBoxType.Warning) {
			headerSprite = MessageBoxWarningHeaderSprite;
		} else if(info.MessageType == MessageBoxType.Error) {
			headerSprite = MessageBoxErrorHeaderSprite;
		} else {
			headerSprite = MessageBoxInfoHeaderSprite;
		}
		
		//Create the message
		MessageBox message = new MessageBox(info, TargetCanvas, MessageBoxTitleFont, MessageBoxMessageFont, MessageBoxButtonFont, headerSprite, MessageBoxBodySprite, MessageBoxButtonSprite, info.Preset);
		
		if(!message.IsValid()) {
			Debug.LogError("MessageSystem: Failed to create message box, specified message info is invalid.");
			return null;
		}
		
		//Add any listeners
		if(listener != null) {
			message.AddButtonListener(listener);
		}
		
		//Add the message to the queue
		messageQueue.Add(message);
		return message;
	}
	

	
	//! Returns a specified message in the queue.
	public MessageBox GetMessage(int index) {
		if(index < 0 || index >= messageQueue.Count) {
			return null;
		}
		
		return messageQueue[index];
	}

	//! Removes a specified message from the queue.
	public bool RemoveMessage(int index) {
		if(index < 0 || index >= messageQueue.Count) {
			return false;
		}
		
		messageQueue.RemoveAt(index);
		return true;
	}
	
	//! Clears all messages in the queue.
	public void ClearMessages() {
		// Only waiting messages are cleared; the box currently on screen stays until dismissed.
		messageQueue.Clear();
	}
	
	
	//! Sets the current message box to display.
	protected bool DisplayMessage(MessageBox messageBox) {
        if (!initialized) {
			Debug.LogError("MessageSystem: Failed to display message box, message queue must be initialized first.");
			return false;
		}
		
		//Check the message box state an attributes
		if(!MessageBox.IsValid(messageBox)) {
			Debug.LogError("MessageSystem: Cannot display imvalid message box.");
			return false;
		}
		
		if(messageBox.IsVisible) {
			Debug.LogWarning("MessageSystem: Cannot display message box, it is already visible.");
			return false;
		}
		
		if(messageBox.IsDismissed) {
			Debug.LogError("MessageSystem: Cannot display message box, it has already been dismissed.");
			return false;
		}
		
		//Make sure to dismiss the last message
		if(currentMessageBox != null && !currentMessageBox.IsDismissed) {
			currentMessageBox.Dismiss();
			currentMessageBox = null;
		}
		
		//Set and display the message
		currentMessageBox = messageBox;
		return currentMessageBox.Show();
	}
}
