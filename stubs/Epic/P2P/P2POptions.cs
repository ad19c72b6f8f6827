// Stand-in for the Epic Online Services C# SDK (no package registry serves it): the options, callback infos and callbacks of Epic.OnlineServices.P2P.P2PInterface's calls.
using System;

namespace Epic.OnlineServices.P2P
{
    public struct AddNotifyPeerConnectionRequestOptions
    {
        public ProductUserId LocalUserId { get; set; }
        public SocketId SocketId { get; set; }
    }

    /// <summary>
    /// The SDK's version of this info also carries ClientData, LocalUserId and SocketId. This stub
    /// holds only the remote user.
    /// </summary>
    public struct OnIncomingConnectionRequestInfo
    {
        public ProductUserId RemoteUserId { get; set; }
    }

    public delegate void OnIncomingConnectionRequestCallback(ref OnIncomingConnectionRequestInfo data);

    public struct AddNotifyPeerConnectionClosedOptions
    {
        public ProductUserId LocalUserId { get; set; }
        public SocketId SocketId { get; set; }
    }

    public struct OnRemoteConnectionClosedInfo
    {
        public ProductUserId RemoteUserId { get; set; }
        public ConnectionClosedReason Reason { get; set; }
    }

    public delegate void OnRemoteConnectionClosedCallback(ref OnRemoteConnectionClosedInfo data);

    public struct AcceptConnectionOptions
    {
        public ProductUserId LocalUserId { get; set; }
        public ProductUserId RemoteUserId { get; set; }
        public SocketId SocketId { get; set; }
    }

    public struct ClearPacketQueueOptions
    {
        public ProductUserId LocalUserId { get; set; }
        public ProductUserId RemoteUserId { get; set; }
        public SocketId SocketId { get; set; }
    }

    public struct SendPacketOptions
    {
        public ProductUserId LocalUserId { get; set; }
        public ProductUserId RemoteUserId { get; set; }
        public SocketId SocketId { get; set; }
        public byte Channel { get; set; }
        public ArraySegment<byte> Data { get; set; }
        public bool AllowDelayedDelivery { get; set; }
        public PacketReliability Reliability { get; set; }
    }

    public struct ReceivePacketOptions
    {
        public ProductUserId LocalUserId { get; set; }
        public uint MaxDataSizeBytes { get; set; }
    }

    public struct SetRelayControlOptions
    {
        public RelayControl RelayControl { get; set; }
    }

    public struct GetRelayControlOptions
    {
    }

    public struct QueryNATTypeOptions
    {
    }

    /// <summary>
    /// The SDK's version also carries ResultCode and ClientData. Here a handler gets only the NAT
    /// type.
    /// </summary>
    public struct OnQueryNATTypeCompleteInfo
    {
        public NATType NATType { get; set; }
    }

    public delegate void OnQueryNATTypeCompleteCallback(ref OnQueryNATTypeCompleteInfo data);
}
