/*
 * Runs real shell commands through CommandLineHelper.ExecutableWithArguments, so sh must be
 * available. It checks that standard output and standard error reach the callback separately, that
 * the exit code is returned, and that a timeout ends a long-running process.
 */
using System.Collections.Generic;
using Xunit;

namespace Tests.SharedCode
{
    using global::SharedCode;

    public class CommandLineHelperTests
    {
        [Fact]
        public void ExecutableWithArguments_PassesOutputErrorAndExitCode()
        {
            var output = new List<string>();
            var errors = new List<string>();

            int exitCode = CommandLineHelper.ExecutableWithArguments("sh", "-c \"echo built; echo failed 1>&2; exit 3\"", (line, error) =>
            {
                // A single lock guards both lists, so the test stays correct if the callback is
                // called from more than one thread.
                lock (output)
                {
                    if (line != null) output.Add(line);
                    if (error != null) errors.Add(error);
                }
            });

            Assert.Equal(3, exitCode);
            Assert.Contains("built", output);
            Assert.Contains("failed", errors);
        }

        [Fact]
        public void ExecutableWithArguments_TimeoutElapsed_EndsProcessAndReturnsExitCode()
        {
            // The command sleeps for 30 seconds against a 1-second timeout, and no callback is
            // given; the test only needs a non-zero exit code back.
            int exitCode = CommandLineHelper.ExecutableWithArguments("sh", "-c \"sleep 30\"", null, timeoutInSeconds: 1);

            Assert.NotEqual(0, exitCode);
        }
    }
}
