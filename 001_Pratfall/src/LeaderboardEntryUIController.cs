/*
 * Fills one leaderboard row from score data and tints the row depending on whether it belongs to
 * the local player.
 */
using System;
using Godot;

[GlobalClass]
public partial class LeaderboardEntryUIController : HBoxContainer
{
    [Export] public Label RankLabel;
    [Export] public Label NameLabel;
    [Export] public Label GroupSizeLabel;
    [Export] public Label TimeLabel;
    [Export] public Color LocalPlayerColor = new Color(0.2f, 0.8f, 0.2f);
    [Export] public Color OtherPlayerColor = Colors.White;

    /// <summary>
    /// The time is in milliseconds; for example, 3723456 ms formats as "01:02:03.456". Because hh
    /// holds only the hours part, whole days are left out.
    /// </summary>
    private const string TimeFormatter = "hh\\:mm\\:ss\\.fff";
    private const string DefaultGroupSize = "1";

    public void SetData(bool isLocalPlayer, int rank, string name, int groupSize, int time)
    {
        String formattedTime = TimeSpan.FromMilliseconds(time).ToString(TimeFormatter);

        RankLabel.Text = rank.ToString();
        NameLabel.Text = name;
        // A group size of 1 shows DefaultGroupSize; any other value shows its own number.
        GroupSizeLabel.Text = (groupSize == 1) ? DefaultGroupSize : groupSize.ToString();
        TimeLabel.Text = formattedTime;

        // Modulate tints the container, so the colour also reaches every label in the row.
        if (isLocalPlayer)
            Modulate = LocalPlayerColor;
        else
            Modulate = OtherPlayerColor;

    }
}
