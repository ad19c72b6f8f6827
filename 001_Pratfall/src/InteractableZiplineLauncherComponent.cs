/*
 * A held launcher that fires ziplines: when its interactable's primary action fires, it casts a
 * ray from the holder's hold transform, and the network authority spawns a zipline prefab running
 * from LineOrigin to the hit point. The ammo count is a reliably synced network integer, and its
 * change handler updates the label, the ammo visuals and the collider. OnReady registers that
 * value and hooks the handler, and OnStart then sets the starting ammo and subscribes to the
 * action. With the infinite-ammo setting on, a cooldown limits firing instead of ammo.
 */
using Godot;

[RequireComponent<NetworkComponent>]
[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class InteractableZiplineLauncherComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public InteractableComponent Interactable;
    [Export] public int Ammo = 1;
    [Export] public Label3D AmmoLabel;
    [Export] public AudioClip ShootAudio;
    [Export] public AudioClip EmptyAudio;
    [Export] public AudioClip NoTargetAudio;
    [Export] public PackedScene ZiplineScene;
    [Export] public Node3D LineOrigin;
    [Export] public Node3D AmmoVisuals;
    [Export] public CollisionShape3D AmmoCollider;
    [Export] public float InfiniteAmmoCooldown = 0.5f;
    /// <summary>
    /// Tick time in milliseconds of the last successful shot. It starts at 0, so the first shot
    /// always passes the cooldown. Only the authority updates it.
    /// </summary>
    private double _lastShootTime;
    private IEntity __internalEntity;

    /// <summary>
    /// Synced ammo count. It stays 0 until the authority copies Ammo into it in OnStart.
    /// </summary>
    private NetworkVarInt _currentAmmo = new(0);

    public void OnReady()
    {
        Entity.NetworkComponent.RegisterVar(_currentAmmo, NetworkMessageSendOption.Reliable);

        // Any count of 0 or less hides the ammo mesh and disables its collider, while the label
        // shows the raw number.
        _currentAmmo.OnValueChanged += (newValue) =>
        {
            AmmoLabel.Text = $"{newValue}";
            AmmoVisuals.Visible = newValue > 0;
            AmmoCollider.Disabled = newValue <= 0;
        };
    }

    public void OnStart()
    {
        if (Entity.NetworkComponent.HasAuthority())
        {
            _currentAmmo.Value = Ammo;
        }

        Interactable.OnPrimaryAction += (component, interactableComponent) =>
        {
            bool infiniteAmmo = CustomGameManager.GetGameSettings<bool>(CustomGameSettings.InfiniteAmmo);
            if (infiniteAmmo)
            {
                // Compares milliseconds. With the default cooldown of 0.5, a press 300 ms after
                // the last shot is ignored because 300 < 500.
                if (Time.GetTicksMsec() - _lastShootTime < InfiniteAmmoCooldown * 1000.0f) return;
            }

            var entity = this.GetEntity<RigidBody3D>();
            if (_currentAmmo.Value > 0)
            {
                // This hit only chooses which sound plays. Shoot casts the ray again, and the
                // spawned zipline uses that second hit.
                if (RaycastTarget(out var pos))
                {
                    ShootAudio.Play(entity.GlobalPosition);
                    if (Entity.NetworkComponent.HasAuthority())
                    {
                        bool success = Shoot();
                        if (success)
                        {
                            _lastShootTime = Time.GetTicksMsec();
                            // with infinite ammo only the cooldown applies, otherwise a shot uses up ammo
                            if(!infiniteAmmo)
                                _currentAmmo.Value--;
                        }
                    }
                }
                else
                {
                    // The no-target sound is gated on authority, unlike the shoot and empty
                    // sounds.
                    if (Entity.NetworkComponent.HasAuthority())
                    {
                        NoTargetAudio.Play(entity.GlobalPosition);
                    }
                }
            }
            else
            {
                EmptyAudio.Play(entity.GlobalPosition);
            }
        };
    }

    private bool RaycastTarget(out Vector3 pos)
    {
        pos = Vector3.Zero;

        var entity = this.GetEntity<RigidBody3D>();
        // With no valid holder there is nothing to aim from, so the result is false and pos stays
        // zero.
        if (!entity.IsValid() || !Interactable.IsValid() || !Interactable.CurrentInteractableHolder.IsValid()) return false;

        Interactable.CurrentInteractableHolder.GetEntity<RigidBody3DEntity>();
        Node3D holderTransform = Interactable.CurrentInteractableHolder.HoldTransform;
        var from = holderTransform.GlobalPosition;
        var forwardVector = holderTransform.GlobalBasis.Z;
        // The ray covers 100 units along the hold transform's basis Z. For example, from (0,1,0)
        // with Z = (0,0,1) it ends at (0,1,100).
        var to = from + forwardVector * 100.0f;

        if (PhysicsHelper.RaycastGround(entity.GetWorld3D().DirectSpaceState, from, to, out var hitPos, out var _, out var _))
        {
            pos = hitPos;
            return true;
        }
        return false;
    }

    private bool Shoot()
    {
        bool success = RaycastTarget(out var pos);
        if (success)
        {
            // The spawned root is cast to IEntity, and its synced endpoints are set from
            // LineOrigin's current position to the hit point.
            var zipline = Network.ComponentManager.SpawnNetworkPrefab(ZiplineScene).RootNode as IEntity;
            zipline.ZiplineComponent.StartPosition.Value = LineOrigin.GlobalPosition;
            zipline.ZiplineComponent.EndPosition.Value = pos;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Routes Godot notifications through ProcessNotification below into LifecycleHelper.
    /// </summary>
    public override void _Notification(int what) => this.ProcessNotification(what);

    public IEntity Entity { get => EcsHelper.GetEntityRef(ref __internalEntity, this); }
    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
    public ComponentType GetComponentType() => ComponentType.InteractableZiplineLauncherComponent;
    public void RegisterComponent() => EcsHelper.RegisterComponent<InteractableZiplineLauncherComponent>(this);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
}
