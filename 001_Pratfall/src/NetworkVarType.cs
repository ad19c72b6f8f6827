using System.Diagnostics.CodeAnalysis;

/// <summary>
/// One-byte tag for each synchronized value kind; 0–28 run without gaps.
/// </summary>
[SuppressMessage("ReSharper", "InconsistentNaming")]
public enum NetworkVarType : byte {
	Bool                        = 0,
	Byte                        = 1,
	Short                       = 2,
	UShort                      = 3,
	Int                         = 4,
	UInt                        = 5,
	Half                        = 6,
	Float                       = 7,
	Double                      = 8,
	String                      = 9,
	Vector2                     = 10,
	Vector3                     = 11,
	Vector2I                    = 12,
	Vector3I                    = 13,
	Half2                       = 14,
	Half3                       = 15,
	Quaternion                  = 16,
	QuaternionCompressed        = 17,
	NetworkId                   = 18,
	NetworkComponent            = 19,
	Node                        = 20,
	OwnerIndex                  = 21,
	PositionCompressed          = 22,
	VelocityCompressed          = 23,
	AngularVelocityCompressed   = 24,
	ULong                       = 25,
	ByteArray                   = 26,
	/// <summary>
	/// Transform3D follows Struct and is the highest defined kind; new kinds would follow it.
	/// </summary>
	Struct                      = 27,
	Transform3D                 = 28,
	
	/// <summary>
	/// Unknown takes 255, the byte maximum, well clear of the defined kinds.
	/// </summary>
	Unknown                     = 255,
}
