using Godot;

public struct NetworkMaterialBootStartEvent(byte id, float duration) : INetworkEvent
{
	/// <summary>
	/// Id travels as one byte, so only 0 to 255 survive the round trip.
	/// </summary>
	public byte Id = id;
	public float Duration = duration;
	
	public override string ToString()
	{
		return $"NetworkMaterialBootStartEvent, Id: {Id}, Duration: {Duration}";
	}

	/// <summary>
	/// Field write order must match Deserialize exactly, since the reader has no field tags.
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

public struct NetworkPlayerToastEvent(string message, int playerId) : INetworkEvent
{
	public string Message = message;
	public int PlayerId = playerId;

	public override string ToString()
	{
		return $"NetworkPlayerToastEvent, Message: {Message}, PlayerId: {PlayerId}";
	}
	
	/// <summary>
	/// Message is written before PlayerId, and Deserialize must read them in that same order.
	/// </summary>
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
