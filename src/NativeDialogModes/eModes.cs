namespace NativeDialogModes
{
	public enum eModes
	{	
		// Modes in which the dialog will appear
		WEBVIEW_DIALOG_MODE,
		FAST_APP_SWITCH_SHARE_DIALOG
	};
}
