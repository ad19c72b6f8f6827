using System.Text.Json.Serialization;

namespace Pratfall
{
    [JsonSourceGenerationOptions(WriteIndented = true)]
    [JsonSerializable(typeof(global::Pratfall.Savegame))]
    internal partial class SavegameSourceGenerationContext : JsonSerializerContext
    {
    }
}
