/*
 * Lets the player raise hands to catch falling players, and marks which distant player can be
 * caught. On the owning peer, OnUpdate merges hold and toggle input into the synced _isCatching
 * flag and casts a ray from the camera to find a player far enough away and high enough above.
 * That player's id goes into _isPromptingToJump. Change handlers on both vars drive animation,
 * audio, hand clearing and outlines on every peer. OnReady registers the vars and handlers.
 * OnStart then hooks the trigger, which resets a falling player's fall damage and broadcasts a
 * caught event.
 */
using Godot;
using System.Runtime.CompilerServices;

[RequireComponent<ContactListenerComponent>]
[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class PlayerCatchComponent : Node3D, IComponent, ILifecycleHandler
{
    [Export] public Area3D Trigger;
    [Export] public AudioClip RaiseHandAudio;
    [Export] public AudioClip LowerHandAudio;
    [Export] public AudioClip CatchAudio;

    /// <summary>
    /// X is the minimum camera-to-target distance and Y the ray length; (5, 100) ignores players
    /// within 5 units and looks 100 units ahead.
    /// </summary>
    [Export] public Vector2 OverlapCheckRange = new Vector2(5f, 100f);
    /// <summary>
    /// A target's origin must be more than this many units above the camera.
    /// </summary>
    [Export] public float OverlapCheckHeight = 4f;

    public bool IsCatching => _isCatching.Value;
    private readonly NetworkVarBool _isCatching = new NetworkVarBool();
    /// <summary>
    /// Holds the prompted target's player id, or -1 when there is none.
    /// </summary>
    private readonly NetworkVarInt _isPromptingToJump = new NetworkVarInt();

    /// <summary>
    /// Latched by the toggle action and combined with the held catch action in OnUpdate.
    /// </summary>
    private bool _catchToggle;

    public void OnReady()
    {
        Entity.NetworkComponent.RegisterVar(_isCatching, NetworkMessageSendOption.Reliable);
        Entity.NetworkComponent.RegisterVar(_isPromptingToJump, NetworkMessageSendOption.Reliable);

        // Runs on every peer when the synced flag changes, so animation and hand audio play for
        // everyone.
        _isCatching.OnValueChanged += (isCatching) =>
        {
            Entity.PlayerAnimationComponent.SetCatching(isCatching);

            var parent = GetEntity<Node3D>();
            if (isCatching)
            {
                RaiseHandAudio.Play(parent.GlobalPosition);
            }
            else
            {
                LowerHandAudio.Play(parent.GlobalPosition);
            }

            // Only the owning peer deselects the inventory slot and empties the hand when catching
            // starts.
            if (Entity.NetworkComponent.HasAuthority())
            {
                if (isCatching)
                {
                    Entity.InventoryComponent.SetCurrentSelectedSlot(-1);
                    Entity.PlayerHandSlotComponent.SetCurrentSlot(Entity.PlayerHandSlotComponent.EmptySlot);
                }
            }
        };

        _isPromptingToJump.OnValueChanged += (b) =>
        {
            // Compares against the local player's id, so only the peer whose own player is the
            // target sees this entity outlined.
            if (!Player.LocalPlayer.IsValid()) return;

            if (b == Player.LocalPlayer.GetPlayerId())
            {
                Entity.PlayerCosmeticsComponent.SetOutlineEnabled(true);
            }
            else
            {
                Entity.PlayerCosmeticsComponent.SetOutlineEnabled(false);
            }
        };

        Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
    }

    void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        if (eventId == Constants.EventIdCaughtPlayer)
        {
            // Value1 is the catcher's network id and Value2 the audio id returned by the sender's
            // CatchAudio.Play, so the clip is played with that id here.
            var eventValues = eventData.GetEvent<NetworkEvent<NetworkId, int>>();

            if (eventValues.Value1 == Entity.NetworkComponent.NetworkId)
            {
                GameEventBus.Instance.SendEvent(GameplayTags.Stats_Gameplay_Caught_Player, new GameEvent<IEntity>(Entity));
            }

            var parent = GetEntity<Node3D>();
            CatchAudio.Play(parent.GlobalPosition, eventValues.Value2);
        }
    }

    public void OnStart()
    {
        Trigger.BodyEntered += (Node3D node) =>
        {
            if (node == GetEntity<Player>()) return;

            // Uses this entity's catch state and grounded flag but the entering player's
            // authority, so the reset runs on the falling player's own peer.
            if (_isCatching.Value && Entity.FirstPersonMovementComponent.IsGrounded)
            {
                var player = node as Player;
                if (player.NetworkComponent.HasAuthority() && player.PlayerFallDamageComponent.IsFalling(0.5f))
                {
                    player.PlayerFallDamageComponent.ResetFallDamage();

                    var parent = GetEntity<Node3D>();
                    var audioId = CatchAudio.Play(parent.GlobalPosition);
                    // Sends the audio id with the event so other peers can pass it on when they
                    // play the catch sound.
                    Entity.NetworkComponent.SendEvent(Constants.EventIdCaughtPlayer, new NetworkEvent<NetworkId, int>(Entity.NetworkComponent.NetworkId, audioId), NetworkMessageSendOption.Reliable, "Constants.EventIdCaughtPlayer");

                    GameEventBus.Instance.SendEvent(GameplayTags.Stats_Gameplay_Caught_Player, new GameEvent<IEntity>(Entity));
                }
            }
        };
    }

    public void ClearCatchToggle()
    {
        _catchToggle = false;
    }

    public void OnUpdate(double delta)
    {
        var networkComponent = Entity.NetworkComponent;

        // While the cursor is shown, nothing is updated, so the catch flag, the prompt and the HUD
        // keep their last values.
        if (InputManager.IsCursorVisible) return;

        if (networkComponent.IsValid() && networkComponent.HasAuthority())
        {
            // The toggle cannot be switched on while dead.
            if (Input.IsActionJustPressed(InputActions.CatchToggle) && !Entity.DeathComponent.IsDead())
            {
                _catchToggle = !_catchToggle;
            }

            if (Entity.DeathComponent.IsDead() || Entity.PlayerUnconsciousComponent.IsUnconscious)
            {
                ClearCatchToggle();
            }

            // If the hold is released but the toggle is still set, catching continues; being dead
            // forces false whatever the input.
            _isCatching.Value = (Input.IsActionPressed(InputActions.Catch) || _catchToggle) && !Entity.DeathComponent.IsDead();

            // Selecting any slot clears the toggle, but the value written above still holds until
            // the next frame.
            if (Entity.InventoryComponent.CurrentSelectedSlot != -1)
            {
                ClearCatchToggle();
            }

            // Custom Raycast Logic--
            bool foundPlayer = false;
            var camera = Entity.FirstPersonMovementComponent.Camera;
            if (camera.IsValid())
            {
                var from = camera.GlobalPosition;
                // A Godot basis Z points backwards, so negating it gives the camera's forward
                // direction and `to` lies Y units ahead.
                var rayLength = camera.GlobalBasis.Z;
                var to = from + -rayLength * OverlapCheckRange.Y;

                Player p = null;
                if(RaycastOtherPlayers(GetWorld3D().DirectSpaceState, from, to, out var pos, out var normal, out var obj))
                {
                    var player = obj.GetParentOfType<Player>();
                    if (player.IsValid() && !player.DeathComponent.IsDead())
                    {
                        var playerPos = player.GlobalPosition;
                        var camToPlayer = playerPos - from;

                        // Ensure they are not too close
                        if (camToPlayer.LengthSquared() > OverlapCheckRange.X * OverlapCheckRange.X && camToPlayer.Y > OverlapCheckHeight)
                        {
                            foundPlayer = true;
                            p = player;
                        }
                    }
                }

                // The prompt id is set only while catching; otherwise -1 clears every peer's
                // outline.
                if (foundPlayer && _isCatching.Value)
                {
                    _isPromptingToJump.Value = p.GetPlayerId();
                }
                else
                {
                    _isPromptingToJump.Value = -1;
                }

                // The HUD prompt follows whether a target was found, whether or not catching is
                // active.
                PlayerHudController.Instance.CatchButtonPromptParent.Visible = foundPlayer;
            }
        }
    }

    /// <summary>
    /// One shared query object is reused by every call, so each field is rewritten before the ray
    /// is cast.
    /// </summary>
    static readonly PhysicsRayQueryParameters3D RaycastParams = new PhysicsRayQueryParameters3D();
    static bool RaycastOtherPlayers(PhysicsDirectSpaceState3D spaceState, Vector3 from, Vector3 to, out Vector3 pos, out Vector3 normal, out Node obj)
    {
        RaycastParams.From = from;
        RaycastParams.To = to;
        // Only areas whose layers match the 1024 mask are hit; bodies are excluded.
        RaycastParams.CollisionMask = 1024u;
        RaycastParams.CollideWithAreas = true;
        RaycastParams.CollideWithBodies = false;

        var result = spaceState.IntersectRay(RaycastParams);
        // An empty result dictionary means no hit, and the outputs fall back to zero vectors and a
        // null node.
        if (result.Count > 0)
        {
            pos = (Vector3)result[Constants.PositionVariant];
            normal = (Vector3)result[Constants.NormalVariant];
            obj = result[Constants.ColliderVariant].As<Node>();
            return true;
        }

        pos = Vector3.Zero;
        normal = Vector3.Zero;
        obj = null;
        return false;
    }

    public override void _Notification(int what) => ProcessNotification(what);

    #region Boilerplate
    private IEntity __internalEntity;
    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
    public ComponentType GetComponentType() => ComponentType.PlayerCatchComponent;
    public void RegisterComponent() => EcsHelper.RegisterComponent(this);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.Update;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
    #endregion
}
