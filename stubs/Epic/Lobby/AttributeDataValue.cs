// Stand-in for the Epic Online Services C# SDK (no package registry serves it): Epic.OnlineServices.Lobby.AttributeDataValue, the value of a lobby attribute.
// The game only stores and reads text values, so only the text form is here: it is made from a string or
// Utf8String, and AsUtf8 gives it back.
namespace Epic.OnlineServices.Lobby
{
    public struct AttributeDataValue
    {
        public Utf8String AsUtf8 { get; private set; }

        public static implicit operator AttributeDataValue(Utf8String value)
        {
            return new AttributeDataValue { AsUtf8 = value };
        }

        public static implicit operator AttributeDataValue(string value)
        {
            return new AttributeDataValue { AsUtf8 = value };
        }
    }
}
