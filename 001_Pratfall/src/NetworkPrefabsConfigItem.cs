/*
 * One prefab entry: its scene, the network component's child index (-1 by default), name, path and
 * preload flag.
 */
using Godot;

[Tool]
[GlobalClass]
public partial class NetworkPrefabsConfigItem : Resource
{
    [Export] public PackedScene Prefab;
    [Export] public int NetworkComponentChildIndex = -1;
    [Export] public string Name;
    [Export] public string Path;
    [Export] public bool ShouldPreload = true;
}
