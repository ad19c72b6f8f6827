/// <summary>
/// Saved per install; holds the generated user ID that later runs reuse.
/// </summary>
public class AnalyticsSaveData
{
    public string UserId { get; set; } = null!;
}
