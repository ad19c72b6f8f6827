/// <summary>
/// Exposes a string persistent id that can be read and written.
/// </summary>
public interface IPersistentId
{
	string PersistentId { get; set; }
}
