/*
 * Value record of one player's gold counts for a run, tagged with gameplay and run Guids and run
 * settings.
 */
using System;

#nullable enable
#pragma warning disable 0219, 0105, 8625, 8618, 8601, 8600, 8602, 8604, 8073, 8767, 8625, 8765, 8765, 8766, 8769, 8794

public record struct AnalyticsGoldEarned(
    int PlayerNum,
    Guid GameplayId,
    Guid RunId,
    int GameMode,
    int MaxDepth,
    int Difficulty,
    float Duration,
    int GoldCollected,
    int GoldTreasure,
    int TotalGold
);
