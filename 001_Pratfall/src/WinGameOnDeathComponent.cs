using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class WinGameOnDeathComponent : Node, IComponent
{
    /// <summary>
    /// Set while a win is in progress, so that a loss cannot override it.
    /// </summary>
    public static bool IsWinning;

    public void OnStart()
    {
        Entity.DeathComponent.OnDeath += OnDeath;
    }

    /// <summary>
    /// The win lasts until this entity is freed, at the latest with its level, so the next run
    /// starts without it.
    /// </summary>
    public void OnDestroy()
    {
        Entity.DeathComponent.OnDeath -= OnDeath;
        IsWinning = false;
    }

    /// <summary>
    /// OnDeath fires on every peer, so each one stops watching for a loss, but only the host ends
    /// the run; TriggerGameOverFromOutside shows the win there and sends it to the other peers.
    /// </summary>
    private void OnDeath()
    {
        IsWinning = true;

        GameOverOnAllPlayersDeadComponent gameOver = WorldEntity.Instance.GameOverOnAllPlayersDeadComponent;
        if (gameOver.Entity.NetworkComponent.HasAuthority())
        {
            gameOver.TriggerGameOverFromOutside(true);
        }
    }
}
