// Stand-in for the Epic Online Services C# SDK (no package registry serves it): Epic.OnlineServices.Connect.ContinuanceToken, the handle a failed login gives to create the user.
// No EOS runtime runs on this machine, so no login ever hands one out.
namespace Epic.OnlineServices.Connect
{
    public sealed class ContinuanceToken
    {
        private ContinuanceToken()
        {
        }
    }
}
