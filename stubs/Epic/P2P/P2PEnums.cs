// Stand-in for the Epic Online Services C# SDK (no package registry serves it): the P2P enums Epic.OnlineServices.P2P.RelayControl, PacketReliability, NATType and ConnectionClosedReason.
// Only the values the game names are here; NoRelays and Unknown are the defaults.
namespace Epic.OnlineServices.P2P
{
    public enum RelayControl
    {
        NoRelays = 0,
        AllowRelays,
        ForceRelays,
    }

    public enum PacketReliability
    {
        UnreliableUnordered,
        ReliableOrdered,
    }

    public enum NATType
    {
        Unknown = 0,
        Open,
        Moderate,
        Strict,
    }

    public enum ConnectionClosedReason
    {
        Unknown = 0,
    }
}
