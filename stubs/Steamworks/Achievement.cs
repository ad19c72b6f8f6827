// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.Data.Achievement, one achievement of the app by its identifier.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
// Without a client no achievement is unlocked (State is false) and none can be triggered (false).
namespace Steamworks.Data
{
    public struct Achievement
    {
        public string Identifier { get; }

        public Achievement(string name)
        {
            Identifier = name;
        }

        public bool State => false;

        public bool Trigger(bool apply = true)
        {
            return false;
        }
    }
}
