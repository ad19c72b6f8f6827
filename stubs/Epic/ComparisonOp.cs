// Stand-in for the Epic Online Services C# SDK (no package registry serves it): Epic.OnlineServices.ComparisonOp, how a search parameter is compared.
// Only the comparison the game uses is here.
namespace Epic.OnlineServices
{
    public enum ComparisonOp
    {
        Equal,
    }
}
