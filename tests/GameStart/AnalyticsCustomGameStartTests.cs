using Xunit;

namespace Tests.GameStart
{
    /// <summary>
    /// The settings hash sent with a custom game start groups equal setups in analytics, so it has
    /// to come out the same in every process.
    /// </summary>
    public class AnalyticsCustomGameStartTests
    {
        [Fact]
        public void GetHash_GivesAFixedValueForTheSameSettings()
        {
            var package = new AnalyticsCustomGameStart { S1 = 2, S200 = 5, S416 = 16 };

            Assert.Equal(-1153721769, package.GetHash());
        }
    }
}
