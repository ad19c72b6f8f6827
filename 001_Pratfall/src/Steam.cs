/*
 * Wraps the Steamworks client in static helpers for user identity, language, overlays,
 * screenshots, avatars, workshop items, playtime tracking and timeline markers. Most calls check
 * SteamClient.IsValid first. When Steam is not running they return null or false, or do nothing,
 * so callers get a harmless default. Setup subscribes to the overlay event that keeps
 * IsOverlayOpen current, and the overlay openers read it so they don't open a second overlay.
 * Shutdown unsubscribes and stops workshop playtime tracking, so it pairs with Setup. Avatar and
 * workshop queries run asynchronously and report through callbacks, which also get null when Steam
 * is unavailable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Godot;
using Steamworks;
using Steamworks.Data;
using Steamworks.Ugc;
using Image = Godot.Image;

public static class Steam
{
    /// <summary>
    /// Read lazily and cached after the first successful read. Before Steam is valid it returns 0
    /// without caching, so a later call can still fill it in.
    /// </summary>
    public static SteamId UserId
    {
        get
        {
            if (!_userId.HasValue && SteamClient.IsValid)
            {
                _userId = SteamClient.SteamId;
            }

            return _userId ?? 0;
        }
    }

    private static SteamId? _userId;

    /// <summary>
    /// Returns null until Steam is valid. An empty cached name is fetched again on each call.
    /// </summary>
    public static string UserName
    {
        get
        {
            if (string.IsNullOrEmpty(_userName) && SteamClient.IsValid)
            {
                _userName = SteamClient.Name;
            }

            return _userName;
        }
    }

    private static string _userName;

    /// <summary>
    /// Only the overlay event hooked in Setup changes this, so it stays false if Setup was never
    /// called.
    /// </summary>
    public static bool IsOverlayOpen { get; private set; }

    public static void Setup()
    {
        SteamFriends.OnGameOverlayActivated += SteamFriendsOnOnGameOverlayActivated;
    }

    public static void Shutdown()
    {
        SteamFriends.OnGameOverlayActivated -= SteamFriendsOnOnGameOverlayActivated;
        StopPlaytimeTrackingForAllItems();
    }

    private static void SteamFriendsOnOnGameOverlayActivated(bool open)
    {
        IsOverlayOpen = open;
    }

    public static string GetSteamGameLanguage()
    {
        if (!SteamClient.IsValid)
        {
            return null;
        }

        return SteamApps.GameLanguage;
    }

    public static string GetSteamUiLanguage()
    {
        if (!SteamClient.IsValid)
        {
            return null;
        }

        return SteamUtils.SteamUILanguage;
    }

    private static bool _hasCheckedSteamDeck;
    private static bool _isRunningOnSteamDeck;

    /// <summary>
    /// The answer is cached after the first successful query. If the query throws, the method
    /// reports false and leaves the cache unset, so the next call asks Steam again.
    /// </summary>
    public static bool IsRunningOnSteamDeck()
    {
        try
        {
            if (!SteamClient.IsValid)
            {
                return false;
            }

            if (!_hasCheckedSteamDeck)
            {
                _isRunningOnSteamDeck = SteamUtils.IsRunningOnSteamDeck;
                _hasCheckedSteamDeck = true;
            }

            return _isRunningOnSteamDeck;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// False means nothing was opened, either because Steam is invalid or because an overlay is
    /// already showing. True only means the request went to Steam.
    /// </summary>
    public static bool OpenSteamWishlistOverlay(uint appId)
    {
        if (!SteamClient.IsValid || IsOverlayOpen)
        {
            return false;
        }

        SteamFriends.OpenStoreOverlay(new AppId { Value = appId });
        return true;
    }

    public static bool OpenSteamSettingsOverlay()
    {
        if (!SteamClient.IsValid || IsOverlayOpen)
        {
            return false;
        }

        SteamFriends.OpenOverlay("settings");
        return true;
    }

    public static bool OpenSteamFriendsListOverlay()
    {
        if (!SteamClient.IsValid || IsOverlayOpen)
        {
            return false;
        }

        SteamFriends.OpenOverlay("friends");
        return true;
    }

    public static bool OpenSteamWebOverlay(string url)
    {
        if (!SteamClient.IsValid || IsOverlayOpen)
        {
            return false;
        }

        SteamFriends.OpenWebOverlay(url);
        return true;
    }

    public static Screenshot? UploadScreenshot(string path, int width = 1920, int height = 1080)
    {
        if (!SteamClient.IsValid)
        {
            return null;
        }

        return SteamScreenshots.AddScreenshot(ProjectSettings.GlobalizePath(path), null, width, height);
    }

    public static void GetUserAvatar(SteamId userId, Action<Image> onComplete)
    {
        if (!SteamClient.IsValid)
        {
            onComplete?.Invoke(null);
            return;
        }

        // The returned task is not awaited, so onComplete may run after this method has already
        // returned.
        GetUserAvatarAsync(userId, onComplete);
    }

    private static async Task GetUserAvatarAsync(SteamId userId, Action<Image> onComplete)
    {
        var result = await SteamFriends.GetLargeAvatarAsync(userId);
        if (!result.HasValue)
        {
            onComplete?.Invoke(null);
            return;
        }

        var width = result.Value.Width;
        var height = (int)result.Value.Height;

        // Steam's avatar data is raw RGBA with four bytes per pixel, so a 64×64 avatar supplies
        // 16,384 bytes. The image is built without mipmaps.
        var avatar = Image.CreateFromData((int)width, height, false, Image.Format.Rgba8, result.Value.Data);
        onComplete?.Invoke(avatar);
    }

    /// <summary>
    /// Each call adds another handler that can't be removed, so the callback runs once per call
    /// made. Downloads whose result is not OK are dropped without notice.
    /// </summary>
    public static void SetupWorkshopCallbacks(Action onItemDownloaded)
    {
        SteamUGC.OnDownloadItemResult += result =>
        {
            if (result == Steamworks.Result.OK)
            {
                onItemDownloaded?.Invoke();
            }
        };
    }

    public static void GetAllSubscribedWorkshopItems(Action<List<Item>> onComplete)
    {
        if (!SteamClient.IsValid)
        {
            onComplete?.Invoke(null);
            return;
        }

        GetAllSubscribedWorkshopItemsAsync(onComplete);
    }

    /// <summary>
    /// Pages are fetched from 1 upward until one is missing, empty or throws. If pages 1 and 2 hold
    /// items and page 3 is empty, three queries run and the list holds the items from pages 1 and
    /// 2. A failure partway returns the items gathered so far, not null.
    /// </summary>
    private static async Task GetAllSubscribedWorkshopItemsAsync(Action<List<Item>> onComplete)
    {
        List<Item> allItems = new List<Item>(16);
        var page = 1;

        while (true)
        {
            try
            {
                var result = await Query.Items.WhereUserSubscribed().GetPageAsync(page);
                if (!result.HasValue)
                {
                    break;
                }

                var items = result.Value.Entries.ToArray();
                if (items.Length == 0)
                {
                    break;
                }

                allItems.AddRange(items);
                page++;
            }
            catch
            {
                break;
            }
        }

        onComplete?.Invoke(allItems);
    }

    /// <summary>
    /// Id 0 is treated as no item and skipped, as in the playtime methods below.
    /// </summary>
    public static void DownloadWorkshopItem(ulong workshopItemId, bool highPriority = false)
    {
        if (!SteamClient.IsValid || workshopItemId == 0)
        {
            return;
        }

        SteamUGC.Download(workshopItemId, highPriority);
    }

    public static void StartPlaytimeTracking(ulong workshopItemId)
    {
        if (!SteamClient.IsValid || workshopItemId == 0)
        {
            return;
        }

        SteamUGC.StartPlaytimeTracking(workshopItemId);
    }

    public static void StopPlaytimeTracking(ulong workshopItemId)
    {
        if (!SteamClient.IsValid || workshopItemId == 0)
        {
            return;
        }

        SteamUGC.StopPlaytimeTracking(workshopItemId);
    }

    /// <summary>
    /// Called from Shutdown while the client is still valid, because SteamGamePlatform shuts the
    /// client down only afterwards.
    /// </summary>
    public static void StopPlaytimeTrackingForAllItems()
    {
        if (!SteamClient.IsValid)
        {
            return;
        }

        SteamUGC.StopPlaytimeTrackingForAllItems();
    }

    /// <summary>
    /// Start and End mark the bounds of one game phase on the Steam timeline, so they are meant to
    /// be called in pairs.
    /// </summary>
    public static void StartTimelineGamePhase()
    {
        if (!SteamClient.IsValid)
        {
            return;
        }

        SteamTimeline.StartGamePhase();
    }

    public static void EndTimelineGamePhase()
    {
        if (!SteamClient.IsValid)
        {
            return;
        }

        SteamTimeline.EndGamePhase();
    }

    /// <summary>
    /// The clip priority is fixed at Standard. Only the event priority and the time offset come
    /// from the caller.
    /// </summary>
    public static void AddTimelineEvent(string title, string description, string icon, uint priority = 0,
        float startOffsetSeconds = 0)
    {
        if (!SteamClient.IsValid)
        {
            return;
        }

        SteamTimeline.AddInstantaneousTimelineEvent(title, description, icon, priority, startOffsetSeconds,
            TimelineEventClipPriority.Standard);
    }

    public static void SetTimelineTooltip(string description, float startOffsetSeconds = 0)
    {
        if (!SteamClient.IsValid)
        {
            return;
        }

        SteamTimeline.SetTimelineTooltip(description, startOffsetSeconds);
    }

    /// <summary>
    /// Clears the tooltip set by SetTimelineTooltip, at the given offset in seconds.
    /// </summary>
    public static void ClearTimelineTooltip(float timeOffsetSeconds = 0)
    {
        if (!SteamClient.IsValid)
        {
            return;
        }

        SteamTimeline.ClearTimelineTooltip(timeOffsetSeconds);
    }
}
