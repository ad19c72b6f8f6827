/// <summary>
/// Pairs an achievement with its unlock state, fixed once initialized.
/// </summary>
public struct AchievementStatus
{
	public Achievement Achievement { get; init; }
	public bool IsUnlocked { get; init; }

	public override string ToString()
	{
		return $"{Achievement}, IsUnlocked: {IsUnlocked}";
	}
}
