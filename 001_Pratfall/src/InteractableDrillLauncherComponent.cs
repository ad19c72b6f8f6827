/*
 * Drives a held drill launcher. On primary action it plays a shot sound, or an empty sound once
 * fired, and only the authority peer spawns a networked drill prefab at the holder's transform. A
 * replicated fired flag hides the drill head and disables its collider. With infinite ammo the
 * flag is never set; a cooldown throttles shots instead.
 */
using Godot;
using Image = Godot.Image;


[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
[RequireComponent<NetworkComponent>]
public partial class InteractableDrillLauncherComponent : Node, IComponent
{
    [Export] public InteractableComponent Interactable;
    [Export] public AudioClip ShootAudio;
    [Export] public AudioClip EmptyAudio;

    [Export] public PackedScene DrillScene;
    [Export] public float InfiniteAmmoCooldown = 0.5f;
    [Export] public Node3D DrillHead;
    [Export] public CollisionShape3D DrillHeadCollider;
    
    /// <summary>
    /// Starts false, so the launcher begins loaded.
    /// </summary>
    private NetworkVarBool _isFired = new NetworkVarBool(false);

    private double _lastShootTime;
    
    public void OnReady()
    {
        Entity.NetworkComponent.RegisterVar(_isFired, NetworkMessageSendOption.Reliable);
        // Runs on each peer when the replicated value changes, keeping the visible head and its
        // collision in step with the fired state.
        _isFired.OnValueChanged += b =>
        {
            DrillHead.Visible = !b;
            DrillHeadCollider.Disabled = b;
        };
    }

    public void OnStart()
    {
        Interactable.OnPrimaryAction += (_, _) =>
        {
            bool hasInfiniteAmmo = CustomGameManager.GetGameSettings(CustomGameSettings.InfiniteAmmo, false);
            // Ticks are milliseconds, so the seconds setting is scaled; e.g. 0.5 gives a 500 ms
            // gap between shots.
            if (hasInfiniteAmmo && Time.GetTicksMsec() - _lastShootTime < InfiniteAmmoCooldown * 1000)
                return;

            var node3d = this.GetEntity<RigidBody3D>();
            if (!_isFired)
            {
                ShootAudio.Play(node3d.GlobalPosition);
                if (Entity.NetworkComponent.HasAuthority())
                {
                    // Only set on the authority peer, so the cooldown check elsewhere compares
                    // against zero.
                    _lastShootTime = Time.GetTicksMsec();
                    Shoot();
                }
            }
            else
            {
                EmptyAudio.Play(node3d.GlobalPosition);
            }
        };
    }

    private void Shoot()
    {
        bool hasInfiniteAmmo = CustomGameManager.GetGameSettings(CustomGameSettings.InfiniteAmmo, false);
        if (!hasInfiniteAmmo)
            _isFired.Value = true;
        var holder = Interactable.CurrentInteractableHolder.HoldTransform;
        var origin = holder.GlobalPosition;
        // The holder's local Z axis is the firing direction.
        var direction = holder.GlobalBasis.Z;
        var spawnResult = Network.ComponentManager.SpawnNetworkPrefab(DrillScene);
        var drill = spawnResult.RootNode as Node3D;
        drill.GlobalPosition = origin;
        // Ensure the drill's Z-axis is aligned with the direction
        drill.LookAtSafe(origin - direction, Vector3.Up);
    }
}
