/*
 * Registers itself as the static `Instance` when ready and offers two debug actions. One shows a
 * dialog with a locale-specific picture and opens Steam's settings overlay once the dialog is
 * dismissed. The other opens a Steam web overlay page.
 */
using Godot;
using Godot.Collections;

[Tool]
[GlobalClass]
public partial class SteamVoiceSettingsHelper : Node
{
	[Export]
	public Dictionary<string, string> SettingsTexturesPaths;
	
	public static SteamVoiceSettingsHelper Instance;
	
	public override void _Ready()
	{
		base._Ready();
		Instance = this;
	}
	
	[DebugAction("Steam")]
	public void OpenSteamVoiceSettings()
	{
		// The "en" entry is the fallback, replaced when the current locale has its own texture
		// path.
		var path = SettingsTexturesPaths["en"];
		if (SettingsTexturesPaths.TryGetValue(SettingsManager.Current.General.Locale, out var localePath))
		{
			path = localePath;
		}
		var texture = ResourceLoader.Load<Texture2D>(path);
		var options = new DialogUIShowOptions
		{
			Title = Localization.ShowAudioSettingsPopupTitleText,
			Message = Localization.ShowAudioSettingsPopupText,
			OkButtonText = Localization.DialogOkText,
			HideCancelButton = true,
			ShowTexture = true,
			Texture = texture
		};
		
		
		// The dialog's result is ignored, so dismissing it with OK always opens the overlay.
		DialogUIViewController.Instance.Show(options, _ =>
		{
			Steam.OpenSteamSettingsOverlay();
		});
	}
	
	[DebugAction("Steam")]
	public void OpenSteamVoiceGuide()
	{
		Steam.OpenSteamWebOverlay("https://steamcommunity.com/sharedfiles/filedetails/?id=3704517669");
	}
}
