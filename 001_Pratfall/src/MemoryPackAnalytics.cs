/*
 * Three record structs pair gameplay and run Guids with event-specific integers, compared by value
 * equality.
 */
using System;

public record struct AnalyticsDepthData(int MaxDepth, int PlayerNum, Guid GameplayId, Guid RunId, int GameMode);
public record struct AnalyticsPlayerNumData(int PlayerNum, Guid GameplayId, Guid RunId, int ModCount);
public record struct AnalyticsGenericGameplay(Guid GameplayId, Guid RunId, int GameMode);
