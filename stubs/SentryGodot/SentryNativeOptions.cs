// Stands in for Sentry.Godot's native SDK options, which no registry serves. The filter is kept,
// but no native SDK runs here to send it events.
using System;

namespace Sentry.Godot;

public class SentryNativeOptions
{
    public Func<SentryNativeEvent, SentryNativeEvent> BeforeSend { get; private set; }

    public void SetBeforeSend(Func<SentryNativeEvent, SentryNativeEvent> beforeSend) => BeforeSend = beforeSend;
}
