// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.Ugc.Query, a Workshop item query.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
// No page is ever returned (null), so the filters are not kept.
using System.Threading.Tasks;

namespace Steamworks.Ugc
{
    public struct Query
    {
        public static Query Items => default;

        public Query WhereUserSubscribed()
        {
            return this;
        }

        public Task<ResultPage?> GetPageAsync(int page)
        {
            return Task.FromResult<ResultPage?>(null);
        }
    }
}
