/// <summary>
/// Writes itself to a ByteBufferWriter and reads itself from a ByteBufferReader.
/// </summary>
public interface ISerializationCallbackReceiver
{
	void Serialize(ByteBufferWriter writer);
	void Deserialize(ByteBufferReader reader);
}
