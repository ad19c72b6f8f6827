// Stand-in for the Epic Online Services C# SDK (no package registry serves it): Epic.OnlineServices.P2P.SocketId, the named socket P2P packets travel on.
namespace Epic.OnlineServices.P2P
{
    public struct SocketId
    {
        public Utf8String SocketName { get; set; }
    }
}
