// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.Data.Image, RGBA pixel data of an avatar (none is ever read here).
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
namespace Steamworks.Data
{
    public struct Image
    {
        public uint Width;
        public uint Height;
        public byte[] Data;
    }
}
