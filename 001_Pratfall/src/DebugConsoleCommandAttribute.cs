/*
 * Marks a method as a debug console command, with an optional name and description; it is not
 * inherited by overriding methods.
 */
using System;

[AttributeUsage(AttributeTargets.Method, Inherited = false)]
public class DebugConsoleCommandAttribute : Attribute {

	public DebugConsoleCommandAttribute(string name = null, string description = null) {
		Name = name;
		Description = description;
	}

	public string Name { get; }
	public string Description { get; }
}
