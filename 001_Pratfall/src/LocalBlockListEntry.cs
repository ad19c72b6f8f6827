/// <summary>
/// One blocked player as kept in the block list file; PlayerId is the platform's lobby member id.
/// </summary>
public class LocalBlockListEntry
{
    public string PlayerId { get; set; }
    public string PlayerName { get; set; }
    public GamePlatformType PlatformType { get; set; }
}
