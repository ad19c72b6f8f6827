/*
 * Network event that carries a position, a normal and an index. It is written and read field by
 * field.
 */
using Godot;

public struct NetworkDiggingMineExplodeEvent : INetworkEvent
{
    public Vector3 Pos;
    public Vector3 Normal;
    public int Index;

    public NetworkDiggingMineExplodeEvent(Vector3 pos, Vector3 normal, int index)
    {
        Pos = pos;
        Normal = normal;
        Index = index;
    }

    public override string ToString()
    {
        return $"{nameof(NetworkDiggingMineExplodeEvent)}, {nameof(Pos)}: {Pos}, {nameof(Normal)}: {Normal}, {nameof(Index)}: {Index}";
    }

    public void Serialize(ByteBufferWriter writer)
    {
        writer.Write(Pos);
        writer.Write(Normal);
        writer.Write(Index);
    }

    /// <summary>
    /// Fields must be read in exactly the order Serialize wrote them: two Vector3 values, then an
    /// Int32.
    /// </summary>
    public void Deserialize(ByteBufferReader reader)
    {
        Pos = reader.ReadVector3();
        Normal = reader.ReadVector3();
        Index = reader.ReadInt32();
    }
}
