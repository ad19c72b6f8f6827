// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.AppId, a Steam app id.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
namespace Steamworks
{
    public struct AppId
    {
        public uint Value;

        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
