/*
 * Value record grouping five hardware description strings; record equality compares each one.
 */
using System;

#nullable enable
#pragma warning disable 0219, 0105, 8625, 8618, 8601, 8600, 8602, 8604, 8073, 8767, 8625, 8765, 8765, 8766, 8769, 8794

public record struct AnalyticsHardwareSpecs(
    string Processor,
    string Vendor,
    string Type,
    string Method,
    string Renderer
);
