/*
 * Holds a score result; RankChange is new minus old rank, so 10 to 7 gives -3.
 */
using Steamworks;
using Steamworks.Data;

public struct LeaderboardUpdate
{
    public int Score;
    public bool Changed;
    public int NewGlobalRank;
    public int OldGlobalRank;


    public int RankChange => NewGlobalRank - OldGlobalRank;
}
