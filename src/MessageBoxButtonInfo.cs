using System;
using UnityEngine;

//! Stores information about a single button within a message box.
/*!
 *  Stores all the information needed to set up a single button
 *  within a message box, including button text, color and type.
 */
public class MessageBoxButtonInfo {
	/// <summary>
	/// These constants mirror the constructor's default arguments; changing one without the other
	/// makes them disagree.
	/// </summary>
	public const MessageBoxButtonColour DEFAULT_COLOUR = MessageBoxButtonColour.Green;
	public const MessageBoxButtonType DEFAULT_TYPE = MessageBoxButtonType.Custom;
	
	
	/////////////////
	// Attributes	
	/////////////////
	protected int buttonIndex;
	protected string text;
	protected MessageBoxButtonColour colour;
	protected MessageBoxButtonType type;

	
	
	
	///////////////////
	// Constructor
	///////////////////
	
	//! Initializes the button info and verifies its attributes.
	public MessageBoxButtonInfo(int buttonIndex, string text = "", MessageBoxButtonColour colour = MessageBoxButtonColour.Green, MessageBoxButtonType type = MessageBoxButtonType.Custom) {
		this.buttonIndex = buttonIndex;
		this.text = text;
		this.colour = colour;
		this.type = type;
		
		//If we are provided default types with no text, set our inteneded values
		if(string.IsNullOrEmpty(text)) {
			// Only preset types get default text; a Custom button with empty text stays empty and
			// then fails IsValid.
			switch(this.type) {
				case MessageBoxButtonType.Okay:
					this.text = "Okay";
					break;
					
				case MessageBoxButtonType.Yes:
					this.text = "Yes";
					break;
					
				case MessageBoxButtonType.No:
					this.text = "No";
					break;
					
				case MessageBoxButtonType.Cancel:
					this.text = "Cancel";
					break;
					
				case MessageBoxButtonType.Close:
					this.text = "Close";
					break;
					
				case MessageBoxButtonType.Reset:
					this.text = "Reset";
					// Reset is the one preset that also overrides the colour, replacing whatever
					// colour the caller passed.
					this.colour = MessageBoxButtonColour.Red;
					break;

                case MessageBoxButtonType.MCamera:
                    this.text = "Camera";
                    break;

                case MessageBoxButtonType.Gallery:
                    this.text = "Gallery";
                    break;

				default:
					break;
			}
		}
	}
	

	
	///////////////
	// Accessors
	///////////////
	public int ButtonIndex { get { return buttonIndex; } }
	public string Text { get { return text; } }
	public MessageBoxButtonColour ColourType { get { return colour; } }
	public Color Colour { 
		get { 
			// Any colour value outside the named cases falls through to green, matching
			// DEFAULT_COLOUR.
			switch(colour) {
				case MessageBoxButtonColour.Green:
				default:
					return Color.green; 

				case MessageBoxButtonColour.Blue:
					return Color.blue; 

				case MessageBoxButtonColour.Yellow:
					return Color.yellow; 

				case MessageBoxButtonColour.Red:
					return Color.red; 

				case MessageBoxButtonColour.Grey:
					return Color.grey;
			}
		} 
	}
	public MessageBoxButtonType Type { get { return type; } }
	public bool IsOkayButton { get { return type == MessageBoxButtonType.Okay; } }
	public bool IsYesButton { get { return type == MessageBoxButtonType.Yes; } }
	public bool IsNoButton { get { return type == MessageBoxButtonType.No; } }
	public bool IsCancelButton { get { return type == MessageBoxButtonType.Cancel; } }
	public bool IsCloseButton { get { return type == MessageBoxButtonType.Close; } }
	public bool IsResetButton { get { return type == MessageBoxButtonType.Reset; } }
    public bool IsCameraButton { get { return type == MessageBoxButtonType.MCamera; } }
    public bool IsGalleryButton { get { return type == MessageBoxButtonType.Gallery; } }
    public bool IsCustomButton { get { return type == MessageBoxButtonType.Custom; } }



	/////////////////
	// Public Methods
	/////////////////
	
	//! Returns whether the button is valid and can be visualized.
	public bool IsValid() {
		// The upper bounds 5 and 9 are the counts of colour and type enum values; adding an enum
		// member means raising these or the new value is rejected.
		return buttonIndex >= 0 && (int)colour >= 0 && (int)colour < 5 && (int)type >= 0 && (int)type < 9 && !string.IsNullOrEmpty(text);
	}
	
	//! Static version of the IsValid method that verifies that the button info is not null.
	public static bool IsValid(MessageBoxButtonInfo info) {
		return info != null && info.IsValid();
	}
}
