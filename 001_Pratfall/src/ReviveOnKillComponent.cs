/*
 * Works as a revive device: interacting kills the entity when some player is dead, and its death
 * makes the authority revive a random dead player at RespawnPoint with NewHealth. When nobody is
 * dead, NoBodyDeadSound plays instead.
 */
using System.Collections.Generic;
using Godot;

[RequireComponent<NetworkComponent>]
[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class ReviveOnKillComponent : Node, IComponent
{
    [Export] public InteractableComponent Interactable;
    [Export] public Node3D RespawnPoint;
    [Export] public int NewHealth = 50;
    [Export] public AudioClip NoBodyDeadSound;

    public override void _EnterTree()
    {
        base._EnterTree();

        // Only the authority kills the entity; other peers just play the no-body sound locally
        // when no player is dead.
        Interactable.OnInteraction += (component, interactableComponent) =>
        {
            Node3D node3D = this.GetEntity<Node3D>();
            if (Entity.NetworkComponent.HasAuthority())
            {
                Player player = GetRandomDeadPlayer();
                if (player != null)
                {
                    Entity.DeathComponent.Kill();
                    return;
                }

                NoBodyDeadSound.Play(node3D.GlobalPosition);
            }
            else
            {
                Player player = GetRandomDeadPlayer();
                if (player == null) NoBodyDeadSound.Play(node3D.GlobalPosition);
                return;
            }
        };

        // Reaching zero hit points only plays the sound when nobody is dead; reviving is left to
        // the death handler.
        Entity.HitPointsComponent.OnHitPointsChange += (health, component) =>
        {
            if (health == 0)
            {
                Node3D node3D = this.GetEntity<Node3D>();
                Player player = GetRandomDeadPlayer();
                if (player == null) NoBodyDeadSound.Play(node3D.GlobalPosition);
            }
        };

        Entity.DeathComponent.OnDeath += () =>
        {
            //Revive a Player
            if (Entity.NetworkComponent.HasAuthority())
            {
                Vector3 pos = RespawnPoint.GlobalPosition;
                int health = NewHealth;
                // Position and health are captured now, and the deferred job picks the dead player
                // when it runs, not when the entity died.
                WaitFrameJob.Create((j) => ReviveRandomPlayer(pos, health));
            }
        };
    }

    Player GetRandomDeadPlayer()
    {
        List<Player> players = new List<Player>();
        foreach (var player in PlayerManager.Instance.GetAllPlayer())
        {
            if (player.DeathComponent.IsDead())
            {
                players.Add(player);
            }
        }
        if (players.Count > 0)
        {
            // Integer RandRange includes both ends, so with 3 dead players it returns index 0, 1
            // or 2.
            return players[GD.RandRange(0, players.Count - 1)];
        }

        return null;
    }

    private bool ReviveRandomPlayer(Vector3 pos, int newHealth)
    {
        Player player = GetRandomDeadPlayer();
        if (player != null)
        {
            player.PlayerReviveComponent.RequestRevive(pos, newHealth);
            return true;
        }
        return false;
    }
}
