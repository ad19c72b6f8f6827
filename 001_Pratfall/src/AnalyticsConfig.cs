/*
 * Settings for Analytics. The empty primary constructor lets these initializers run for new
 * AnalyticsConfig(), while default(AnalyticsConfig) leaves every field null or zero.
 */
using Godot;

public struct AnalyticsConfig()
{
    public string ApiKey { get; init; } = null!;
    public string AnalyticsUrl { get; init; } = "https://analytics.example/v1/event";
    public string HeartbeatUrl { get; init; } = "https://analytics.example/v1/heartbeat";
    public int FlushIntervalMs { get; init; } = 30 * 1000;
    public bool WriteUnsentEventsToFile { get; init; } = true;
    public int MaxEventsKeptInQueue { get; init; } = 250;
    public bool UseHeartbeat { get; init; } = true;
    /// <summary>
    /// In seconds, unlike FlushIntervalMs; passed to TimeSpan.FromSeconds.
    /// </summary>
    public double HeartbeatInterval { get; init; } = 180; // 3 minutes
    public string SaveDataPath { get; init; } = "user://analytics_data.json";
    public string EventsQueueDataPath { get; init; } = "user://analytics_events.json";
}
