// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.SteamId, a 64-bit Steam user or lobby id.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
namespace Steamworks
{
    public struct SteamId
    {
        public ulong Value;

        public static implicit operator SteamId(ulong value)
        {
            return new SteamId { Value = value };
        }

        public static implicit operator ulong(SteamId id)
        {
            return id.Value;
        }

        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
