/// <summary>
/// Describes one outgoing frame while it is built: its channel, target player index, frame number,
/// and the count and byte size of the spawn, var and event sections. The id getters map full,
/// reliable or unreliable and compressed state to a message id. HasData treats a full frame as
/// always worth sending.
/// </summary>
public struct NetworkFrameData
{
    public NetworkMessageSendOption SendOption;
    public byte Receiver;
    public bool IsFullFrame;
    public uint FrameCount;
    public int DataSize;
    public int SpawnsCount, VarsCount, EventsCount;
    public uint SpawnsDataSize, VarsDataSize, EventsDataSize;

    public NetworkMessageId GetMessageId()
    {
        if (IsFullFrame)
        {
            return NetworkMessageId.FullFrame;
        }
        return SendOption == NetworkMessageSendOption.Unreliable ? NetworkMessageId.UnreliableFrame : NetworkMessageId.ReliableFrame;
    }

    public NetworkMessageId GetCompressedMessageId()
    {
        if (IsFullFrame)
        {
            return NetworkMessageId.FullFrameCompressed;
        }
        return SendOption == NetworkMessageSendOption.Unreliable ? 
            NetworkMessageId.UnreliableFrameCompressed : 
            NetworkMessageId.ReliableFrameCompressed;
    }

    public bool HasData()
        => IsFullFrame || SpawnsCount > 0 || VarsCount > 0 || EventsCount > 0;
}
