/*
 * Loads the prefab config resource on demand and maps byte indices to prefab entries and back.
 * PreloadData can also queue one throwaway instantiation per preloadable prefab on the
 * frame-budget asset loader, then a final task that clears the preloading flag and runs the
 * callback. InstantiateNetworkPrefab returns the new node together with the prefab's name and
 * network-component child index, or Invalid when the index has no usable entry.
 */
using System;
using Godot;

public struct NetworkPrefabInstantiateResult
{
    public Node? SpawnedNode;
    public string? PrefabName;
    public int NetworkComponentChildIndex;

    public static readonly NetworkPrefabInstantiateResult Invalid = new()
    {
        SpawnedNode = null,
        PrefabName = null,
        NetworkComponentChildIndex = -1
    };
}

public class NetworkPrefabManager
{
    public static readonly StringName NetworkPrefabsConfigPath = "res://data/network/network_prefabs.tres";
    
    private bool _isPreloading;
    private NetworkPrefabsConfig? _config;
    
    /// <summary>
    /// This is true only when no preload is pending and a config has loaded; it does not say
    /// whether prespawning ran.
    /// </summary>
    public bool IsPreloadComplete => _isPreloading == false &&  _config.IsValid();
    
    public void PreloadData(bool prespawnPrefabs, Action? onComplete = null)
    {
        // A repeated call while a preload runs or after one has finished returns without invoking
        // onComplete.
        if (_isPreloading || IsPreloadComplete)
        {
            return;
        }
        _isPreloading = true;
        
        EnsureDataIsLoaded();
        
        if (prespawnPrefabs)
        {
            // The flag is cleared only inside the last queued task, so IsPreloadComplete stays
            // false until every prespawn task has run.
            PrespawnPrefabs(_config!, () =>
            {
                _isPreloading = false;
                onComplete?.Invoke();
            });
        }
        else
        {
            _isPreloading = false;
            onComplete?.Invoke();
        }
    }
    
    public void EnsureDataIsLoaded()
    {
        if (!_config.IsValid())
        {
            // A failed load leaves _config invalid, so the next call tries loading again.
            _config = ResourceLoader.Load<NetworkPrefabsConfig>(NetworkPrefabsConfigPath, null, ResourceLoader.CacheMode.Reuse);
            if (!_config.IsValid())
            {
                Log.Error($"Failed to load network prefabs config");
                return;
            }
            _config!.EnsureResourceNameIsSet();
        }
    }

    public NetworkPrefabsConfigItem? GetPrefab(byte index)
    {
        EnsureDataIsLoaded();

        var prefabs = _config!.Prefabs;
        // An index past the end yields null; for example, index 7 with 5 entries gives null
        // instead of throwing.
        return index < prefabs.Count ? prefabs[index] : null;
    }
    
    public int GetPrefabIndex(PackedScene packedPrefab)
    {
        if (!packedPrefab.IsValid())
        {
            Log.Error($"Invalid prefab");
            return -1;
        }
        
        var prefabs = _config!.Prefabs;
        var prefabCount = prefabs.Count;
        for (var i = 0; i < prefabCount; i++)
        {
            var configItem = prefabs[i];
            // Returns the first matching position, so if two entries share a scene, the lower
            // index wins.
            if (configItem.IsValid() && configItem.Prefab.IsValid() && GodotHelper.ComparePackedScenes(configItem.Prefab, packedPrefab))
            {
                return i;
            }
        }

        Log.Error($"Failed to find prefab in prefab config:\n{packedPrefab.ResourcePath}");
        return -1;
    }
    
    public NetworkPrefabInstantiateResult InstantiateNetworkPrefab(byte prefabIndex)
    {
        var configItem = GetPrefab(prefabIndex);
        // This covers an out-of-range index, a null entry and an entry without a valid scene, and
        // each gives the Invalid result.
        if (!configItem.IsValid() || !configItem.Prefab.IsValid())
        {
            Log.Error($"Failed to find prefab with index:\n{prefabIndex}");
            return NetworkPrefabInstantiateResult.Invalid;
        }
        var newNode = configItem.Prefab.Instantiate();
        
        return new NetworkPrefabInstantiateResult()
        {
            SpawnedNode = newNode,
            PrefabName = configItem.Name,
            NetworkComponentChildIndex = configItem.NetworkComponentChildIndex
        };
    }
    
    private void PrespawnPrefabs(NetworkPrefabsConfig config, Action? onComplete = null)
    {
        foreach (var prefab in config.Prefabs)
        {
            FrameBudgetTaskRunner.AssetLoader.Add(() =>
            {
                if (prefab.IsValid() && prefab.ShouldPreload && prefab.Prefab.IsValid())
                {
                    // Notifications are blocked while the throwaway node exists, and the node is
                    // freed right away, so nothing of it stays in the game.
                    LifecycleHelper.BlockAllNotifications = true;
                    try
                    {
                        var node = prefab.Prefab.Instantiate();
                        if (node.IsValid())
                        {
                            node.Free();
                        }
                    }
                    catch
                    {
                        // ignored
                    }
                    LifecycleHelper.BlockAllNotifications = false;
                }
            });
        }
        
        // This task is queued after every per-prefab task, so the callback runs only after all of
        // them.
        FrameBudgetTaskRunner.AssetLoader.Add(() =>
        {
            onComplete?.Invoke();
        });
    }
}
