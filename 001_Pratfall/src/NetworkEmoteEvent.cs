/*
 * Network event that pairs a network path with an emote string. Serialize and Deserialize use the
 * same field order.
 */
using Godot;

public struct NetworkEmoteEvent : INetworkEvent
{
    public NetworkPath NetPath;
    public string Emote;

    public NetworkEmoteEvent(NetworkPath netPath, string emote)
    {
        NetPath = netPath;
        Emote = emote;
    }

    public override string ToString()
    {
        return $"{nameof(NetworkEmoteEvent)}, {nameof(NetPath)}: {NetPath}, {nameof(Emote)}: {Emote}";
    }

    public void Serialize(ByteBufferWriter writer)
    {
        writer.Write(NetPath);
        writer.Write(Emote);
    }

    public void Deserialize(ByteBufferReader reader)
    {
        // The read order must match Serialize: the path first, then the string.
        NetPath = reader.ReadNetworkPath();
        Emote = reader.ReadString();
    }
}
