// Stand-in for the Epic Online Services C# SDK (no package registry serves it): Epic.OnlineServices.Utf8String, the SDK's text type.
// Here it simply carries a .NET string; it converts to and from string and compares by its text.
namespace Epic.OnlineServices
{
    public sealed class Utf8String
    {
        private readonly string _string;

        public Utf8String(string value)
        {
            _string = value;
        }

        public static implicit operator Utf8String(string value)
        {
            return value == null ? null : new Utf8String(value);
        }

        public static implicit operator string(Utf8String value)
        {
            return value?._string;
        }

        public static bool operator ==(Utf8String left, Utf8String right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(Utf8String left, Utf8String right)
        {
            return !Equals(left, right);
        }

        public override bool Equals(object obj)
        {
            return obj is Utf8String other && other._string == _string;
        }

        public override int GetHashCode()
        {
            return _string?.GetHashCode() ?? 0;
        }

        public override string ToString()
        {
            return _string;
        }
    }
}
