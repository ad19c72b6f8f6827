using Godot;

/// <summary>
/// The game's version as set in the project settings (application/config/version, e.g. "1.2.3")
/// and the engine's version.
/// </summary>
public class GameVersion
{
    private string _version;

    /// <summary>
    /// Read once; a project without a version gives an empty string.
    /// </summary>
    public string GetVersion()
    {
        _version ??= ProjectSettings.GetSettingWithOverride(GodotHelper.ProjectVersionSettingsPath).AsString();
        return _version;
    }

    /// <summary>
    /// Three digits per part, so later versions give larger numbers: "1.2.3" becomes 1002003.
    /// Missing parts and parts that are not plain numbers (e.g. "3-beta") count as 0.
    /// </summary>
    public uint GetVersionNumber()
    {
        string[] parts = GetVersion().Split('.');
        uint number = 0;

        for (int i = 0; i < 3; i++)
        {
            uint part = i < parts.Length && uint.TryParse(parts[i], out uint value) ? value : 0;
            number = number * 1000 + part;
        }

        return number;
    }

    /// <summary>
    /// The full engine version, e.g. "4.6.stable.mono.official".
    /// </summary>
    public string GetEngineVersion()
    {
        return Engine.GetVersionInfo()["string"].AsString();
    }

    public override string ToString()
    {
        return GetVersion();
    }
}
