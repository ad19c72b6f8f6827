/*
 * Fires a fixed number of firework projectiles once someone ignites the item with a primary
 * interaction. The authority holds the state in replicated network variables: the first
 * interaction ignites and fires one shot, then OnUpdate fires again every ShootDelay seconds until
 * ammo runs out. Change handlers on those variables drive the looping audio and particles on every
 * peer. Each shot plays its effect locally, sends a reliable event so other peers play it too, and
 * spawns a networked projectile.
 */
using Godot;

[GlobalClass, Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class InteractableFireworksComponent : Node3D, IComponent, ILifecycleHandler {
    [Export] public InteractableComponent Interactable;
    [Export] public PackedScene FireworksProjectileScene;
    [Export] public int ShootDelay = 2;
    [Export] public int Amount = 3;
    [Export] public float Power = 10f;
    [Export] public GpuParticles3D ShootParticles;
    [Export] public GpuParticles3D ActiveParticles;
    [Export] public AudioClip ShootSound;
    [Export] public AudioClip AlreadyIgnitedSound;
    [Export] public AudioStreamPlayer3D IgnitedAudio;
    [Export] public Node3D Origin;
    [Export] public Node3D CapNode;

    float _timer = 0;
    /// <summary>
    /// True while auto-firing; it is only ever set by the authority.
    /// </summary>
    NetworkVarBool _isActive = new NetworkVarBool(false);
    NetworkVarBool _isIgnited = new NetworkVarBool(false);
    NetworkVarInt _ammo = new NetworkVarInt(0);

    public void OnReady() {
        Entity.NetworkComponent.RegisterVar(_isActive, NetworkMessageSendOption.Reliable);
        Entity.NetworkComponent.RegisterVar(_isIgnited, NetworkMessageSendOption.Reliable);
        Entity.NetworkComponent.RegisterVar(_ammo, NetworkMessageSendOption.Reliable);
        _isActive.OnValueChanged += b => {
            // The IsPlaying checks keep a repeated value from restarting or re-stopping the loop.
            if (b && !IgnitedAudio.IsPlaying()) {
                IgnitedAudio.Play();
            } else if (!b && IgnitedAudio.IsPlaying()) {
                IgnitedAudio.Stop();
            }
            ActiveParticles.Emitting = b;
        };
        _ammo.OnValueChanged += i => {
            // This handler runs on every peer, so only the level authority removes the item from
            // the hub once ammo reaches zero.
            if (i == 0 && LevelManager.Instance.IsValid() && LevelManager.Instance.NetworkComponent.HasAuthority()) {
                HubItemManager.Instance.UnregisterHubItem(GetEntity<RigidBody3DEntity>());
            }
        };
    }

    public void OnStart() {
        if (Entity.NetworkComponent.HasAuthority()) {
            // Non-authority peers get this starting ammo by replication.
            _ammo.Value = Amount;
        }
        Interactable.OnPrimaryAction += (component, interactableComponent) => {
            Node3D entity = GetEntity<Node3D>();

            // _isIgnited is never reset, so ignition happens once and later presses only play this
            // sound.
            if (_isIgnited.Value) {
                AlreadyIgnitedSound.Play(entity.GlobalPosition);
            }
            else {
                if (Entity.NetworkComponent.HasAuthority()) {
                    _isIgnited.Value = true;
                    _isActive.Value = true;
                    _ammo.Value--;
                    Shoot();

                    // With Amount 3, this first shot leaves 2; later shots at 2 s and 4 s leave 0.
                    // Using <= also covers Amount 1, where ammo is already 0 here.
                    if (_ammo.Value <= 0) {
                        _isActive.Value = false;
                    }
                }
            }
        };
        Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
    }

    public void OnDestroy() {
        Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
    }

    void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData) {
        if (eventId == Constants.EventIdShootCannon) {
            ShootEffect();
        }
    }

    public void OnUpdate(double delta) {
        if (Entity.NetworkComponent.HasAuthority() && _isActive.Value) {
            _timer += (float)delta;

            if (_timer >= ShootDelay) {
                // Subtracting instead of zeroing carries the overshoot into the next interval.
                _timer -= ShootDelay;
                _ammo.Value--;
                Shoot();

                if (_ammo.Value == 0) {
                    _isActive.Value = false;
                }
            }
        }
    }

    void ShootEffect() {
        Node3D entity = GetEntity<Node3D>();

        ShootParticles.Restart();
        ShootSound.Play(entity.GlobalPosition);
        // Nothing here shows the cap again, so it stays hidden after the first shot.
        CapNode.SetVisible(false);
    }

    void Shoot() {
        ShootEffect();
        Entity.NetworkComponent.SendEvent(Constants.EventIdShootCannon, new NetworkEvent(), NetworkMessageSendOption.Reliable);
        RigidBody3DEntity instance = Network.ComponentManager.SpawnNetworkPrefab(FireworksProjectileScene).RootNode as RigidBody3DEntity;
        instance.GlobalPosition = Origin.GlobalPosition;
        instance.LookAtSafe(instance.GlobalPosition - Origin.GlobalBasis.Z, Vector3.Up);
        // Launch speed is Power along Origin's +Z axis, for example 10 units per second by
        // default.
        instance.LinearVelocity = Origin.GlobalBasis.Z * Power;
    }
}
