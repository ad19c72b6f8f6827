/*
 * Defines the payload structs sent as network events: three with named fields, one with no
 * payload, and generic tuples carrying one to six values. Each one implements INetworkEvent by
 * writing its fields to a ByteBufferWriter in Serialize and reading them back from a
 * ByteBufferReader in Deserialize, in the same order. The stream holds no field names or tags, so
 * the receiver must deserialize into the same struct type, with the same generic arguments, that
 * the sender used. ToString gives a readable dump of the fields for logging.
 */
using Godot;

/// <summary>
/// Carries a one-byte Id, so it holds values 0 to 255, and a Duration carried as a 32-bit float.
/// </summary>
public struct NetworkMaterialBootStartEvent(byte id, float duration) : INetworkEvent
{
	public byte Id = id;
	public float Duration = duration;
	
	public override string ToString()
	{
		return $"NetworkMaterialBootStartEvent, Id: {Id}, Duration: {Duration}";
	}

	/// <summary>
	/// Writes Id and then Duration, and Deserialize reads them back in that order. Reordering
	/// either side alone shifts every later byte and corrupts both values.
	/// </summary>
	public void Serialize(ByteBufferWriter writer)
	{
		writer.Write(Id);
		writer.Write(Duration);
	}

	public void Deserialize(ByteBufferReader reader)
	{
		Id = reader.ReadByte();
		Duration = reader.ReadSingle();
	}
}

/// <summary>
/// Follows the same layout as the start event but carries a position. Pos goes through the writer's
/// Vector3 overload and comes back through ReadVector3.
/// </summary>
public struct NetworkMaterialBootApplyEvent(byte id, Vector3 pos) : INetworkEvent
{
	public byte Id = id;
	public Vector3 Pos = pos;
	
	public override string ToString()
	{
		return $"NetworkMaterialBootApplyEvent, Id: {Id}, Pos: {Pos}";
	}

	public void Serialize(ByteBufferWriter writer)
	{
		writer.Write(Id);
		writer.Write(Pos);
	}

	public void Deserialize(ByteBufferReader reader)
	{
		Id = reader.ReadByte();
		Pos = reader.ReadVector3();
	}
}

/// <summary>
/// Message is written first, so the reader must consume the whole string before it reaches
/// PlayerId.
/// </summary>
public struct NetworkPlayerToastEvent(string message, int playerId) : INetworkEvent
{
	public string Message = message;
	public int PlayerId = playerId;

	public override string ToString()
	{
		return $"NetworkPlayerToastEvent, Message: {Message}, PlayerId: {PlayerId}";
	}
	
	public void Serialize(ByteBufferWriter writer)
	{
		writer.Write(Message);
		writer.Write(PlayerId);
	}

	public void Deserialize(ByteBufferReader reader)
	{
		Message = reader.ReadString();
		PlayerId = reader.ReadInt32();
	}
}

/// <summary>
/// Event without a payload; Empty can be reused for every tag-only send.
/// </summary>
public struct NetworkEvent : INetworkEvent
{
	public static readonly NetworkEvent Empty = new NetworkEvent();

	/// <summary>
	/// Returns only the type name, because there are no fields to show.
	/// </summary>
	public override string ToString() => nameof(NetworkEvent);

	/// <summary>
	/// Writes nothing, so the receiver gets an empty payload.
	/// </summary>
	public void Serialize(ByteBufferWriter writer)
	{
	}

	/// <summary>
	/// Reads nothing, to match Serialize, so the reader's position does not move.
	/// </summary>
	public void Deserialize(ByteBufferReader reader)
	{
	}
}

/// <summary>
/// Values travel in slot order through ByteBufferWriter.WriteGeneric and come back through
/// ReadGeneric, so every slot type needs an entry in the writer and reader caches; sender and
/// listener must use the same generic arguments.
/// </summary>
public struct NetworkEvent<T> : INetworkEvent
{
	/// <summary>
	/// The readonly getter lets Value be read on a readonly instance without the compiler making a
	/// defensive copy of the struct.
	/// </summary>
	public T Value {
		readonly get => _value;
		set => _value = value;
	}

	private T _value;

	/// <summary>
	/// This constructor sets the slot. The parameterless default leaves _value as default(T), and
	/// Serialize still writes that default.
	/// </summary>
	public NetworkEvent(T value)
	{
		_value = value;
	}

	public override string ToString() => $"NetworkEvent, Value: {_value}";

	public void Serialize(ByteBufferWriter writer)
	{
		writer.WriteGeneric(_value);
	}

	public void Deserialize(ByteBufferReader reader)
	{
		// ReadGeneric<T> must consume exactly what WriteGeneric wrote for T; otherwise every read
		// that comes after it starts at the wrong byte.
		_value = reader.ReadGeneric<T>();
	}
}
/// <summary>
/// Value1 is always written and read before Value2. For example, a NetworkEvent&lt;int, bool&gt;(5,
/// true) goes out as 5 then true, and a listener using &lt;int, bool&gt; gets them back in that
/// order. A listener using &lt;bool, int&gt; reads the same bytes with the wrong readers.
/// </summary>
public struct NetworkEvent<T1, T2> : INetworkEvent
{
	public T1 Value1 {
		readonly get => _value1;
		set => _value1 = value;
	}
	public T2 Value2 {
		readonly get => _value2;
		set => _value2 = value;
	}

	private T1 _value1;
	private T2 _value2;

	public NetworkEvent(T1 value1, T2 value2)
	{
		_value1 = value1;
		_value2 = value2;
	}

	public override string ToString() => $"NetworkEvent, Value1: {_value1}, Value2: {_value2}";

	public void Serialize(ByteBufferWriter writer)
	{
		writer.WriteGeneric(_value1);
		writer.WriteGeneric(_value2);
	}

	public void Deserialize(ByteBufferReader reader)
	{
		_value1 = reader.ReadGeneric<T1>();
		_value2 = reader.ReadGeneric<T2>();
	}
}
/// <summary>
/// Same pattern with three slots, written and read in the order 1, 2, 3.
/// </summary>
public struct NetworkEvent<T1, T2, T3> : INetworkEvent
{
	public T1 Value1 {
		readonly get => _value1;
		set => _value1 = value;
	}
	public T2 Value2 {
		readonly get => _value2;
		set => _value2 = value;
	}
	public T3 Value3 {
		readonly get => _value3;
		set => _value3 = value;
	}

	private T1 _value1;
	private T2 _value2;
	private T3 _value3;

	public NetworkEvent(T1 value1, T2 value2, T3 value3)
	{
		_value1 = value1;
		_value2 = value2;
		_value3 = value3;
	}

	public override string ToString() => $"NetworkEvent, Value1: {_value1}, Value2: {_value2}, Value3: {_value3}";

	public void Serialize(ByteBufferWriter writer)
	{
		writer.WriteGeneric(_value1);
		writer.WriteGeneric(_value2);
		writer.WriteGeneric(_value3);
	}

	public void Deserialize(ByteBufferReader reader)
	{
		_value1 = reader.ReadGeneric<T1>();
		_value2 = reader.ReadGeneric<T2>();
		_value3 = reader.ReadGeneric<T3>();
	}
}
/// <summary>
/// Same pattern with four slots. The order in Serialize and the order in Deserialize must change
/// together.
/// </summary>
public struct NetworkEvent<T1, T2, T3, T4> : INetworkEvent
{
	public T1 Value1 {
		readonly get => _value1;
		set => _value1 = value;
	}
	public T2 Value2 {
		readonly get => _value2;
		set => _value2 = value;
	}
	public T3 Value3 {
		readonly get => _value3;
		set => _value3 = value;
	}
	public T4 Value4 {
		readonly get => _value4;
		set => _value4 = value;
	}

	private T1 _value1;
	private T2 _value2;
	private T3 _value3;
	private T4 _value4;

	public NetworkEvent(T1 value1, T2 value2, T3 value3, T4 value4)
	{
		_value1 = value1;
		_value2 = value2;
		_value3 = value3;
		_value4 = value4;
	}

	public override string ToString() => $"NetworkEvent, Value1: {_value1}, Value2: {_value2}, Value3: {_value3}, Value4: {_value4}";

	public void Serialize(ByteBufferWriter writer)
	{
		writer.WriteGeneric(_value1);
		writer.WriteGeneric(_value2);
		writer.WriteGeneric(_value3);
		writer.WriteGeneric(_value4);
	}

	public void Deserialize(ByteBufferReader reader)
	{
		_value1 = reader.ReadGeneric<T1>();
		_value2 = reader.ReadGeneric<T2>();
		_value3 = reader.ReadGeneric<T3>();
		_value4 = reader.ReadGeneric<T4>();
	}
}
/// <summary>
/// Same pattern with five slots, handled in order 1 through 5 on both sides.
/// </summary>
public struct NetworkEvent<T1, T2, T3, T4, T5> : INetworkEvent
{
	public T1 Value1 {
		readonly get => _value1;
		set => _value1 = value;
	}
	public T2 Value2 {
		readonly get => _value2;
		set => _value2 = value;
	}
	public T3 Value3 {
		readonly get => _value3;
		set => _value3 = value;
	}
	public T4 Value4 {
		readonly get => _value4;
		set => _value4 = value;
	}
	public T5 Value5 {
		readonly get => _value5;
		set => _value5 = value;
	}

	private T1 _value1;
	private T2 _value2;
	private T3 _value3;
	private T4 _value4;
	private T5 _value5;

	public NetworkEvent(T1 value1, T2 value2, T3 value3, T4 value4, T5 value5)
	{
		_value1 = value1;
		_value2 = value2;
		_value3 = value3;
		_value4 = value4;
		_value5 = value5;
	}

	public override string ToString() => $"NetworkEvent, Value1: {_value1}, Value2: {_value2}, Value3: {_value3}, Value4: {_value4}, Value5: {_value5}";

	public void Serialize(ByteBufferWriter writer)
	{
		writer.WriteGeneric(_value1);
		writer.WriteGeneric(_value2);
		writer.WriteGeneric(_value3);
		writer.WriteGeneric(_value4);
		writer.WriteGeneric(_value5);
	}

	public void Deserialize(ByteBufferReader reader)
	{
		_value1 = reader.ReadGeneric<T1>();
		_value2 = reader.ReadGeneric<T2>();
		_value3 = reader.ReadGeneric<T3>();
		_value4 = reader.ReadGeneric<T4>();
		_value5 = reader.ReadGeneric<T5>();
	}
}
/// <summary>
/// Six slots is the widest of the generic tuples. Each slot is written and read in order 1 through
/// 6.
/// </summary>
public struct NetworkEvent<T1, T2, T3, T4, T5, T6> : INetworkEvent
{
	public T1 Value1 {
		readonly get => _value1;
		set => _value1 = value;
	}
	public T2 Value2 {
		readonly get => _value2;
		set => _value2 = value;
	}
	public T3 Value3 {
		readonly get => _value3;
		set => _value3 = value;
	}
	public T4 Value4 {
		readonly get => _value4;
		set => _value4 = value;
	}
	public T5 Value5 {
		readonly get => _value5;
		set => _value5 = value;
	}
	public T6 Value6 {
		readonly get => _value6;
		set => _value6 = value;
	}

	private T1 _value1;
	private T2 _value2;
	private T3 _value3;
	private T4 _value4;
	private T5 _value5;
	private T6 _value6;

	public NetworkEvent(T1 value1, T2 value2, T3 value3, T4 value4, T5 value5, T6 value6)
	{
		_value1 = value1;
		_value2 = value2;
		_value3 = value3;
		_value4 = value4;
		_value5 = value5;
		_value6 = value6;
	}

	public override string ToString() => $"NetworkEvent, Value1: {_value1}, Value2: {_value2}, Value3: {_value3}, Value4: {_value4}, Value5: {_value5}, Value6: {_value6}";

	public void Serialize(ByteBufferWriter writer)
	{
		writer.WriteGeneric(_value1);
		writer.WriteGeneric(_value2);
		writer.WriteGeneric(_value3);
		writer.WriteGeneric(_value4);
		writer.WriteGeneric(_value5);
		writer.WriteGeneric(_value6);
	}

	public void Deserialize(ByteBufferReader reader)
	{
		_value1 = reader.ReadGeneric<T1>();
		_value2 = reader.ReadGeneric<T2>();
		_value3 = reader.ReadGeneric<T3>();
		_value4 = reader.ReadGeneric<T4>();
		_value5 = reader.ReadGeneric<T5>();
		_value6 = reader.ReadGeneric<T6>();
	}
}
