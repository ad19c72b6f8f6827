namespace SharedCode
{
    // BuildReport.Result; the code names no member of it yet.
    public enum BuildResult
    {
    }
}
