using System.Collections.Generic;
using System.Text.Json.Serialization;

[JsonSourceGenerationOptions(WriteIndented = true, PropertyNameCaseInsensitive = true)]
[JsonSerializable(typeof(CustomGameManagerJsonFormat))]
[JsonSerializable(typeof(Dictionary<CustomGameSettings, int>))]
partial class CustomGameManagerJsonFormatSourceGenerationContext : JsonSerializerContext;
