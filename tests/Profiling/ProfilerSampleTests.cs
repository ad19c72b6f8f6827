/*
 * Checks that self memory is total memory less the direct children's totals: parent 100 minus
 * child 30 gives "70", and the childless child keeps "30". Both are read under the node
 * MergeCallstacks returns.
 */
using Xunit;

namespace Tests.Profiling
{
    public class ProfilerSampleTests
    {
        [Fact]
        public void SelfMemory_IsTotalLessDirectChildren()
        {
            var parent = new ProfilerSample { Name = "Parent" };
            parent.SetTotalMemory(100);
            var child = new ProfilerSample { Name = "Child" };
            child.SetTotalMemory(30);
            parent.AddSample(child);

            var merged = ProfilerSample.MergeCallstacks(new[] { parent });

            Assert.Equal("70", merged.SubSamples[0].GetSelfMemoryString());
            Assert.Equal("30", merged.SubSamples[0].SubSamples[0].GetSelfMemoryString());
        }
    }
}
