// Stand-in for the Epic Online Services C# SDK (no package registry serves it): Epic.OnlineServices.ExternalCredentialType, the kind of credential a Connect login presents.
// Only the kinds the game names are here.
namespace Epic.OnlineServices
{
    public enum ExternalCredentialType
    {
        DeviceidAccessToken,
        SteamSessionTicket,
    }
}
