/// <summary>
/// Holds one spawn record of id, prefab index and owner index, written and read in the same order
/// by the two methods, which must stay in step.
/// </summary>
public struct NetworkSpawnData : ISerializationCallbackReceiver
{
    public NetworkId NetworkId;
    public byte PrefabIndex;
    public byte OwnerIndex;

    public void Serialize(ByteBufferWriter writer)
    {
        writer.Write(NetworkId);
        writer.Write(PrefabIndex);
        writer.Write(OwnerIndex);
    }

    public void Deserialize(ByteBufferReader reader)
    {
        NetworkId = reader.ReadNetworkId();
        PrefabIndex = reader.ReadByte();
        OwnerIndex = reader.ReadByte();
    }
}
