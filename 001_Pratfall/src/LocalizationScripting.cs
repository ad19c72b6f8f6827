/*
 * Abstract tool resource whose subclasses supply localized string arrays, with an exported enable
 * flag.
 */
using Godot;
using Godot.Collections;

[Tool]
[GlobalClass]
public abstract partial class LocalizationScripting: Resource
{
	[Export]
	public bool IsEnabled = true;
	
	public abstract Array<string[]> GetLocalizedValues();
}
