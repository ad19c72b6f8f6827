/// <summary>
/// Serializable network message that reports its id, traffic type, send flags and debug text.
/// </summary>
public interface INetworkMessage : ISerializationCallbackReceiver
{
	NetworkMessageId GetMessageId();
	NetworkTrafficType GetTrafficType();
	bool AllowSendToNotConnectedConnections();
	bool SendDirectlyToClient();
	string GetDebugString();
}
