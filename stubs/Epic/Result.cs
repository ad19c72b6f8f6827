// Stand-in for the Epic Online Services C# SDK (no package registry serves it): Epic.OnlineServices.Result, the result code of every SDK call.
// No EOS runtime runs on this machine; only the codes the game reads are here, plus NotConfigured, which every
// call that needs the runtime or a platform reports.
namespace Epic.OnlineServices
{
    public enum Result
    {
        Success = 0,
        NotConfigured,
        DuplicateNotAllowed,
        InvalidUser,
    }
}
