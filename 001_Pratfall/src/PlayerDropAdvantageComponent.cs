/*
 * Every five seconds on the instance with network authority, it ranks the local player's Y against
 * the other living players and stores the result as a drop type in a network-registered integer,
 * which any instance reads through DropType. The result is Normal in speedrun mode, with one
 * player, or when no other living player exists. It is Disadvantage when no other living player
 * has a smaller Y and the nearest is farther than DisadvantageDistance, and Advantage likewise for
 * the largest Y. A static helper returns the smallest living-player Y.
 */
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
[RequireComponent<NetworkComponent>]
public partial class PlayerDropAdvantageComponent : Node, IComponent
{
	[Export] public float AdvantageDistance = 70;

	[Export] public float DisadvantageDistance = 70;
    
    private NetworkVarInt _currentAdvantage = new(0);
    public DropType DropType => (DropType)_currentAdvantage.Value;
    
    private double _currentTimer = 0;

    public void OnReady()
    {
	    // Registering the variable with the reliable send option is what carries the authority's
	    // writes to other peers.
	    Entity.NetworkComponent.RegisterVar(_currentAdvantage, NetworkMessageSendOption.Reliable);
    }

    public void OnUpdate(double delta)
    {
	    if (Entity.NetworkComponent.HasAuthority())
	    {
		    _currentTimer += delta;
		    // The timer resets to zero rather than subtracting 5, so any overshoot is dropped and
		    // each interval runs slightly over five seconds.
		    if (_currentTimer > 5)
		    {
			    _currentTimer = 0;

			    _currentAdvantage.Value = (int)GetCurrentAdvantage();
		    }
	    }
    }
    
    private DropType GetCurrentAdvantage()
    {
	    if (GameModeManager.Instance.IsValid())
	    {
		    var gamemode = GameModeManager.Instance.GetCurrentMode();
		    if (gamemode.IsValid() && gamemode.ModeType == GameModeType.Speedrun)
		    {
			    return DropType.Normal;
		    }
	    }
	    var players = PlayerManager.Instance.GetAllPlayer();
	    if (players.Count == 1)
	    {
		    return DropType.Normal;
	    }
	    else
	    {
		    var nonDeadCount = 0;
		    foreach (var player in players)
		    {
			    // The local player and dead players are skipped.
			    if (player != Player.LocalPlayer && !player.DeathComponent.IsDead())
			    {
				    nonDeadCount++;
			    }
		    }
		    if (nonDeadCount == 0)
		    {
			    return DropType.Normal;
		    }
		    else
		    {
			    // Both flags start true and only a strictly smaller or larger Y clears them, so
			    // players at the same Y leave both set.
			    var isLocalLowest = true;
			    var isLocalHighest = true;
			    foreach (var player in players)
			    {
				    if (player != Player.LocalPlayer && !player.DeathComponent.IsDead())
				    { 
					    if (player.GlobalPosition.Y < Player.LocalPlayer.GlobalPosition.Y)
					    {
						    isLocalLowest = false;
					    }
					    if (player.GlobalPosition.Y > Player.LocalPlayer.GlobalPosition.Y)
					    {
						    isLocalHighest = false;
					    }
				    }
			    }
			    // calculate closest dist between players
			    var closestDist = float.MaxValue;
			    foreach (var player in players)
			    {
				    if (player != Player.LocalPlayer && !player.DeathComponent.IsDead())
				    { 
						var dist = Mathf.Abs(player.GlobalPosition.Y - Player.LocalPlayer.GlobalPosition.Y);
					    if (dist < closestDist)
					    {
						    closestDist = dist;
					    }
				    }
			    }
			    // Example: local Y 100, others at 200 and 250; no Y is smaller, nearest gap is 100
			    // > 70, so Disadvantage. Checked before Advantage.
			    if (isLocalLowest && closestDist > DisadvantageDistance)
			    {
				    return DropType.Disadvantage;
			    } else if (isLocalHighest && closestDist > AdvantageDistance)
			    {
				    return DropType.Advantage;
			    }
			    return DropType.Normal;
		    }
	    }
    }

    public static float GetLowestNonDeadPlayerY()
    {
	    if (!PlayerManager.Instance.IsValid())
	    {
		    return 0;
	    }
	    var players = PlayerManager.Instance.GetAllPlayer();
	    // Starting at 0 caps the result at 0: if every living player has positive Y, or the
	    // manager is invalid, 0 is returned.
	    float lowestY = 0;
	    foreach (var player in players)
	    {
		    if (player.IsValid() && !player.DeathComponent.IsDead())
		    {
				lowestY = Mathf.Min(lowestY, player.GlobalPosition.Y);   
		    }
	    }
	    return lowestY;
    }
}
