/// <summary>
/// Payload posted periodically, naming the user, the project and the current region.
/// </summary>
public class AnalyticsHeartbeat
{
    public string UserId { get; set; }

    public string ProjectName { get; set; }

    public string Region { get; set; }
}
