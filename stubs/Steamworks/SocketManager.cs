// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.SocketManager, a listening relay socket and its incoming connections.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
// No socket is open, so no connection arrives, nothing is received and the handlers are never called.
using System;
using System.Collections.Generic;
using Steamworks.Data;

namespace Steamworks
{
    public class SocketManager
    {
        public HashSet<Connection> Connected { get; } = new HashSet<Connection>();

        public void Receive(int bufferSize = 32)
        {
        }

        public void Close()
        {
        }

        public virtual void OnConnectionChanged(Connection connection, ConnectionInfo info)
        {
        }

        public virtual void OnConnecting(Connection connection, ConnectionInfo info)
        {
        }

        public virtual void OnConnected(Connection connection, ConnectionInfo info)
        {
        }

        public virtual void OnDisconnected(Connection connection, ConnectionInfo info)
        {
        }

        public virtual void OnMessage(Connection connection, NetIdentity identity, IntPtr data, int size, long messageNum, long recvTime, int channel)
        {
        }
    }
}
