/*
 * Editor resource holding two exported toggles, both true by default.
 */
using Godot;

[Tool]
[GlobalClass]
public partial class PotGenerationConfig : Resource {
	[Export]
	public bool FindLocalizedStrings = true;

	[Export]
	public bool FindLocalizationScripting = true;
}
