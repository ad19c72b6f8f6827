/*
 * An editor-visible resource that lists the network prefab entries in index order. It can look up
 * an entry by scene and can fill any empty resource name from the entry's file name.
 */
using System;
using System.IO;
using Godot;
using Godot.Collections;

[Tool]
[GlobalClass]
public partial class NetworkPrefabsConfig : Resource, IPreBuildCallback
{
    [Export] public Array<NetworkPrefabsConfigItem> Prefabs;
    [Export] public string[] IgnorePreloadList;
    
    public NetworkPrefabsConfigItem GetPrefab(PackedScene prefab)
    {
        if (Prefabs == null)
        {
            return null;
        }

        foreach (var configItem in Prefabs)
        {
            // Uses plain == on the scene, unlike the index lookup, which uses
            // GodotHelper.ComparePackedScenes.
            if (configItem is not null && configItem.Prefab == prefab)
            {
                return configItem;
            }
        }

        return null;
    }
    
    public void EnsureResourceNameIsSet()
    {
        if (Prefabs == null)
        {
            return;
        }
        
        foreach (var item in Prefabs)
        {
            try
            {
                if (string.IsNullOrEmpty(item.ResourceName))
                {
                    // For example, a path ending in "player.tres" gives "player"; a null item
                    // throws, and the empty catch skips it.
                    item.ResourceName = Path.GetFileNameWithoutExtension(item.ResourcePath);
                }
            }
            catch
            {
                // ignored
            }
        }
    }
}
