/*
 * Named Godot resource holding a list of custom game setting entries.
 */
using Godot;

[GlobalClass]
public partial class CustomGamePreset : Resource
{
    [Export]
    public LocalizedString Name;
    [Export]
    public CustomGamePresetEntry[] Settings;
}
