// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.Ugc.ResultPage, one page of a Workshop query's items (none is ever returned here).
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
using System;
using System.Collections.Generic;

namespace Steamworks.Ugc
{
    public struct ResultPage
    {
        public IEnumerable<Item> Entries => Array.Empty<Item>();
    }
}
