namespace Pratfall;

using System.Collections.Generic;
using System.Text.Json.Serialization;

[JsonSourceGenerationOptions(WriteIndented = true, PropertyNameCaseInsensitive = true)]
[JsonSerializable(typeof(ModManifest))]
[JsonSerializable(typeof(List<string>))]
internal partial class ModManifestSourceGenerationContext : JsonSerializerContext
{
}
