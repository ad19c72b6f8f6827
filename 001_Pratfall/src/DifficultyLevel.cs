/// <summary>
/// Stores all the difficulty levels for anything that uses this enum.
/// </summary>
public enum DifficultyLevel
{   
    /// <summary>
    /// Numeric order is not name order: Peaceful (1) comes right after Easy (0).
    /// </summary>
    Easy = 0,
    Peaceful = 1,
    Normal = 2,
    Difficulty1 = 3,
    Difficulty2 = 4,
    Difficulty3 = 5,
    Difficulty4 = 6,
    Difficulty5 = 7,
    Difficulty6 = 8,
    Difficulty7 = 9,
}
