/*
 * Declares the versioned metadata record for a save, serializable with MemoryPack and with
 * System.Text.Json source generation.
 */
using MemoryPack;
using System.Text.Json.Serialization;


[JsonSerializable(typeof(MetaSavegame))]
[JsonSourceGenerationOptions(WriteIndented = true)]
internal partial class MetaSavegameSourceGenerationContext : JsonSerializerContext
{
}

[MemoryPackable]
public partial class MetaSavegame
{
	[MemoryPackOrder(0)]
	public uint GameVersion { get; set; } = 0;
}
