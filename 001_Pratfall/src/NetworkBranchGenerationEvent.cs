/*
 * A network event that carries a position and a normal vector. It writes and reads them as two
 * Vector3 values in a fixed order.
 */
using Godot;


public struct NetworkBranchGenerationEvent : INetworkEvent, ISerializationCallbackReceiver
{
    public Vector3 Pos;
    public Vector3 Normal;

    public NetworkBranchGenerationEvent(Vector3 pos, Vector3 normal)
    {
        Pos = pos;
        Normal = normal;
    }

    public override string ToString() => $"NetworkBranchGenerationEvent, Pos: {Pos}, Normal: {Normal}";

    /// <summary>
    /// Deserialize must read the fields in the same order: Pos first, then Normal.
    /// </summary>
    public void Serialize(ByteBufferWriter writer)
    {
        writer.Write(Pos);
        writer.Write(Normal);
    }

    public void Deserialize(ByteBufferReader reader)
    {
        Pos = reader.ReadVector3();
        Normal = reader.ReadVector3();

    }
}
