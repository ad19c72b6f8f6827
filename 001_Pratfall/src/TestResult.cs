/// <summary>
/// Test outcome: Passed, Failed or Skipped, numbered zero to two.
/// </summary>
public enum TestResult : int
{
	Passed,
	Failed,
	Skipped
}
