using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class WinGameOnDeathComponent : Node, IComponent
{
    /// <summary>
    /// Set while a win is in progress, so that a loss cannot override it.
    /// </summary>
    public static bool IsWinning;
}
