// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.Ugc.Item, one Workshop item and its install folder (none is ever listed here).
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
namespace Steamworks.Ugc
{
    public struct Item
    {
        public ulong Id { get; }

        public string Directory { get; }
    }
}
