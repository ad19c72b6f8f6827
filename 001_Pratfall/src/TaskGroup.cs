/*
 * Pooled list of per-frame tasks. OnReturn resets the parallel flag and empties the list for
 * reuse.
 */
using System;
using System.Collections.Generic;
public class TaskGroup : IPooledObject
{
    public bool IsParallel { get; set; }
    public List<Func<double, bool>> Tasks { get; } = new();

    public bool IsInPool { get; set; }

    public void OnReturn() {
        IsParallel = false;
        Tasks.Clear();
    }
}
