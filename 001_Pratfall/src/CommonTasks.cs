/*
 * Builds per-frame tasks. Each returned function takes the frame delta and returns true once it is
 * finished. It keeps its elapsed time in a captured variable, so each instance can be used once
 * only. TaskQueue ticks such functions, and Combine runs several as one. Tasks that touch a node
 * call GodotExtensions.IsValid on every tick and report done at once when it fails, so a freed
 * node ends the task instead of being written to.
 */
using System;
using Godot;

public static class CommonTasks
{
    /// <summary>
    /// With duration 1.0 and deltas of 0.4, this reports done on the third call, because 1.2 &gt;=
    /// 1.0.
    /// </summary>
    public static Func<double, bool> Wait(double duration) {
        var time = 0.0;
        return (delta) => {
            time += delta;
            return time >= duration;
        };
    }
    
    public static Func<double, bool> Execute(Action action) {
        return (delta) => {
            // Reports done on the same call it runs. When the action's Target is a GodotObject
            // that IsValid reports invalid, the call is skipped. Actions whose Target is null or
            // not a GodotObject always run.
            if (action != null) {
                var target = action.Target;

                // If it's a Godot Object
                if (target is GodotObject godotObject) {
                    if (godotObject.IsValid()) {
                        action();
                    }
                }
                else {
                    action();
                }
            }
            return true;
        };
    }

    public static Func<double, bool> WriteToLog(object message) {
        return (delta) => {
            return true;
        };
    }

    /// <summary>
    /// Alpha is elapsed time over duration, clamped to [0,1], so 0.1 s into a 0.25 s fade gives
    /// 0.4. The RGB of Modulate is reset to white, which replaces any tint.
    /// </summary>
    public static Func<double, bool> FadeIn(Control control, double duration = 0.25) {
        var time = 0.0;
        return (delta) => {
            if (!GodotExtensions.IsValid(control)) {
                return true;
            }
            time += delta;
            var opacity = Mathf.Clamp(time / duration, 0.0, 1.0);
            control.Modulate = new Color(1f, 1, 1f, (float)opacity);
            return time >= duration;
        };
    }
    
    public static Func<double, bool> FadeIn(Control control, double duration, double start) {
        var time = 0.0;
        return (delta) => {
            if (!GodotExtensions.IsValid(control)) {
                return true;
            }
            time += delta;
            // Opacity never drops below start. With duration 1 and start 0.5, alpha holds at 0.5
            // for the first half second and then rises to 1 at 1 s.
            var opacity = Mathf.Clamp(time / duration, start, 1);
            control.Modulate = new Color(1f, 1, 1f, (float)opacity);
            return time >= duration;
        };
    }

    public static Func<double, bool> FadeOut(Control control, double duration = 0.25) {
        var time = 0.0;
        return (delta) => {
            if (!GodotExtensions.IsValid(control)) {
                return true;
            }
            time += delta;
            var opacity = Mathf.Clamp(time / duration, 0.0, 1.0);
            control.Modulate = new Color(1f, 1, 1f, 1f - (float)opacity);
            return time >= duration;
        };
    }
    
    public static Func<double, bool> FadeOut(Control control, double duration, double target) {
        var time = 0.0;
        return (delta) => {
            if (!GodotExtensions.IsValid(control)) {
                return true;
            }
            time += delta;
            // Progress is capped at 1 - target, so alpha stops falling at target. With duration 1
            // and target 0.3, alpha reaches 0.3 at 0.7 s and holds there until the task ends at 1
            // s.
            var opacity = Mathf.Clamp(time / duration, 0.0, 1 - target);
            control.Modulate = new Color(1f, 1, 1f, 1f - (float)opacity);
            return time >= duration;
        };
    }

    public static Func<double, bool> Scale(Control control, Vector2 from, Vector2 to, double duration) {
        var time = 0.0;
        // The starting scale is applied when this method is called, not on the first tick. A task
        // built ahead of time for a queue therefore sets it immediately.
        control.Scale = from;
        return (delta) => {
            if (!GodotExtensions.IsValid(control)) {
                return true;
            }
            time += delta;
            var t = Mathf.Clamp(time / duration, 0.0, 1.0);
            control.Scale = from.Lerp(to, (float)t);
            return time >= duration;
        };
    }

    public static Func<double, bool> MoveCanvasLayer(CanvasLayer canvasLayer, Vector2 targetOffset, double duration) {
        var time = 0.0;
        // The start offset is read at creation, so a move queued behind other tasks starts from
        // where the layer was when queued.
        var initialOffset = canvasLayer.Offset;
        return (delta) => {
            if (!GodotExtensions.IsValid(canvasLayer)) {
                return true;
            }
            time += delta;
            var t = Mathf.Clamp(time / duration, 0.0, 1.0);
            canvasLayer.Offset = initialOffset.Lerp(targetOffset, (float)t);
            return time >= duration;
        };
    }

    public static Func<double, bool> FadeTextChange(Label label, string newText, double durationPerPhase = 0.25) {
        var time = 0.0;
        var textSwitched = false;
        var totalDuration = durationPerPhase * 2; // fade out + fade in

        return (delta) => {
            if (!GodotExtensions.IsValid(label)) return true;

            time += delta;
            // t runs from 0 to 1 over both phases. Below 0.5 alpha falls from 1 to 0, and from 0.5
            // on it rises again. Only the A channel changes, so the label's tint is kept.
            var t = time / totalDuration;

            if (t < 0.5) {
                // Fade out
                float outAlpha = (float)(t / 0.5);
                float alpha = 1f - outAlpha;
                var color = label.Modulate;
                color.A = alpha;
                label.Modulate = color;
            }
            else {
                // At halfway point, swap text
                if (!textSwitched) {
                    label.Text = newText;
                    textSwitched = true;
                }

                float inAlpha = (float)((t - 0.5) / 0.5);
                var color = label.Modulate;
                color.A = inAlpha;
                label.Modulate = color;
            }

            return time >= totalDuration;
        };
    }

    /// <summary>
    /// Every task is ticked every frame until it reports done, and the result is true once all
    /// have.
    /// </summary>
    public static Func<double, bool> Combine(params Func<double, bool>[] tasks) {
        var done = new bool[tasks.Length];
        return (delta) => {
            var isTrue = true;
            for (var i = 0; i < tasks.Length; i++)
            {
                // The assignment inside the condition records each result, and once done[i] is set
                // the short-circuit stops that task from being called again. With no tasks, this
                // reports done on the first call.
                if (!done[i] && !(done[i] = tasks[i](delta))) {
                    isTrue = false;
                }
            }
            return isTrue;
        };
    }

    public static Func<double, bool> FadeColor(Control control, Color from, Color to, double duration) {
        var time = 0.0;
        // As with Scale, the start colour is applied at creation rather than on the first tick.
        control.Modulate = from;
        return (delta) => {
            if (!GodotExtensions.IsValid(control)) {
                return true;
            }
            time += delta;
            var t = Mathf.Clamp(time / duration, 0.0, 1.0);
            control.Modulate = from.Lerp(to, (float)t);
            return time >= duration;
        };
    }
}
