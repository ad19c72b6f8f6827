using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class WorldEnvironmentSettingsComponent : Node, IComponent
{
    /// <summary>
    /// The settings load before any level exists, so the world environment of each new level gets
    /// the saved brightness here.
    /// </summary>
    public void OnStart()
    {
        SettingsManager.Current.Video.ApplyBrightness();
    }
}
