/*
 * The JSON record posted for each tracked event. Its parameterless constructor stamps the current
 * user ID, game name and version when the event is created. The object initializers in Track then
 * set only the type, session, time and data.
 */
using System;

public struct AnalyticsEvent
{
    public string EventType { get; set; }
    public string UserId { get; set; }
    public string SessionId { get; set; }
    public string ProjectName { get; set; }
    public string GameVersion { get; set; }
    public DateTime Timestamp { get; set; }
    public object Data { get; set; }

    public AnalyticsEvent()
    {
        EventType = null!;
        UserId = Analytics.UserId;
        SessionId = string.Empty;
        ProjectName = Game.Config.GameName;
        GameVersion = Game.Version.GetVersion();
        Timestamp = new DateTime();
        Data = null;
    }
}
