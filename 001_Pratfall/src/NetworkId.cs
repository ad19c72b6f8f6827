/*
 * Wraps a 32-bit network id. The top bit marks a scene object, and zero is the only invalid value.
 * Any other id is a runtime id, which packs an owner index into bits 23 to 30 and a sequence into
 * bits 0 to 22. The static factory and query methods encode and decode these parts, and the
 * implicit conversions let the struct pass as a plain uint and back.
 */
using System.Text.Json.Serialization;

public struct NetworkId
{
    public uint Id;

    /// <summary>
    /// The zero id. IsValid compares against it, and it counts as neither a scene id nor a runtime
    /// id.
    /// </summary>
    public static readonly NetworkId Invalid = new(0);
    public const uint SceneObjectMask = 0x80000000;
    public const uint SceneObjectValueMask = 0x7fffffff;
    public const int RuntimeOwnerShift = 23;
    public const uint RuntimeOwnerMask = 0x7f800000;
    /// <summary>
    /// Evaluates to 0x007fffff, the low 23 bits, so a runtime sequence runs from 1 to 8388607.
    /// </summary>
    public const uint RuntimeSequenceMask = SceneObjectValueMask & ~RuntimeOwnerMask;
    public const uint MaxRuntimeOwnerId = 254;
    public const uint MaxRuntimeSequence = RuntimeSequenceMask;

    public NetworkId(uint id = 0)
    {
        Id = id;
    }

    /// <summary>
    /// Gets the <see cref="NetworkComponent"/>
    /// </summary>
    [JsonIgnore]
    public NetworkComponent NetworkComponent
    {
        get => Network.ComponentManager.GetNetworkComponent(this);
        // Stores the component's id through the implicit uint conversion, or zero when the
        // component is null.
        set => Id = value?.NetworkId ?? Invalid;
    }

    public static NetworkId CreateRuntimeNetworkId(byte ownerId, uint sequence)
    {
        // Both parts must be nonzero and within their maximums, otherwise Invalid is returned.
        if (ownerId is 0 || ownerId > MaxRuntimeOwnerId)
        {
            return Invalid;
        }

        if (sequence is 0 || sequence > MaxRuntimeSequence)
        {
            return Invalid;
        }

        // Example: owner 3 and sequence 5 give (3 << 23) | 5 = 0x01800005, which is 25165829.
        var id = ((uint)ownerId << RuntimeOwnerShift) | sequence;
        return IsSceneNetworkId(id) ? Invalid : new NetworkId(id);
    }

    public static NetworkId CreateSceneNetworkId(uint stableValue)
    {
        // Only the low 31 bits of the input are kept, and a zero result becomes 1. So 0x80000000
        // in gives 0x80000001 out, while 5 gives 0x80000005.
        var sceneValue = stableValue & SceneObjectValueMask;
        if (sceneValue == 0)
        {
            sceneValue = 1;
        }

        return new NetworkId(SceneObjectMask | sceneValue);
    }

    public static bool IsSceneNetworkId(uint id)
    {
        return (id & SceneObjectMask) != 0;
    }

    public static bool IsRuntimeNetworkId(uint id)
    {
        return id != 0 && !IsSceneNetworkId(id);
    }

    public static byte GetRuntimeOwnerId(uint id)
    {
        // Masks bits 23 to 30 and shifts them down, so 0x01800005 yields 3. Scene ids and zero
        // yield 0.
        return IsRuntimeNetworkId(id)
            ? (byte)((id & RuntimeOwnerMask) >> RuntimeOwnerShift)
            : (byte)0;
    }

    public static uint GetRuntimeSequence(uint id)
    {
        return IsRuntimeNetworkId(id) ? id & RuntimeSequenceMask : 0;
    }

    /// <summary>
    /// Returns if the id is valid
    /// </summary>
    /// <returns>true, if valid, otherwise false</returns>
    public bool IsValid()
    {
        return Id != Invalid.Id;
    }

    public bool IsScene()
    {
        return IsSceneNetworkId(Id);
    }

    public bool IsRuntime()
    {
        return IsRuntimeNetworkId(Id);
    }

    /// <summary>
    /// Equality, Equals and GetHashCode all use Id alone.
    /// </summary>
    public static bool operator ==(NetworkId left, NetworkId right)
    {
        return left.Id == right.Id;
    }

    public static bool operator !=(NetworkId left, NetworkId right)
    {
        return !(left == right);
    }

    public override bool Equals(object obj)
    {
        return obj is NetworkId networkId && this == networkId;
    }

    public override int GetHashCode()
    {
        return Id.GetHashCode();
    }

    /// <summary>
    /// Converts the id to a string
    /// </summary>
    public override string ToString()
    {
        return Id.ToString();
    }

    /// <summary>
    /// Converts an uint to a NetworkId
    /// </summary>
    public static implicit operator NetworkId(uint value)
    {
        return new NetworkId(value);
    }

    /// <summary>
    /// Converts the id to an uint value
    /// </summary>
    public static implicit operator uint(NetworkId networkId)
    {
        return networkId.Id;
    }
}
