/*
 * Switches a player between normal play and spectating when it dies or resurrects. Death also
 * raises a gameplay stat event, and the authority peer sends a depth analytics event. On the
 * authority peer, SetSpectate drives the HUD and, in the callbacks passed to SetSpectatorMode,
 * spawns or frees a networked spectator camera. Other peers only toggle the ghost visual, and
 * every peer toggles the spotlight. OnUpdate unlocks spectating other players once the body has
 * been nearly still long enough while the camera exists.
 */
using Godot;

[RequireComponent<NetworkComponent>]
[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class PlayerSpectateOnDeathComponent : Node, IComponent, ILifecycleHandler
{
    [Export]
    public PackedScene SpectatorCameraPrefab;

    [Export]
    public Node3D GhostVisual;

    [Export]
    public float DurationToBeStillUntilSpectate = 1;

    [Export]
    public Node3D Spotlight;

    private SpectatorCamera _spectatorCamera;
    /// <summary>
    /// Also used as the spectating state: a valid camera means this player is spectating.
    /// </summary>
    public SpectatorCamera SpectatorCamera => _spectatorCamera;

    private float _durationStill;

    #region Lifecycle

    public void OnReady()
    {
        Entity.DeathComponent.OnDeath += () =>
        {
            SetSpectate(true);

            GameEventBus.Instance.SendEvent(GameplayTags.Stats_Gameplay_Player_Death, new GameEvent<IEntity>(Entity));

            if (Entity.NetworkComponent.HasAuthority())
            {
                Analytics.Track("Death:Depth", new AnalyticsDepthData(
                    (int)Entity.DepthScoreComponent.MaxDepth,
                    PlayerManager.Instance.GetAllPlayer().Count,
                    GameController.Instance.SessionId_Gameplay,
                    GameController.Instance.SessionId_Run,
                    GameModeManager.Instance.GetCurrentModeIndex()));
            }
        };

        Entity.DeathComponent.OnResurrect += () =>
        {
            SetSpectate(false);

            if (Entity.NetworkComponent.IsValid() && Entity.ChunkLoaderComponent.IsValid())
            {
                Entity.ChunkLoaderComponent.SetVisuallyLoadMesh(true);
            }
        };
    }

    /// <summary>
    /// Toggles spectating based on whether a camera exists, and blocks or restores movement and
    /// rotation input to match.
    /// </summary>
    [DebugAction("Player")]
    private void EnableSpectate()
    {
        if (_spectatorCamera.IsValid())
        {
            SetSpectate(false);

            Entity.FirstPersonMovementComponent.ProcessMovementInput = true;
            Entity.FirstPersonMovementComponent.ProcessRotationInput = true;
        }
        else
        {
            SetSpectate(true);

            Entity.FirstPersonMovementComponent.ProcessMovementInput = false;
            Entity.FirstPersonMovementComponent.ProcessRotationInput = false;
        }
    }

    public void OnUpdate(double delta)
    {
        // With one or fewer lobby members there is no one else to spectate, so still time is not
        // tracked.
        if (Network.LobbyManager.LobbyMembers.Count <= 1)
        {
            return;
        }
        
        if (_spectatorCamera.IsValid())
        {
            var rb = GetEntity<RigidBody3D>();
            // Speed below 0.1 (0.01 squared) counts as still.
            if (rb.LinearVelocity.LengthSquared() < 0.01f)
            {
                // Still time is only reset when no camera exists, so moving while spectating does
                // not restart the count.
                _durationStill += (float)delta;
                // The flag check makes the unlock and prompt display happen once per camera.
                if (_durationStill >= DurationToBeStillUntilSpectate && _spectatorCamera.IsValid() &&
                    !_spectatorCamera.AllowedToSpectateOtherPlayers)
                {
                    _spectatorCamera.AllowedToSpectateOtherPlayers = true;
                    PlayerHudController.Instance.SetSpectatorButtonPromptsVisible(true);
                }
            }
        }
        else
        {
            _durationStill = 0;
        }
    }

    #endregion

    public void SetSpectate(bool spectate)
    {
        // Remote peers see the dead player as a ghost.
        if (!Entity.NetworkComponent.HasAuthority())
        {
            GhostVisual.Visible = spectate;
        }

        Spotlight.Visible = spectate;

        if (Entity.NetworkComponent.HasAuthority())
        {
            if (spectate)
            {
                PlayerHudController.Instance.SetSpectatorButtonPromptsVisible(false);
                // The camera is spawned inside the HUD callback, and only if none already exists.
                PlayerHudController.Instance.SetSpectatorMode(true, () =>
                {
                    if (Entity is Player playerEnt)
                    {
                        playerEnt.SetNodesHiddenLocally(false);
                    }

                    if (!_spectatorCamera.IsValid())
                    {
                        var spectatorCam = Network.ComponentManager.SpawnNetworkPrefab(SpectatorCameraPrefab);
                        _spectatorCamera = spectatorCam.RootNode as SpectatorCamera;
                        if (_spectatorCamera.IsValid())
                        {
                            // Links the camera to this player before it starts following the
                            // ragdoll.
                            _spectatorCamera.OwningPlayerNetworkCmp.Value = Entity.NetworkComponent;
                            _spectatorCamera.Spectate(Entity.RagdollComponent.RagdollRoot);
                        }
                    }
                });
            }
            else
            {
                PlayerHudController.Instance.SetSpectatorMode(false, () =>
                {
                    if (Entity is Player playerEnt)
                    {
                        playerEnt.SetNodesHiddenLocally(true);
                    }

                    if (_spectatorCamera.IsValid())
                    {
                        // The camera is queued for freeing and the reference cleared, so the next
                        // spectate spawns a fresh one.
                        _spectatorCamera.QueueFree();
                        _spectatorCamera = null;
                    }

                    PlayerHudController.Instance.SetSpectatorButtonPromptsVisible(false);
                });
            }
        }
    }

    public override void _Notification(int what)
    {
        ProcessNotification(what);
    }
}
