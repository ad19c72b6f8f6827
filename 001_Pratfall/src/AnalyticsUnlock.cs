/*
 * Value record naming an unlock by string id, tagged with player and run identifiers.
 */
using System;

#nullable enable
#pragma warning disable 0219, 0105, 8625, 8618, 8601, 8600, 8602, 8604, 8073, 8767, 8625, 8765, 8765, 8766, 8769, 8794

public record struct AnalyticsUnlock(
    string UnlockId,
    int PlayerNum,
    Guid GameplayId,
    Guid RunId,
    int GameMode
);
