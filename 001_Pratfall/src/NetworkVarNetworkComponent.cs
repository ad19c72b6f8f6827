/// <summary>
/// Syncs a reference to another network component by its network id.
/// </summary>
public class NetworkVarNetworkComponent : NetworkVar<NetworkComponent>
{
    public NetworkVarNetworkComponent(NetworkComponent value = null) : base(value)
    {
    }

    public override NetworkVarType GetVarType()
    {
        return NetworkVarType.NetworkComponent;
    }

    public override void Serialize(ByteBufferWriter writer)
    {
        // A missing or invalid component is written as NetworkId.Invalid, so receivers still read
        // exactly one id.
        writer.Write(Value.IsValid() ? Value.NetworkId : NetworkId.Invalid);
    }

    public override void Deserialize(ByteBufferReader reader)
    {
        var networkId = reader.ReadNetworkId();
        // The id is resolved to this peer's own component instance; ApplyData makes it current
        // later.
        _stagedValue = Network.ComponentManager.GetNetworkComponent(networkId);
    }
}
