// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.AuthTicket, an auth ticket's bytes (none is ever issued here).
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
namespace Steamworks
{
    public class AuthTicket
    {
        public byte[] Data;
    }
}
