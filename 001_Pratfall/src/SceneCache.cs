using System.Collections.Generic;
using Godot;

/// <summary>
/// Handy if you need to frequently create scenes. Those scenes should also be preloaded. 
/// </summary>
public static class SceneCache
{
    public static readonly Dictionary<string, PackedScene> CachedScenes = new();
    
    public static T CreateInstanceFromScene<T>(string path) where T : Node
    {
        try
        {
            // Reloads when the entry is missing or no longer valid, and overwrites the stale
            // entry.
            if (!CachedScenes.TryGetValue(path, out var scene) || !scene.IsValid())
            {
                scene = ResourceLoader.Load<PackedScene>(path);
                CachedScenes[path] = scene;
            }

            return scene.IsValid() ? scene.Instantiate<T>() : default;
        }
        catch
        {
            return default;
        }
    }

    public static void Clear() => CachedScenes.Clear();
}
