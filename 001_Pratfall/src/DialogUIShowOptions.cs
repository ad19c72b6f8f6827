/*
 * Option bag for showing a dialog; as a struct, unset bools are false and unset strings null.
 */
using Godot;

public struct DialogUIShowOptions
{
	public string Title;
	public string Message;
	public string OkButtonText;
	public string CancelButtonText;
	public bool HideCancelButton;
	public bool StayOpenOnOk;
	public bool DontShowAsOverlay;
	public bool ShowTexture;
	public Texture2D Texture;
}
