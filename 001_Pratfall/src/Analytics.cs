/*
 * Collects gameplay events, batches them and posts them as JSON to the configured endpoint, and
 * separately posts a periodic heartbeat. Track can be called from any thread; it only enqueues.
 * FlushEventsAsync holds a one-slot semaphore while it drains that queue into a pending list,
 * trims the list, posts it, and clears it only when the post succeeds, so a failed batch is sent
 * again on the next flush. Setup must run before SetEnabled, because the config supplies the API
 * key, the intervals and the paths. Enabling starts the flush and heartbeat loops and reloads
 * events saved by an earlier Shutdown, which makes a final flush and writes anything still unsent
 * to a file.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Godot;
using Pratfall;

public static class Analytics
{
    /// <summary>
    /// Track does nothing while this is false; only SetEnabled changes it.
    /// </summary>
    public static bool IsEnabled { get; private set; } = false;

    public static string UserId
    {
        get
        {
            // Null until Initialize has loaded or created the save data.
            return _userData?.UserId;
        }
    }

    public static int SentEventsCount
    {
        get
        {
            return _trackedEvents;
        }
    }

    public static int EventsInQueue
    {
        get
        {
            // Counts events not yet drained plus those held in the pending batch after a failed
            // post.
            return EventQueue.Count + AnalyticsEvents.Count;
        }
    }

    /// <summary>
    /// Producer side: Track enqueues here without taking any lock.
    /// </summary>
    private static readonly ConcurrentQueue<AnalyticsEvent> EventQueue = new();
    /// <summary>
    /// The pending batch; it keeps its events across failed posts so they are resent.
    /// </summary>
    private static readonly List<AnalyticsEvent> AnalyticsEvents = new(32);
    /// <summary>
    /// One slot, so flushes and the shutdown file write never touch the pending batch at the same
    /// time.
    /// </summary>
    private static readonly SemaphoreSlim FlushLock = new(1, 1);
    /// <summary>
    /// One client for all requests, so the API key header from Setup goes on event posts and
    /// heartbeats alike.
    /// </summary>
    private static readonly System.Net.Http.HttpClient HttpClient = new();
    /// <summary>
    /// Property names become camelCase, and null properties are still written.
    /// </summary>
    private static readonly JsonSerializerOptions JsonSerializerOptions = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        DefaultIgnoreCondition = JsonIgnoreCondition.Never
    };


    private static AnalyticsConfig _config;
    private static AnalyticsHeartbeat _heartbeat;
    private static AnalyticsSaveData _userData;
    private static Guid _sessionId;
    private static string _currentRegion;
    /// <summary>
    /// Only events whose post returned a success status are added to this.
    /// </summary>
    private static int _trackedEvents = 0;

    private static CancellationTokenSource _flushToken;
    private static CancellationTokenSource _heartbeatCts;

    /// <summary>
    /// Stores the config and adds the API key header that every later request carries.
    /// </summary>
    public static void Setup(AnalyticsConfig config)
    {
        _config = config;
        HttpClient.DefaultRequestHeaders.Add("X-API-Key", config.ApiKey);
    }

    public static void SetEnabled(bool enabled)
    {
        // Stays disabled unless BuildHelper.IsValid() also passes, even when enabled is true.
        IsEnabled = enabled && BuildHelper.IsValid();
        if (IsEnabled)
        {
            // The flush loop first waits FlushIntervalMs, which gives the file reload below time
            // to add its events to the first batch.
            Initialize();
            StartFlushLoop();
            StartHeartbeat();
            LoadEventsFromFile();
        }
        else
        {
            // Events already queued stay in memory; Track ignores new ones until analytics is
            // enabled again.
            StopFlushLoop();
            StopHeartbeat();
        }
    }

    private static void Initialize()
    {
        // Only initialize if not already loaded
        if (_userData != null)
        {
            // Later enables reuse the user data and heartbeat created by the first one.
            return;
        }

        // Reads the stored user ID, or creates and saves a new one.
        _userData = LoadSaveData();

        // This one heartbeat object is reused for every send; only Region is refreshed each time.
        _heartbeat = new()
        {
            UserId = _userData?.UserId,
            ProjectName = Game.Config.GameName,
            Region = GetRegion()
        };

        Log.Always("Analytics initialized for user: " + _userData?.UserId, Log.LogLevel.Info, AnalyticsConstants.LOG_LABEL);
    }

    public static async Task Shutdown()
    {
        if (!IsEnabled)
        {
            return;
        }

        // The loops are stopped first, so no timed flush or heartbeat starts during the final
        // flush and the file write.
        StopFlushLoop();
        StopHeartbeat();
        await FlushEventsAsync();

        // Waits for any forced flush still running, so the file gets the batch as it stands once
        // that flush has finished.
        await FlushLock.WaitAsync();

        try
        {
            WriteEventsToFile();
        }
        finally
        {
            FlushLock.Release();
        }
    }

    public static void Track(string eventType, bool forceFlush = false)
    {
        if (!IsEnabled)
        {
            return;
        }

        // The AnalyticsEvent constructor fills in UserId, ProjectName and GameVersion; the session
        // ID is Guid.Empty as text until SetSessionId is called.
        var analyticsEvent = new AnalyticsEvent
        {
            EventType = eventType,
            SessionId = _sessionId.ToString(),
            Timestamp = DateTime.UtcNow
        };
        EventQueue.Enqueue(analyticsEvent);

        if (forceFlush)
        {
            // Fire-and-forget; FlushEventsAsync swallows its own errors.
            _ = FlushAsync();
        }
    }

    /// <summary>
    /// Data is stored as object, so System.Text.Json writes it using the struct's runtime type.
    /// </summary>
    public static void Track<T>(string eventType, T data, bool forceFlush = false) where T : struct
    {
        if (!IsEnabled)
        {
            return;
        }

        var analyticsEvent = new AnalyticsEvent
        {
            EventType = eventType,
            SessionId = _sessionId.ToString(),
            Data = data,
            Timestamp = DateTime.UtcNow
        };
        EventQueue.Enqueue(analyticsEvent);

        if (forceFlush)
        {
            _ = FlushAsync();
        }
    }

    public static void SetSessionId(Guid sessionId)
    {
        // Applies only to events tracked after this call.
        _sessionId = sessionId;
    }

    public static async Task FlushAsync()
    {
        await FlushEventsAsync();
    }

    // ------------------------
    // Flush loop management
    // ------------------------
    private static void StartFlushLoop()
    {
        // Cancels any earlier loop, so enabling twice does not leave two loops flushing.
        _flushToken?.Cancel();
        _flushToken = new CancellationTokenSource();
        _ = Task.Run(() => FlushQueue(_flushToken.Token));
    }

    private static void StopFlushLoop()
    {
        _flushToken?.Cancel();
    }

    /// <summary>
    /// Each pass waits one interval and then flushes. Cancellation during the wait ends the loop,
    /// and any other exception is ignored so that later passes still run.
    /// </summary>
    private static async Task FlushQueue(CancellationToken token)
    {
        while (!token.IsCancellationRequested)
        {
            try
            {
                await Task.Delay(_config.FlushIntervalMs, token);
                await FlushEventsAsync();
            }
            catch (OperationCanceledException)
            {
                break;
            }
            catch (Exception)
            {
            }
        }
    }

    private static async Task FlushEventsAsync()
    {
        // Checks without the lock, so no lock is taken when there is nothing to send.
        if (EventQueue.IsEmpty && AnalyticsEvents.Count == 0)
        {
            return;
        }

        await FlushLock.WaitAsync();

        try
        {
            // Events enqueued after this drain wait for the next flush.
            while (EventQueue.TryDequeue(out var e))
            {
                AnalyticsEvents.Add(e);
            }

            // Reached when another flush emptied everything between the check above and getting
            // the lock.
            if (AnalyticsEvents.Count == 0)
            {
                return;
            }

            // Keep queue size within limit
            if (AnalyticsEvents.Count > _config.MaxEventsKeptInQueue)
            {
                // Drops from the front, where earlier-drained events sit; with a cap of 250 and
                // 300 pending, overflow is 50 and the first 50 are removed.
                int overflow = AnalyticsEvents.Count - _config.MaxEventsKeptInQueue;
                AnalyticsEvents.RemoveRange(0, overflow);
            }

            using var response = await HttpClient.PostAsJsonAsync(
                _config.AnalyticsUrl,
                AnalyticsEvents,
                JsonSerializerOptions
            );

            // A non-success status or a thrown exception leaves the batch and the sent count
            // unchanged, so the whole batch is posted again next time.
            if (response.IsSuccessStatusCode)
            {
                _trackedEvents += AnalyticsEvents.Count;
                AnalyticsEvents.Clear();
            }
        }
        catch (Exception)
        {
        }
        finally
        {
            // Also runs on the early return above, so the semaphore is always released.
            FlushLock.Release();
        }
    }

    private static void WriteEventsToFile()
    {
        // Only the drained pending batch is saved; events still in EventQueue are not written.
        if (AnalyticsEvents.Count == 0 || !_config.WriteUnsentEventsToFile)
        {
            return;
        }

        string path = _config.EventsQueueDataPath;

        // Godot returns null when the file cannot be opened, which is handled below.
        using var file = FileAccess.Open(path, FileAccess.ModeFlags.Write);

        if (file == null)
        {
            return;
        }

        string json = JsonSerializer.Serialize(AnalyticsEvents, JsonSerializerOptions);
        file.StoreString(json);
    }

    /// <summary>
    /// Appends events saved by an earlier Shutdown to the pending batch, then deletes the file so
    /// they are loaded only once.
    /// </summary>
    private static void LoadEventsFromFile()
    {
        if (!_config.WriteUnsentEventsToFile)
        {
            return;
        }

        string path = _config.EventsQueueDataPath;
        if (!FileAccess.FileExists(path))
        {
            return;
        }

        using var file = FileAccess.Open(path, FileAccess.ModeFlags.Read);

        if (file == null)
        {
            return;
        }

        string json = file.GetAsText();

        if (!string.IsNullOrEmpty(json))
        {
            var fileEvents = JsonSerializer.Deserialize<List<AnalyticsEvent>>(
                json, JsonSerializerOptions
            );

            if (fileEvents != null && fileEvents.Count > 0)
            {
                AnalyticsEvents.AddRange(fileEvents);
            }
        }

        file.Close();
        DirAccess.RemoveAbsolute(path);
    }

    // ------------------------
    // Heartbeat management
    // ------------------------
    private static void StartHeartbeat()
    {
        // Stops any running heartbeat first, so at most one loop is active.
        StopHeartbeat();

        if (!_config.UseHeartbeat)
        {
            return;
        }

        _heartbeatCts = new CancellationTokenSource();
        _ = RunHeartbeatLoop(_heartbeatCts.Token);
    }

    private static void StopHeartbeat()
    {
        _heartbeatCts?.Cancel();
        _heartbeatCts?.Dispose();
        _heartbeatCts = null;
    }

    private static async Task RunHeartbeatLoop(CancellationToken token)
    {
        // The first heartbeat goes out right away; later ones follow every HeartbeatInterval
        // seconds, which is 180 by default.
        await SendHeartbeatAsync();

        using var timer = new PeriodicTimer(TimeSpan.FromSeconds(_config.HeartbeatInterval));

        try
        {
            // Cancelling the token makes WaitForNextTickAsync throw OperationCanceledException,
            // which is caught below to end the loop quietly.
            while (await timer.WaitForNextTickAsync(token))
            {
                await SendHeartbeatAsync();
            }
        }
        catch (OperationCanceledException)
        {
        }
    }

    /// <summary>
    /// Errors are ignored and the response is not checked, so a lost heartbeat is simply skipped.
    /// </summary>
    private static async Task SendHeartbeatAsync()
    {
        try
        {
            _heartbeat.Region = GetRegion();

            await HttpClient.PostAsJsonAsync(
                _config.HeartbeatUrl,
                _heartbeat,
                JsonSerializerOptions
            );
        }
        catch
        {
        }
    }

    // ------------------------
    // Helpers
    // ------------------------
    private static AnalyticsSaveData LoadSaveData()
    {
        string path = _config.SaveDataPath;
        if (FileAccess.FileExists(path))
        {
            using var file = FileAccess.Open(path, FileAccess.ModeFlags.Read);
            if (file != null)
            {
                string json = file.GetAsText();
                if (!string.IsNullOrEmpty(json))
                {
                    return JsonSerializer.Deserialize<AnalyticsSaveData>(json, JsonSerializerOptions);
                }
            }
        }

        var result = new AnalyticsSaveData { UserId = Guid.NewGuid().ToString() };
        using var saveFile = FileAccess.Open(path, FileAccess.ModeFlags.Write);
        saveFile?.StoreString(JsonSerializer.Serialize(result, JsonSerializerOptions));
        return result;
    }

    private static string GetRegion()
    {
        if (string.IsNullOrEmpty(_currentRegion))
        {
            // Taken from the current culture's region once, then cached for every later call.
            _currentRegion = System.Globalization.RegionInfo.CurrentRegion.TwoLetterISORegionName;
        }
        return _currentRegion;
    }
}
