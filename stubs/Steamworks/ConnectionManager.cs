// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.ConnectionManager, one outgoing relay connection.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
// The connection never connects: Connected stays false, nothing is received and the handlers are never called.
using System;
using Steamworks.Data;

namespace Steamworks
{
    public class ConnectionManager
    {
        public Connection Connection { get; }

        public bool Connected => false;

        public void Receive(int bufferSize = 32)
        {
        }

        public void Close(bool linger = false, int reasonCode = 0, string debugString = "Closing Connection")
        {
        }

        public virtual void OnConnectionChanged(ConnectionInfo info)
        {
        }

        public virtual void OnConnecting(ConnectionInfo info)
        {
        }

        public virtual void OnConnected(ConnectionInfo info)
        {
        }

        public virtual void OnDisconnected(ConnectionInfo info)
        {
        }

        public virtual void OnMessage(IntPtr data, int size, long messageNum, long recvTime, int channel)
        {
        }
    }
}
