// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.Data.Connection, a handle to one networking connection.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
// Without a client every call on it fails: sends and flushes report Result.Fail, closing reports false.
namespace Steamworks.Data
{
    public struct Connection
    {
        public uint Id { get; }

        public Result Accept()
        {
            return Result.Fail;
        }

        public bool Close(bool linger = false, int reasonCode = 0, string debugString = "Closing Connection")
        {
            return false;
        }

        public Result SendMessage(byte[] data, int offset, int length, SendType sendType)
        {
            return Result.Fail;
        }

        public Result Flush()
        {
            return Result.Fail;
        }
    }
}
