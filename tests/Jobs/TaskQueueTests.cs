using System;
using System.Collections.Generic;
using Xunit;

namespace Tests.Jobs
{
    // TaskQueue in Call mode is ticked by its owner (as UIViewControllerManager does), so it runs
    // without the engine. Job mode, LerpJob, WaitJob and cancelling go through JobManager, a Node,
    // and cannot be created outside the engine.
    public class TaskQueueTests
    {
        private static Func<double, bool> Record(List<string> log, string name)
        {
            return CommonTasks.Execute(() => log.Add(name));
        }

        [Fact]
        public void UpdateQueue_RunsItemsInOrder_OnePerFrame()
        {
            var log = new List<string>();
            var queue = new TaskQueue(TaskQueueUpdateMode.Call);
            queue.Add(Record(log, "a"));
            queue.Add(Record(log, "b"));
            queue.Add(Record(log, "c"));

            queue.UpdateQueue(0.016);
            Assert.Equal(new[] { "a" }, log);

            queue.UpdateQueue(0.016);
            queue.UpdateQueue(0.016);
            Assert.Equal(new[] { "a", "b", "c" }, log);
            Assert.Equal(0, queue.Count);
        }

        [Fact]
        public void UpdateQueue_LaterItemWaitsUntilEarlierOneFinishes()
        {
            var log = new List<string>();
            var queue = new TaskQueue(TaskQueueUpdateMode.Call);
            queue.Add(CommonTasks.Wait(1.0));
            queue.Add(Record(log, "after wait"));

            // 0.4 + 0.4 is short of 1; the third frame reaches 1.2 and ends the wait.
            queue.UpdateQueue(0.4);
            queue.UpdateQueue(0.4);
            queue.UpdateQueue(0.4);
            Assert.Empty(log);

            queue.UpdateQueue(0.4);
            Assert.Equal(new[] { "after wait" }, log);
        }

        [Fact]
        public void UpdateQueue_ParallelGroupTicksAllTasksAndEndsWhenAllAreDone()
        {
            var ticks = new List<string>();
            var queue = new TaskQueue(TaskQueueUpdateMode.Call);
            var shortWait = CommonTasks.Wait(1.0);
            var longWait = CommonTasks.Wait(2.0);
            queue.Add(d => { ticks.Add("short"); return shortWait(d); }, d => { ticks.Add("long"); return longWait(d); });
            queue.Add(Record(ticks, "next"));

            queue.UpdateQueue(1.0);
            // Both ran in the first frame; the short one is done and is not ticked again.
            Assert.Equal(2, ticks.Count);
            Assert.Contains("short", ticks);
            Assert.Contains("long", ticks);

            queue.UpdateQueue(1.0);
            Assert.Equal(new[] { "long" }, ticks.GetRange(2, ticks.Count - 2));

            queue.UpdateQueue(1.0);
            Assert.Equal("next", ticks[^1]);
            Assert.Equal(0, queue.Count);
        }

        [Fact]
        public void UpdateQueue_ScalesDeltaByMultiplier()
        {
            var log = new List<string>();
            var queue = new TaskQueue(TaskQueueUpdateMode.Call) { DeltaTimeMultiplier = 0.5 };
            queue.Add(CommonTasks.Wait(1.0));
            queue.Add(Record(log, "done"));

            // At half speed a delta of 1 counts as 0.5, so the wait needs two frames.
            queue.UpdateQueue(1.0);
            queue.UpdateQueue(1.0);
            queue.UpdateQueue(1.0);
            Assert.Equal(new[] { "done" }, log);
        }

        private static int _staticRuns;
        private static void CountStaticRun() => _staticRuns++;

        [Fact]
        public void Execute_RunsAStaticMethod()
        {
            _staticRuns = 0;
            var queue = new TaskQueue(TaskQueueUpdateMode.Call);
            queue.Add(CommonTasks.Execute(CountStaticRun));

            queue.UpdateQueue(0.016);

            Assert.Equal(1, _staticRuns);
        }

        [Fact]
        public void Combine_RunsAnExecuteOnceWhileALongerWaitGoesOn()
        {
            var log = new List<string>();
            var queue = new TaskQueue(TaskQueueUpdateMode.Call);
            queue.Add(CommonTasks.Combine(Record(log, "once"), CommonTasks.Wait(1.0)));

            queue.UpdateQueue(0.4);
            queue.UpdateQueue(0.4);
            queue.UpdateQueue(0.4);

            Assert.Equal(new[] { "once" }, log);
            Assert.Equal(0, queue.Count);
        }

        [Fact]
        public void Clear_DropsQueuedItemsUnrun()
        {
            var log = new List<string>();
            var queue = new TaskQueue(TaskQueueUpdateMode.Call);
            queue.Add(Record(log, "a"));
            queue.Add(Record(log, "b"));

            queue.Clear();
            queue.UpdateQueue(0.016);

            Assert.Empty(log);
            Assert.Equal(0, queue.Count);
        }
    }
}
