// Stands in for Sentry.Godot's SentryNativeEvent (an event from Sentry's native SDK inside the
// Godot engine), which no registry serves. With no native SDK on this machine none ever arrives.
using System.Collections.Generic;

namespace Sentry.Godot;

public class SentryNativeEvent
{
    private readonly List<string> _exceptionValues;

    public SentryNativeEvent(string message, params string[] exceptionValues)
    {
        Message = message;
        _exceptionValues = new List<string>(exceptionValues);
    }

    public string Message { get; set; }

    public int ExceptionCount => _exceptionValues.Count;

    public string GetExceptionValue(int index) => _exceptionValues[index];
}
