/*
 * Sends achievement unlocks and progress to Steam straight away, while reads go through caches
 * that are filled lazily. After each write it sets SteamUpdater's change flag so that the stats
 * are stored on a later frame. If SteamUpdater.Instance is not set, that step throws, and the
 * catch makes the call report failure even though Steam already got the request. Every public
 * method catches exceptions and answers with false, default or null. The query callbacks run
 * before the method returns.
 */
using System;
using System.Collections.Generic;
using Steamworks;
using Steamworks.Data;

/// <summary>
/// Caches the achievement list from the first read for the object's lifetime, so later reads
/// reflect unlocks only through the Steam state objects. The status list is built again after an
/// unlock or reset made here.
/// </summary>
public class SteamAchievementsManager
{
    /// <summary>
    /// Null until the first query. It is filled once by ReadAchievements and never refreshed.
    /// </summary>
    private List<Steamworks.Data.Achievement> _steamAchievements;
    private List<AchievementStatus> _achievements;

    /// <summary>
    /// Trigger asks Steam to unlock, and its bool result is passed back unchanged.
    /// </summary>
    public bool UnlockAchievement(Achievement achievement)
    {
        try
        {
            if (!IsValidAchievement(achievement))
            {
                return false;
            }

            Steamworks.Data.Achievement steamAchievement = new Steamworks.Data.Achievement(achievement.SteamAchievementId);
            var result = steamAchievement.Trigger();
            // Clearing the status list makes the next GetAchievements rebuild it from the Steam
            // objects.
            _achievements = null;
            SteamUpdater.Instance.SetHasChangesFlag();

            return result;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Progress above max is clamped, so 12 of 10 becomes 10 of 10. That count then unlocks through
    /// UnlockAchievement, whose result replaces the progress call's result. With current 0 and max
    /// 0, the achievement also unlocks.
    /// </summary>
    public bool UpdateAchievementProgress(Achievement achievement, int current, int max)
    {
        try
        {
            if (!IsValidAchievement(achievement))
            {
                return false;
            }

            if (current > max)
            {
                current = max;
            }

            var result = SteamUserStats.IndicateAchievementProgress(achievement.SteamAchievementId, current, max);
            if (current == max)
            {
                return UnlockAchievement(achievement);
            }

            SteamUpdater.Instance.SetHasChangesFlag();

            return result;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// An identifier that is missing from Steam's list reports false, the same as a locked
    /// achievement.
    /// </summary>
    public void IsAchievementUnlocked(Achievement achievement, Action<bool> onComplete)
    {
        try
        {
            if (!IsValidAchievement(achievement))
            {
                onComplete?.Invoke(false);
                return;
            }

            ReadAchievements();

            foreach (Steamworks.Data.Achievement steamAchievement in _steamAchievements)
            {
                if (steamAchievement.Identifier == achievement.SteamAchievementId)
                {
                    onComplete?.Invoke(steamAchievement.State);
                    return;
                }
            }

            onComplete?.Invoke(false);
        }
        catch
        {
            onComplete?.Invoke(false);
        }
    }

    /// <summary>
    /// Gives default both for an invalid request and for an identifier that isn't found. The
    /// returned Achievement carries only the identifier.
    /// </summary>
    public void GetAchievement(Achievement achievement, Action<AchievementStatus> onComplete)
    {
        try
        {
            if (!IsValidAchievement(achievement))
            {
                onComplete?.Invoke(default);
                return;
            }

            ReadAchievements();

            foreach (Steamworks.Data.Achievement steamAchievement in _steamAchievements)
            {
                if (steamAchievement.Identifier == achievement.SteamAchievementId)
                {
                    onComplete?.Invoke(new AchievementStatus
                    {
                        Achievement = new Achievement
                        {
                            SteamAchievementId = steamAchievement.Identifier,
                        },
                        IsUnlocked = steamAchievement.State,
                    });
                    return;
                }
            }

            onComplete?.Invoke(default);
        }
        catch
        {
            onComplete?.Invoke(default);
        }
    }

    public void GetAchievements(Action<IReadOnlyList<AchievementStatus>> onComplete)
    {
        try
        {
            if (!SteamClient.IsValid)
            {
                onComplete?.Invoke(null);
                return;
            }

            // Built on the first call and again after an unlock or reset; other calls return the
            // same list.
            if (_achievements == null)
            {
                ReadAchievements();
                _achievements = new List<AchievementStatus>(_steamAchievements.Count);
                foreach (Steamworks.Data.Achievement steamAchievement in _steamAchievements)
                {
                    _achievements.Add(new AchievementStatus()
                    {
                        Achievement = new Achievement
                        {
                            SteamAchievementId = steamAchievement.Identifier,
                        },
                        IsUnlocked = steamAchievement.State,
                    });
                }
            }

            onComplete?.Invoke(_achievements);
        }
        catch
        {
            onComplete?.Invoke(null);
        }
    }

    public void ResetAchievements()
    {
        try
        {
            if (!SteamClient.IsValid)
            {
                return;
            }

            SteamUserStats.ResetAll(true);
            _achievements = null;
            SteamUpdater.Instance.SetHasChangesFlag();
        }
        catch
        {
            // ignored
        }
    }

    /// <summary>
    /// Enumerates SteamUserStats.Achievements only once per manager. The capacity of 32 is just an
    /// initial size.
    /// </summary>
    private void ReadAchievements()
    {
        if (_steamAchievements == null)
        {
            _steamAchievements = new List<Steamworks.Data.Achievement>(32);
            foreach (Steamworks.Data.Achievement steamAchievement in SteamUserStats.Achievements)
            {
                _steamAchievements.Add(steamAchievement);
            }
        }
    }

    /// <summary>
    /// Needs Steam running, the achievement's own IsValid check and a non-empty Steam identifier.
    /// </summary>
    private static bool IsValidAchievement(Achievement achievement)
    {
        return SteamClient.IsValid && achievement.IsValid() && !string.IsNullOrEmpty(achievement.SteamAchievementId);
    }
}
