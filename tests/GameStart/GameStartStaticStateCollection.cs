using Xunit;

namespace Tests.GameStart
{
    /// <summary>
    /// SettingsManager and LocalBlockListManager keep their state in static fields, so these tests
    /// run one at a time.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class GameStartStaticStateCollection
    {
        public const string Name = "GameStart static state";
    }
}
