/*
 * Runs queued actions from a job callback and stops starting new ones once a millisecond budget is
 * used, spreading the work over updates. Add enqueues and ensures the job exists. The job stops
 * itself when the queue is empty, and the next Add recreates it.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;

public class FrameBudgetTaskRunner
{
    private readonly double _timeBudgetMs;
    private readonly ConcurrentQueue<Action> _tasks = new();
    private readonly Stopwatch _stopwatch = new();
    private readonly object _startLock = new();
    private volatile bool _breakRequested;

    private JobHandle _updateJob;
    private readonly Job.JobUpdate _update;

    public static FrameBudgetTaskRunner AssetLoader { get; } = new(12);

    public FrameBudgetTaskRunner(double timeBudgetMs = 2.0) {
        _timeBudgetMs = timeBudgetMs;
        _update = UpdateQueue;
    }

    public void Add(Action task) {
        _tasks.Enqueue(task);
        StartUpdateJob();
    }

    public void Clear() {
        _tasks.Clear();
        StopUpdate();
    }
    
    public void StartUpdateJob() {
        if (_updateJob.IsValid()) {
            return;
        }
        
        // The unlocked test skips the lock in the common case, and the locked test keeps two
        // callers from creating two jobs.
        lock (_startLock) {
            if (!_updateJob.IsValid()) {
                _updateJob = Job.Create(_update);
            }
        }
    }

    public void StopUpdate() {
        if (!_updateJob.IsValid()) {
            return;
        }
        Job.Complete(ref _updateJob);
    }

    public void RequestBreak() {
        _breakRequested = true;
    }

    public int GetTaskCount() {
        return _tasks.Count;
    }

    private void UpdateQueue(JobHandle job, double delta) {
        if (_tasks.Count == 0) {
            StopUpdate();
            // Rechecking after stopping gives a job to any task added between the count check and
            // StopUpdate.
            if (_tasks.Count > 0) {
                StartUpdateJob();
            }
            return;
        }
        
        _stopwatch.Restart();
        // Requests are cleared here, so RequestBreak only cuts short an update that is already
        // running.
        _breakRequested = false;

        var countBefore = _tasks.Count;
        // The budget is checked before each task, so one slow task can overrun it. Tasks added
        // during this loop wait for a later update.
        for (var i = 0; i < countBefore; i++) {
            if (_stopwatch.Elapsed.TotalMilliseconds >= _timeBudgetMs || _breakRequested) {
                break;
            }

            if (!_tasks.TryDequeue(out var task)) {
                break;
            }
            
            try {
                task?.Invoke();
            }
            catch {
                // ignored
            }
        }
    }
}
