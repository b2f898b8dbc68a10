// The counts of these enums are the bounds checked by MessageBoxInfo and MessageBoxButtonInfo.
public enum MessageBoxType {
	Information,
	Warning,
	Error
}

public enum MessageBoxButtonPreset {
	Okay,
	OkayCancel,
	CancelOkay,
	YesNo,
	YesNoCancel,
	Close,
	YesNoReset,
	PhotoGalleryCancel,
	None
}

public enum MessageBoxButtonType {
	Okay,
	Yes,
	No,
	Cancel,
	Close,
	Reset,
	MCamera,
	Gallery,
	Custom
}

public enum MessageBoxButtonColour {
	Green,
	Blue,
	Yellow,
	Red,
	Grey
}

public interface MessageBoxButtonListener {
	void OnMessageBoxButtonPressed(MessageBox messageBox, MessageBoxButtonInfo buttonInfo);
}
