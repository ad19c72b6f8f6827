// Stand-in for the Epic Online Services C# SDK (no package registry serves it): Epic.OnlineServices.Lobby.AttributeData, a lobby attribute or search parameter: a key and its value.
namespace Epic.OnlineServices.Lobby
{
    public struct AttributeData
    {
        public Utf8String Key { get; set; }
        public AttributeDataValue Value { get; set; }
    }
}
