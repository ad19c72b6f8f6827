// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.TimelineEventClipPriority, how strongly a timeline event suggests a clip.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
namespace Steamworks
{
    public enum TimelineEventClipPriority
    {
        Standard = 2,
    }
}
