using Godot;

/// <summary>
/// One prompt: the input it stands for and its icon. Without an icon the prompts show the event's
/// text instead.
/// </summary>
[GlobalClass]
public partial class InputSourceButtonMappingEntry : Resource
{
	[Export] public InputEvent InputEvent;
	[Export] public Texture2D Icon;
}
