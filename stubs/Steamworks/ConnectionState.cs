// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.ConnectionState, the states of a networking connection.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
namespace Steamworks
{
    public enum ConnectionState
    {
        None = 0,
        Connecting = 1,
        FindingRoute = 2,
        Connected = 3,
        ClosedByPeer = 4,
        ProblemDetectedLocally = 5,
    }
}
