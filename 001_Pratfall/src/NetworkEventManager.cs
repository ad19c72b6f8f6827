/// <summary>
/// Collects the events this peer sends until the next frame writes them, and delivers received
/// events: targeted ones to their network component, the others to OnNetworkEventReceived.
/// Events go to the other peers only; the sender handles its own event locally.
/// </summary>
public class NetworkEventManager
{
    /// <summary>
    /// Receives every event that does not target a network component.
    /// </summary>
    public event NetworkEventReceived OnNetworkEventReceived;

    private readonly ByteBufferWriter _reliableEvents = new(1024);
    private readonly ByteBufferWriter _unreliableEvents = new(1024);
    private uint _reliableEventsCount;
    private uint _unreliableEventsCount;

    public void Cleanup()
    {
        ClearScheduledReliableEvents();
        ClearScheduledUnreliableEvents();
    }

    public void SendEvent<T>(ushort eventId, T networkEvent, NetworkMessageSendOption sendOption = NetworkMessageSendOption.Reliable,
        [System.Runtime.CompilerServices.CallerArgumentExpression("eventId")] string eventIdName = null) where T : INetworkEvent
    {
        SendEvent(NetworkId.Invalid, eventId, networkEvent, sendOption, eventIdName);
    }

    public void SendEvent<T>(NetworkComponent networkComponent, ushort eventId, T networkEvent, NetworkMessageSendOption sendOption = NetworkMessageSendOption.Reliable,
        [System.Runtime.CompilerServices.CallerArgumentExpression("eventId")] string eventIdName = null) where T : INetworkEvent
    {
        if (!networkComponent.IsValid())
        {
            Log.Error($"Cannot send event {eventIdName} without a valid {nameof(NetworkComponent)}");
            return;
        }

        SendEvent(networkComponent.NetworkId, eventId, networkEvent, sendOption, eventIdName);
    }

    /// <summary>
    /// Appends the event in the NetworkFrameEvent layout (target, id, sized payload). Nothing is
    /// kept while no frames are being sent, that is outside a ready lobby.
    /// </summary>
    public void SendEvent<T>(NetworkId targetId, ushort eventId, T networkEvent, NetworkMessageSendOption sendOption = NetworkMessageSendOption.Reliable,
        [System.Runtime.CompilerServices.CallerArgumentExpression("eventId")] string eventIdName = null) where T : INetworkEvent
    {
        if (!Network.IsReady || Network.ConnectionManager is not { IsReady: true })
        {
            return;
        }

        var isReliable = sendOption == NetworkMessageSendOption.Reliable;
        var writer = isReliable ? _reliableEvents : _unreliableEvents;
        var startPosition = writer.Position;

        writer.Write(targetId);
        writer.Write(eventId);

        var sizePosition = writer.Position;
        writer.Write((ushort)0);
        networkEvent.Serialize(writer);

        var dataSize = writer.Position - sizePosition - 2;
        if (dataSize >= ushort.MaxValue)
        {
            Log.Error($"Network event {eventIdName} is too large to send:\n{dataSize} bytes");
            writer.SetPosition(startPosition);
            return;
        }

        writer.Buffer.Buffer[sizePosition] = (byte)(dataSize & 0xFF);
        writer.Buffer.Buffer[sizePosition + 1] = (byte)((dataSize >> 8) & 0xFF);

        if (isReliable)
        {
            _reliableEventsCount++;
        }
        else
        {
            _unreliableEventsCount++;
        }
    }

    public (ByteBufferWriter events, uint eventsCount) GetScheduledReliableEvents() => (_reliableEvents, _reliableEventsCount);
    public (ByteBufferWriter events, uint eventsCount) GetScheduledUnreliableEvents() => (_unreliableEvents, _unreliableEventsCount);

    public void ClearScheduledReliableEvents()
    {
        _reliableEvents.SeekZero();
        _reliableEventsCount = 0;
    }

    public void ClearScheduledUnreliableEvents()
    {
        _unreliableEvents.SeekZero();
        _unreliableEventsCount = 0;
    }

    public void InvokeEventLocallyFromNetwork(NetworkFrameEvent networkEvent)
    {
        if (networkEvent.TargetId.IsValid())
        {
            if (Network.ComponentManager.GetNetworkComponent(networkEvent.TargetId, out var networkComponent))
            {
                networkComponent.InvokeEventLocallyFromNetwork(networkEvent);
            }
            return;
        }

        OnNetworkEventReceived?.Invoke(networkEvent.EventId, networkEvent);
    }
}
