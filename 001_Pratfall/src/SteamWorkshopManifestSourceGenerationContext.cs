/*
 * Provides source-generated System.Text.Json metadata for SteamWorkshopManifest, which records a
 * mod's Workshop item id and folder name. Property names are read case-insensitively and written
 * indented.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Godot;

[JsonSourceGenerationOptions(WriteIndented = true, PropertyNameCaseInsensitive = true)]
[JsonSerializable(typeof(SteamWorkshopManifest))]
internal partial class SteamWorkshopManifestSourceGenerationContext : JsonSerializerContext
{

}

public class SteamWorkshopManifest
{
    public ulong WorkshopId { get; set; }
    public string FolderName { get; set; }
}
