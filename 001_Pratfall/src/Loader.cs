/*
 * Tracks Godot threaded resource loads: Load records a task, issues LoadThreadedRequest and makes
 * sure one job is running Update. Update polls each pending task's status. Loaded tasks get their
 * resource through the typed callback, and failed or invalid ones get null. In-progress tasks
 * report progress only when it changes. The job ends once the list empties, and ForceLoad
 * completes matching tasks at once through LoadThreadedGet, which blocks until the resource is
 * ready.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Godot;

public class Loader
{
    private JobHandle _updateJob;
    private readonly Job.JobUpdate _update;

    private readonly List<LoaderTask> _tasks;

    public Loader()
    {
        _tasks = new List<LoaderTask>(16);
        // LoadThreadedGetStatus writes the current progress into element 0, so the array needs one
        // slot before the first poll.
        _progressArray = new() { 0f };
        // The delegate is stored once, so each StartUpdateJob call passes the same instance.
        _update = Update;
    }

    public int TaskCount => _tasks.Count;

    public readonly static Loader Instance = new();

    public void Load<T>(
        string resourcePath,
        System.Action<T> onComplete,
        Action<string, float> onProgress = null,
        bool useSubthreads = false,
        ResourceLoader.CacheMode cacheMode = ResourceLoader.CacheMode.Reuse,
        string typeHint = "") where T : Resource
    {
        _tasks.Add(new LoaderTask<T>
        {
            ResourcePath = resourcePath,
            CompleteCallback = onComplete,
            ProgressCallback = onProgress,
            UseSubthreads = useSubthreads,
            CacheMode = cacheMode,
            TypeHint = typeHint
        });

        // The task is added before the request so the next Update sees it.
        ResourceLoader.LoadThreadedRequest(resourcePath, typeHint, useSubthreads, cacheMode);
        StartUpdateJob();
    }

    public void ForceLoad(string resourcePath)
    {
        // Remove all tasks for the given resource path
        
        for (int i = _tasks.Count - 1; i >= 0; i--)
        {
            var task = _tasks[i];
            if (task.ResourcePath == resourcePath)
            {
                CompleteTask(task);
                _tasks.RemoveAt(i);
            }
        }
    }

    private void StartUpdateJob()
    {
        // Only one job exists at a time; further Load calls while it runs just add tasks.
        if (_updateJob.IsValid())
        {
            return;
        }

        _updateJob = Job.Create(_update);
    }

    private void EndUpdateJob()
    {
        if (!_updateJob.IsValid())
        {
            return;
        }

        _tasks.Clear();
        Job.Complete(ref _updateJob);
    }

    private void Update(JobHandle job, double delta)
    {
        // No tasks to process, exit.
        if (_tasks.Count == 0)
        {
            // Once the list is empty the job is completed; a later Load creates a new one.
            EndUpdateJob();
            return;
        }

        // Process tasks in reverse order to allow removal during iteration
        for (int i = _tasks.Count - 1; i >= 0; i--)
        {
            var task = _tasks[i];
            // This call overwrites _progressArray[0], which UpdateProgress reads right after, so
            // the two must stay in this order within one iteration.
            var status = ResourceLoader.LoadThreadedGetStatus(task.ResourcePath, _progressArray);
            switch (status)
            {
                // Task is in progress, update progress if there's a callback.
                case ResourceLoader.ThreadLoadStatus.InProgress:
                    if (task.ProgressCallback == null)
                    {
                        continue;
                    }

                    UpdateProgress(task);
                    break;
                
                // Task is complete, invoke the callback and remove it from the list.
                case ResourceLoader.ThreadLoadStatus.Loaded:
                    CompleteTask(task);
                    _tasks.RemoveAt(i);
                    break;
                
                // Task failed or interrupted, handle failure and remove it from the list.
                case ResourceLoader.ThreadLoadStatus.InvalidResource:
                case ResourceLoader.ThreadLoadStatus.Failed:
                    CancelTask(task);
                    _tasks.RemoveAt(i);
                    break;
            }
        }
    }

    private void UpdateProgress(LoaderTask task)
    {
        var progress = _progressArray[0].AsSingle();
        // Skips repeated reports, e.g. two polls both at 0.5 give one callback.
        if (Mathf.IsEqualApprox(progress, task.Progress))
        {
            return;
        }

        task.Progress = progress;
        task.ProgressCallback?.Invoke(task.ResourcePath, progress);
    }

    private void CompleteTask(LoaderTask task)
    {
        var resource = ResourceLoader.LoadThreadedGet(task.ResourcePath);
        task.InvokeCompleteCallback(resource);
    }

    private void CancelTask(LoaderTask task)
    {
        // A failed load reaches the typed callback as null.
        task.InvokeCompleteCallback(null);
    }

    /// <summary>
    /// The wrapper is a live view, so it reflects later adds and removals.
    /// </summary>
    public ReadOnlyCollection<LoaderTask> GetTasks() => _tasks.AsReadOnly();

    private readonly Godot.Collections.Array _progressArray;
}
