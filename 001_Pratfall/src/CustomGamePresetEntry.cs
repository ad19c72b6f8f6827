using Godot;

[GlobalClass]
public partial class CustomGamePresetEntry : Resource
{
    /// <summary>
    /// Resource files store this as the enum's integer, so renumbering members changes what saved
    /// presets mean.
    /// </summary>
    [Export] public CustomGameSettings Setting;
    /// <summary>
    /// One integer serves every option; how it is read depends on Setting.
    /// </summary>
    [Export] public int Value;
}
