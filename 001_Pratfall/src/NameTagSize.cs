/// <summary>
/// Name tag size, with None first, then Small, Medium and Large.
/// </summary>
public enum NameTagSize {
	None,
	Small,
	Medium,
	Large
}
