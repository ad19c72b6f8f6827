/*
 * Marks methods as debug actions, with an optional category that defaults to null.
 */
using System;

[AttributeUsage(AttributeTargets.Method, Inherited = false)]
public class DebugActionAttribute : Attribute
{
    public string Category { get; set; }

    public DebugActionAttribute(string category = null)
    {
        this.Category = category;
    }
}
