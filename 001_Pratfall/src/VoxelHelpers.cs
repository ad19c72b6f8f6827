using Godot;

public struct SpeedrunLeaderboardUpdate
{
    public int Score;
    public bool Changed;
    public int NewGlobalRank;
    public int OldGlobalRank;

    /// <summary>
    /// Positive when the new rank number is larger than the old one.
    /// </summary>
    public int RankChange => NewGlobalRank - OldGlobalRank;
}
