using Godot;

/// <summary>
/// The button prompts of one input source (keyboard, a gamepad family...), set in the inspector.
/// </summary>
[GlobalClass]
public partial class InputSourceButtonMapping : Resource
{
	[Export] public InputSourceButtonMappingEntry[] Entries = [];

	/// <summary>
	/// The first entry whose event is the same input as inputEvent (compared like the input
	/// remapping does), or null when this source has no prompt for it.
	/// </summary>
	public InputSourceButtonMappingEntry GetForInputEvent(InputEvent inputEvent)
	{
		foreach (InputSourceButtonMappingEntry entry in Entries)
		{
			if (entry != null && entry.InputEvent.IsEqualsToEvent(inputEvent))
			{
				return entry;
			}
		}

		return null;
	}
}
