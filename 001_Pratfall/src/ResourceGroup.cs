/*
 * Keeps an exported list of resource paths and loads them by index, all at once, into a caller's
 * list, through a per-item callback, or in the background through Loader. The synchronous methods
 * call ResourceLoader.Load for each path in order. The background method fills an array and
 * reports once every path has answered.
 */
using System;
using System.Collections.Generic;
using Godot;

[Tool][GlobalClass] [Icon("res://addons/tdd_shared_code/editor/icons/resource_group.svg")]
public partial class ResourceGroup : Resource
{
    [Export(PropertyHint.Dir)] public string OverrideBaseFolder;
    [Export] public string[] Includes = { "*" };
    [Export] public string[] Excludes;
    [ExportGroup("Generated")]
    [Export] public string[] Paths;

    public T Load<T>(int index)
        where T : Resource
    {
        // An unset list or an out-of-range index yields null instead of throwing.
        if (Paths == null || index < 0 || index >= Paths.Length)
        {
            return null;
        }

        return ResourceLoader.Load<T>(Paths[index]);
    }

    public T[] LoadAll<T>()
        where T : Resource
    {
        if (Paths == null)
        {
            return null;
        }

        var count = Paths.Length;
        var resources = new T[count];
        for (int i = 0; i < count; i++)
        {
            resources[i] = ResourceLoader.Load<T>(Paths[i]);
        }

        return resources;
    }

    public int LoadAllNonAlloc<T>(List<T> assets)
        where T : Resource
    {
        if (Paths == null)
        {
            return 0;
        }
        
        // Entries are appended without clearing assets first. The count is Paths.Length, including
        // any null loads.
        var count = Paths.Length;
        for (int i = 0; i < count; i++)
        {
            assets.Add(ResourceLoader.Load<T>(Paths[i]));
        }

        return count;
    }

    public void LoadAll<T>(Action<int, T> onLoad)
        where T : Resource
    {
        if (Paths == null)
        {
            return;
        }

        for (int i = 0; i < Paths.Length; i++)
        {
            onLoad(i, ResourceLoader.Load<T>(Paths[i]));
        }
    }

    public void LoadAllInBackground<T>(
        Action<T[]> onComplete,
        bool useSubthreads = false,
        ResourceLoader.CacheMode cacheMode = ResourceLoader.CacheMode.Reuse)
        where T : Resource
    {
        if (Paths == null)
        {
            onComplete(null);
            return;
        }

        // The counter is shared by every callback closure and counts answers, not successes.
        var count = 0;
        var paths = Paths.Length;
        // Each result is stored at its path's index, so order matches Paths whatever order the
        // loads finish in.
        var assets = new T[paths];
        // With no paths no callback would ever fire, so the empty array is reported immediately.
        if (paths == 0)
        {
            onComplete(assets);
            return;
        }

        for (var i = 0; i < paths; i++)
        {
            // Copy the loop variable so each closure writes its own slot.
            var index = i;
            Loader.Instance.Load<T>(Paths[i], resource =>
            {
                assets[index] = resource;
                // With three paths, count reaches 1, 2, then 3, and only the third answer calls
                // onComplete. Failed loads arrive as null and still count.
                if (++count == assets.Length)
                {
                    onComplete(assets);
                }
            }, useSubthreads: useSubthreads, cacheMode: cacheMode);
        }
    }
}
