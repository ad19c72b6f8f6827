/*
 * Editor-usable localization scripting subclass whose GetLocalizedValues override returns an empty
 * array.
 */
using System;
using Godot;
using Godot.Collections;

[Tool]
[GlobalClass]
public partial class LocalizationDataConfigScripting : LocalizationScripting {
	public override Array<string[]> GetLocalizedValues() {
		return new();
	}
}
