/// <summary>
/// Payload of a network event: it writes itself into the frame and reads itself back in the same
/// field order.
/// </summary>
public interface INetworkEvent : ISerializationCallbackReceiver
{
}
