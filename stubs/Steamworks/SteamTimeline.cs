// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.SteamTimeline, game phases, events and tooltips on the Steam recording timeline.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
// Nothing is recorded.
namespace Steamworks
{
    public static class SteamTimeline
    {
        public static void StartGamePhase()
        {
        }

        public static void EndGamePhase()
        {
        }

        public static void AddInstantaneousTimelineEvent(string title, string description, string icon, uint iconPriority, float startOffsetSeconds, TimelineEventClipPriority possibleClip)
        {
        }

        public static void SetTimelineTooltip(string description, float timeDelta)
        {
        }

        public static void ClearTimelineTooltip(float timeDelta)
        {
        }
    }
}
