// Stand-in for the Epic Online Services C# SDK (no package registry serves it): Epic.OnlineServices.ProductUserId, the id of a user of the game's EOS product.
// No EOS runtime runs on this machine, so no id ever comes from a login or a lobby; FromString only wraps an id text the
// caller already holds (null for none), it has no native handle, and two ids are equal when their texts are.
using System;

namespace Epic.OnlineServices
{
    public sealed class ProductUserId
    {
        private readonly string _id;

        private ProductUserId(string id)
        {
            _id = id;
        }

        /// <summary>
        /// Native handle of the id; none exists without the EOS runtime.
        /// </summary>
        public IntPtr InnerHandle => IntPtr.Zero;

        public static ProductUserId FromString(string productUserIdString)
        {
            return string.IsNullOrEmpty(productUserIdString) ? null : new ProductUserId(productUserIdString);
        }

        public static bool operator ==(ProductUserId left, ProductUserId right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(ProductUserId left, ProductUserId right)
        {
            return !Equals(left, right);
        }

        public override bool Equals(object obj)
        {
            return obj is ProductUserId other && other._id == _id;
        }

        public override int GetHashCode()
        {
            return _id.GetHashCode();
        }

        public override string ToString()
        {
            return _id;
        }
    }
}
