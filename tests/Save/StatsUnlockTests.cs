using Xunit;

namespace Tests.Save
{
    // The accumulation stats' unlock rule. The behaviours themselves are Godot resources bound to an
    // entity's network component, so the event flow, the savegame record and the achievement report
    // around the rule need the engine and are not covered.
    public class StatsUnlockTests
    {
        [Theory]
        [InlineData(10, 10, true)]
        [InlineData(9, 10, false)]
        [InlineData(11, 10, true)]
        [InlineData(0, 1, false)]
        [InlineData(1, 1, true)]
        public void Accumulation_UnlocksWhenItReachesItsTarget(int accumulated, int target, bool unlocks)
        {
            Assert.Equal(unlocks, StatsRuntimeBehavior_BoolAccumulation.IsTargetReached(accumulated, target));
        }
    }
}
