using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests.GameStart
{
    /// <summary>
    /// What the start joins up without running the engine: the input actions the game reads, and
    /// the lifecycle interface the component generator gives a component.
    /// </summary>
    public class StartWiringTests
    {
        /// <summary>
        /// The ui_* actions the engine declares itself; every other action must be in project.godot.
        /// </summary>
        private static readonly string[] EngineActions =
            ["ui_accept", "ui_cancel", "ui_focus_next", "ui_focus_prev", "ui_left", "ui_right", "ui_up", "ui_down"];

        [Fact]
        public void EveryInputAction_IsDeclaredInTheProjectSettings()
        {
            string game = Path.Combine(Path.GetDirectoryName(ThisFile())!, "..", "..", "001_Pratfall");
            // InputActions' static fields are StringNames, which need the engine, so its list is
            // read from the source.
            string source = File.ReadAllText(Path.Combine(game, "src", "InputActions.cs"));
            string list = source[source.IndexOf("AllActions", System.StringComparison.Ordinal)..source.IndexOf("#region", System.StringComparison.Ordinal)];
            var actions = Regex.Matches(list, "\\(\"([a-z0-9_]+)\",").Select(m => m.Groups[1].Value).ToList();

            string settings = File.ReadAllText(Path.Combine(game, "project.godot"));
            var declared = Regex.Matches(settings, "^([a-z0-9_]+)=\\{\\n\"deadzone\": [0-9.]+,\\n\"events\": \\[Object\\(", RegexOptions.Multiline)
                .Select(m => m.Groups[1].Value).ToHashSet();

            Assert.Contains("jump", actions);
            Assert.DoesNotContain(actions, a => !EngineActions.Contains(a) && !declared.Contains(a));
        }

        [Fact]
        public void AComponentDeclaringEveryGeneratedMember_StillBecomesALifecycleHandler()
        {
            Assert.True(typeof(ILifecycleHandler).IsAssignableFrom(typeof(ThrowFlareComponent)));
        }

        private static string ThisFile([CallerFilePath] string path = null) => path;
    }
}
