/// <summary>
/// Settings origin tag: LoadedSettings at zero and CreatedSettings at one.
/// </summary>
public enum SettingsFileType 
{
	LoadedSettings = 0,
	CreatedSettings = 1
}
