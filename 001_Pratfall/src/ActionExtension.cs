/*
 * Valid means a live Godot target, or any other non-null target; static delegates fail.
 */
using System;
using Godot;

public static class ActionExtension
{
    public static bool IsValid(this Action action)
    {
        if (action.Target is GodotObject target)
        {
            return target.IsValid();
        }

        return action.Target != null;
    }
}
