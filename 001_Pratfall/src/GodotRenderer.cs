/// <summary>
/// Godot rendering back ends Forward+, Mobile and Compatibility, numbered zero to two.
/// </summary>
public enum GodotRenderer
{
	ForwardPlus   = 0,
	Mobile        = 1,
	Compatibility = 2
}
