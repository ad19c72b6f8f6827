// Stand-in for the Epic Online Services C# SDK (no package registry serves it): Epic.OnlineServices.P2P.P2PInterface, peer-to-peer packets between product users, relay control and NAT type.
// No EOS runtime runs on this machine and no platform exists, so there are no peers: sends, accepts and settings report
// NotConfigured, no packet is ever received, the NAT query reports Unknown through its callback, and notifications are
// never registered (id 0).
using System;

namespace Epic.OnlineServices.P2P
{
    public sealed class P2PInterface
    {
        internal P2PInterface()
        {
        }

        public ulong AddNotifyPeerConnectionRequest(ref AddNotifyPeerConnectionRequestOptions options, object clientData, OnIncomingConnectionRequestCallback connectionRequestHandler)
        {
            return 0;
        }

        public ulong AddNotifyPeerConnectionClosed(ref AddNotifyPeerConnectionClosedOptions options, object clientData, OnRemoteConnectionClosedCallback connectionClosedHandler)
        {
            return 0;
        }

        public Result AcceptConnection(ref AcceptConnectionOptions options)
        {
            return Result.NotConfigured;
        }

        public Result ClearPacketQueue(ref ClearPacketQueueOptions options)
        {
            return Result.NotConfigured;
        }

        public Result SendPacket(ref SendPacketOptions options)
        {
            return Result.NotConfigured;
        }

        public Result ReceivePacket(ref ReceivePacketOptions options, ref ProductUserId outPeerId, ref SocketId outSocketId, out byte outChannel, ArraySegment<byte> outData, out uint outBytesWritten)
        {
            outChannel = 0;
            outBytesWritten = 0;
            return Result.NotConfigured;
        }

        public Result SetRelayControl(ref SetRelayControlOptions options)
        {
            return Result.NotConfigured;
        }

        public Result GetRelayControl(ref GetRelayControlOptions options, out RelayControl outRelayControl)
        {
            outRelayControl = default;
            return Result.NotConfigured;
        }

        public void QueryNATType(ref QueryNATTypeOptions options, object clientData, OnQueryNATTypeCompleteCallback completionDelegate)
        {
            var callbackInfo = new OnQueryNATTypeCompleteInfo { NATType = NATType.Unknown };
            completionDelegate?.Invoke(ref callbackInfo);
        }
    }
}
