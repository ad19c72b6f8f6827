// Stand-in for the Epic Online Services C# SDK (no package registry serves it): Epic.OnlineServices.Lobby.Attribute, an attribute copied out of a lobby's details.
namespace Epic.OnlineServices.Lobby
{
    public struct Attribute
    {
        public AttributeData? Data { get; set; }
    }
}
