/*
 * Holds the request settings and progress state for one pending threaded load. The abstract base
 * lets Loader keep tasks of any resource type in one list, while the generic subclass delivers a
 * typed result. OnReturn resets every field for pooled reuse.
 */
using System;
using Godot;

public abstract class LoaderTask : IPooledObject
{
    public string ResourcePath;
    public string TypeHint;
    public bool UseSubthreads;
    public ResourceLoader.CacheMode CacheMode;
    public float Progress;
    public Action<string, float> ProgressCallback;

    public abstract void InvokeCompleteCallback(object result);

    public override string ToString()
    {
        return $"LoaderTask: {ResourcePath}, Hint: {TypeHint}, Use Subthreads: {UseSubthreads}, Cached Mode: {CacheMode}";
    }

    public bool IsInPool { get; set; }
    public virtual void OnReturn()
    {
        ResourcePath = null;
        TypeHint = null;
        UseSubthreads = false;
        CacheMode = ResourceLoader.CacheMode.Reuse;
        Progress = 0;
        ProgressCallback = null;
    }
}

public class LoaderTask<T> : LoaderTask where T : Resource
{
    public Action<T> CompleteCallback;

    public override void InvokeCompleteCallback(object result)
    {
        // A null result and a resource of another type both reach the callback as null.
        CompleteCallback?.Invoke(result as T);
    }

    public override void OnReturn()
    {
        base.OnReturn();
        CompleteCallback = null;
    }
}
