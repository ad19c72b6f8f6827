/*
 * Describes a mod. The init-only properties are filled from the manifest JSON. The [JsonIgnore]
 * properties are set at runtime: the mod's folder, its Steam Workshop data, its root node, and the
 * assembly and load context it was loaded into.
 */
using System;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.Json.Serialization;
using Godot;
using Steamworks.Ugc;

public class ModManifest
{
    // Official manifest properties

    public string Name { get; init; }
    public string Version { get; init; }
    public string Description { get; init; }
    public string Author { get; init; }
    public string[] Tags { get; init; }
    public string PackageName { get; init; }
    public string Assembly { get; init; }
    public bool AutoLoad { get; init; }

    // Runtime properties

    [JsonIgnore]
    public string Directory { get; set; }

    [JsonIgnore]
    public string DirectoryName { get; set; }

    [JsonIgnore]
    public bool IsSteamWorkshopMod { get; set; }

    [JsonIgnore]
    public SteamWorkshopManifest SteamWorkshopManifest { get; set; }

    [JsonIgnore]
    public Item SteamWorkshopItem { get; set; }

    [JsonIgnore]
    public Node RootNode { get; set; }

    [JsonIgnore]
    public AssemblyLoadContext LoadedAssemblyLoadContext { get; set; }

    [JsonIgnore]
    public Assembly LoadedAssembly { get; set; }

    /// <summary>
    /// Leaves out Description, Author, Tags, AutoLoad and the Steam Workshop fields, so two
    /// manifests that differ only in those print the same.
    /// </summary>
    public override string ToString()
    {
        return $"Name: {Name}, Version: {Version}, PackageName: {PackageName}, Assembly: {Assembly}, Directory: {Directory}, DirectoryName: {DirectoryName}";
    }
}
