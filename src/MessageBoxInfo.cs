using System;
using UnityEngine;

//! Stores information about a message box, to be used by the message box queue.
/*!
 *  Stores all the information needed to set up a message box,
 *  including title, message text, message type and box button preset.
 */
public class MessageBoxInfo {
	public const MessageBoxType DEFAULT_TYPE = MessageBoxType.Information;
	public const MessageBoxButtonPreset DEFAULT_BUTTON_PRESET = MessageBoxButtonPreset.Okay;
	
	
	/////////////////
	// Attributes	
	/////////////////
	protected int messageIndex;
	protected string id;
	protected string title;
	protected string text;
	protected MessageBoxType messageType;
	protected MessageBoxButtonPreset buttonPreset;

	
	
	
	///////////////////
	// Constructor
	///////////////////
	
	//! Initializes the message box info and verifies its attributes.
	public MessageBoxInfo(int messageIndex, string text, string title = null, string id = null, MessageBoxType messageType = MessageBoxType.Information, MessageBoxButtonPreset buttonPreset = MessageBoxButtonPreset.Okay) {
		this.messageIndex = messageIndex;
		this.id = id;
		this.title = title;
		this.text = text;
		this.messageType = messageType;
		this.buttonPreset = buttonPreset;
		
		//If a default title is needed, set the appropriate value
		if(string.IsNullOrEmpty(this.title)) {
			switch(messageType) {
				// Unknown message types also get the "Information" title.
				case MessageBoxType.Information:
				default:
					this.title = "Information";
					break;
					
				case MessageBoxType.Warning:
					this.title = "Warning";
					break;
					
				case MessageBoxType.Error:
					this.title = "Error";
					break;
			}
		}
	}
	

	
	///////////////
	// Accessors
	///////////////
	public int MessageIndex { get { return messageIndex; } }
	public string ID { get { return id; } }
	public string Title { get { return title; } }
	public string Text { get { return text; } }
	public MessageBoxType MessageType { get { return messageType; } }
	public MessageBoxButtonPreset Preset { get { return buttonPreset; } }
	/// <summary>
	/// Null matches only null, a blank or whitespace argument matches only an empty id, and
	/// anything else is trimmed and compared ignoring case; the stored id itself is not trimmed.
	/// </summary>
	public bool checkID(string idToCheck) {
		if(idToCheck == null) {
			return id == null;
		}

		if(id == null) {
			return false;
		}

		string trimmedToCheck = idToCheck.Trim();
		if(trimmedToCheck.Length == 0) {
			return id.Length == 0;
		}
		return id.Equals(trimmedToCheck, StringComparison.OrdinalIgnoreCase);
	}



	/////////////////
	// Public Methods
	/////////////////
	
	//! Returns whether this message box is valid and can be visualized.
	public bool IsValid() {
		// The bounds 3 and 9 are the enum counts for message types and button presets; they must
		// grow with those enums.
		return messageIndex >= 0 && (int)messageType >= 0 && (int)messageType < 3 && (int)buttonPreset >= 0 && (int)buttonPreset < 9 && !string.IsNullOrEmpty(title) && !string.IsNullOrEmpty(text);
	}
	
	//! Static version of the IsValid method that verifies that the message box is not null.
	public static bool IsValid(MessageBoxInfo info) {
		return info != null && info.IsValid();
	}
}
