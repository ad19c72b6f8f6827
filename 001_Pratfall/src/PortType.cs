/// <summary>
/// Slot types of the noise graph's nodes. GraphEdit joins only slots of the same type, and every
/// node's slots use type 0.
/// </summary>
public enum PortType
{
	Unit = 0,
}
