/// <summary>
/// Everything SettingsManager keeps in the settings file, one part per options page. A part missing
/// from the file keeps its defaults.
/// </summary>
public class GameSettings
{
    public AudioSettings Audio { get; set; } = new();

    public VideoSettings Video { get; set; } = new();

    public InputSettings Input { get; set; } = new();

    public GeneralSettings General { get; set; } = new();
}
