/*
 * Runs tick tasks group by group. Only the head group is ticked on each update, and once finished
 * it is dequeued and returned to a shared pool, so the next group starts on the following update.
 * A single-task Add makes a sequential group, while the two- and three-task overloads make
 * parallel groups whose tasks tick together. In Job mode, adding starts an update job and an empty
 * queue ends it; in any other mode the caller must call UpdateQueue itself.
 */
using System;
using System.Collections.Generic;
public class TaskQueue
{
    /// <summary>
    /// This pool is static, so every queue shares it, and the first constructor creates it.
    /// </summary>
    private static ObjectPool<TaskGroup> _taskPool;
    private readonly Queue<TaskGroup> _taskGroups = new();
    private readonly TaskQueueUpdateMode _updateMode;
    private JobHandle _updateJob;
    private readonly Job.JobUpdate _update;
    public int Count => _taskGroups.Count;
    public double DeltaTimeMultiplier = 1.0;

    public TaskQueue(TaskQueueUpdateMode updateMode = TaskQueueUpdateMode.Job) {
        _updateMode = updateMode;
        if (_updateMode == TaskQueueUpdateMode.Job) {
            // Only Job mode gets an update delegate. Otherwise it stays null and StartUpdateJob
            // returns before using it.
            _update = (_, delta) => UpdateQueue(delta);
        }

        _taskPool ??= new ObjectPool<TaskGroup>(16);
    }

    public void Add(Func<double, bool> task) {
        var taskGroup = GetTaskGroup(false);
        taskGroup.Tasks.Add(task);
        _taskGroups.Enqueue(taskGroup);
        StartUpdateJob();
    }

    public void Add(Func<double, bool> task0, Func<double, bool> task1) {
        var taskGroup = GetTaskGroup(isParallel: true);
        taskGroup.Tasks.Add(task0);
        taskGroup.Tasks.Add(task1);
        _taskGroups.Enqueue(taskGroup);
        StartUpdateJob();
    }

    public void Add(Func<double, bool> task0, Func<double, bool> task1, Func<double, bool> task2) {
        var taskGroup = GetTaskGroup(isParallel: true);
        taskGroup.Tasks.Add(task0);
        taskGroup.Tasks.Add(task1);
        taskGroup.Tasks.Add(task2);
        _taskGroups.Enqueue(taskGroup);
        StartUpdateJob();
    }

    public void AddTaskGroup(TaskGroup group) {
        _taskGroups.Enqueue(group);
        StartUpdateJob();
    }

    public void Clear() {
        _taskGroups.Clear();
        EndUpdateJob();
    }

    private TaskGroup GetTaskGroup(bool isParallel) {
        var taskGroup = _taskPool.Get();
        taskGroup.IsParallel = isParallel;
        return taskGroup;
    }

    public void UpdateQueue(double delta) {
        if (_taskGroups.Count == 0) {
            EndUpdateJob();
            return;
        }
        
        // Scales time for every task, so with 0.5 a one-second Wait takes two seconds of real
        // time.
        delta *= DeltaTimeMultiplier;
        var taskGroup = _taskGroups.Peek();
        if (taskGroup.IsParallel) {
            // The loop runs backwards so that RemoveAt does not shift tasks not yet visited.
            for (var i = taskGroup.Tasks.Count - 1; i >= 0; i--) {
                if (taskGroup.Tasks[i](delta)) {
                    taskGroup.Tasks.RemoveAt(i);
                }
            }
            
            // If all tasks are completed, remove them
            if (taskGroup.Tasks.Count == 0)
            {
                _taskGroups.Dequeue();
                _taskPool.Return(taskGroup);
            }
        }
        else {
            // A non-parallel group finishes when its first task does, and any further tasks in it
            // are never called.
            if (taskGroup.Tasks[0](delta)) {
                _taskGroups.Dequeue();
                _taskPool.Return(taskGroup);
            }
        }
    }

    private void StartUpdateJob() {
        if (_updateMode != TaskQueueUpdateMode.Job || _updateJob.IsValid()) {
            return;
        }

        _updateJob = Job.Create(_update);
    }

    private void EndUpdateJob() {
        if (_updateMode != TaskQueueUpdateMode.Job || !_updateJob.IsValid()) {
            return;
        }

        // Returns any still-queued groups to the pool before the job is completed.
        while (_taskGroups.Count > 0)
        {
            var taskGroup = _taskGroups.Dequeue();
            _taskPool.Return(taskGroup);
        }
        
        Job.Complete(ref _updateJob);
    }
    
    public static ObjectPool<TaskGroup> GetTaskGroupPool() {
        return _taskPool;
    }
}
