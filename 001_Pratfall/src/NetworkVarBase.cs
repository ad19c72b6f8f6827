/// <summary>
/// A value a network component keeps in sync. The owner serializes it when dirty; a receiver
/// deserializes into a staged value and ApplyData makes it current once the whole frame is read.
/// </summary>
public abstract class NetworkVarBase : ISerializationCallbackReceiver
{
    private NetworkComponent _networkComponent;
    private NetworkId _networkId = NetworkId.Invalid;

    /// <summary>
    /// The component's id while it is registered, so an id assigned after registration still
    /// reaches the var.
    /// </summary>
    public NetworkId NetworkId => _networkComponent != null ? _networkComponent.NetworkId : _networkId;
    public byte Index { get; private set; }
    public NetworkMessageSendOption SendOption { get; private set; } = NetworkMessageSendOption.Reliable;
    public NetworkComponent NetworkComponent => _networkComponent;

    public bool IsDirty { get; private set; }

    /// <summary>
    /// True until the value first changes; untouched vars are left out of frames because every
    /// peer already starts with the same value.
    /// </summary>
    public bool HasDefaultValue { get; protected set; } = true;

    /// <summary>
    /// When false, changing the value of a var that no network component registered is not logged.
    /// </summary>
    public bool EmitNetworkComponentError { get; set; } = true;

    public abstract NetworkVarType GetVarType();
    public abstract void Serialize(ByteBufferWriter writer);
    public abstract void Deserialize(ByteBufferReader reader);

    /// <summary>
    /// Makes the value read by Deserialize the current one.
    /// </summary>
    public abstract void ApplyData();

    public void SetNetworkComponentReference(NetworkComponent networkComponent, NetworkId networkId, byte index, NetworkMessageSendOption sendOption)
    {
        _networkComponent = networkComponent;
        _networkId = networkId;
        Index = index;
        SendOption = sendOption;

        // A value changed before registration still has to go out with the next frame.
        if (IsDirty)
        {
            _networkComponent.SetHasDirtyVars(SendOption);
        }
    }

    public void NetworkComponentReferenceGotDestroyed()
    {
        if (_networkComponent != null)
        {
            _networkId = _networkComponent.NetworkId;
        }
        _networkComponent = null;
    }

    protected void SetDirty()
    {
        IsDirty = true;
        if (_networkComponent != null)
        {
            _networkComponent.SetHasDirtyVars(SendOption);
        }
        else if (EmitNetworkComponentError)
        {
            Log.Error($"{GetType().Name} changed without a registered {nameof(NetworkComponent)}, the change is not sent:\nIndex: {Index}");
        }
    }

    public void ClearDirty()
    {
        IsDirty = false;
    }
}
