/*
 * Editor-usable localization scripting subclass that defines an input prefix constant and returns
 * an empty value array.
 */
using System;
using Godot;
using Godot.Collections;

[Tool]
[GlobalClass]
public partial class LocalizationInputActionsScripting : LocalizationScripting {
	const string InputPrefix = "input/";

	public override Array<string[]> GetLocalizedValues() {
		return new();
	}
}
