/*
 * Drives a thrown flare's light over its lifetime and removes the flare when its time runs out.
 * Each frame, OnUpdate advances _currentTime and UpdateLight scales the light by Curve, sampled at
 * the elapsed fraction of Duration. Outside the hub, the light's energy and attenuation also grow
 * with distance from the local player. The networked OwnerId picks the mesh material from the
 * owning player's flare thrower. Sticking to a player shortens Duration, and a non-authoritative
 * peer that owns that player sends an event so the authority shortens it as well; only the
 * authority frees the flare.
 */
using Godot;

[RequireComponent<NetworkComponent>]
[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class InteractableFlareComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public bool Enabled = true;
    [Export] public float Duration = 60.0f;
    [Export] public float DurationWhenStuckToPlayer = 20.0f;
    [Export] public OmniLight3D Light = null;
    [Export] public Curve Curve = null;
    [Export] public MeshInstance3D Mesh = null;

    [Export] public bool ApplyBiomeFlareColor = true;
    [Export] public float LightEnergyMin = 1.0f;
    [Export] public float LightEnergyMax = 10.0f;
    [Export] public float LightEnergyGainPerDistance = 0.5f;
    [Export] public float LightAttenuationMin = 0.0f;
    [Export] public float LightAttenuationMax = 1.0f;
    [Export] public float LightAttenuationGainPerDistance = 0.1f;
    [Export] public float LightEnergyHub = 0.3f;
    [Export] public float LightAttenuationHub = 0.0f;

    private float _currentTime = 0;
    private float _startingEnergy = 0;

    /// <summary>
    /// Byte id of the owning player; whenever it changes, that player's current flare material is
    /// copied onto surface 0 of Mesh.
    /// </summary>
    public NetworkVarByte OwnerId = new NetworkVarByte();

    public void OnReady()
    {
        Entity.NetworkComponent.RegisterVar(OwnerId);

        OwnerId.OnValueChanged += (byte value) =>
        {
            if (!PlayerManager.Instance.IsValid()) return;

            Player player = PlayerManager.Instance.GetPlayer(value);
            if (!player.IsValid()) return;

            ThrowFlareComponent throwFlareComponent = player.ThrowFlareComponent;
            if (!throwFlareComponent.IsValid()) return;

            Mesh.SetSurfaceOverrideMaterial(0, throwFlareComponent.CurrentFlareMaterial);
        };

        // Sets the light once before the first update; _currentTime is still 0 here, so Curve is
        // sampled at 0.
        UpdateLight();
    }

    public void OnStart()
    {
        if (!Enabled) return;

        _startingEnergy = Light.LightEnergy;

        if (Entity.StickyComponent.IsValid())
        {
            Entity.StickyComponent.OnStuckToObject += (Node3D obj) =>
            {
                if (!this.IsValid()) return;

                Player stuckPlayer = obj as Player;
                if (stuckPlayer.IsValid())
                {
                    // _currentTime is not reset, so a flare already older than
                    // DurationWhenStuckToPlayer expires on the next authoritative update.
                    Duration = DurationWhenStuckToPlayer;
                    // Only a peer that owns the struck player but not the flare sends this; the
                    // flare's authority then applies the same shorter Duration in
                    // OnNetworkEventReceived.
                    if (!Entity.NetworkComponent.HasAuthority() && stuckPlayer.NetworkComponent.HasAuthority())
                    {
                        // Empty event, the flare already knows what player it was attached to
                        Entity.NetworkComponent.SendEvent(Constants.EventIdNotifyFlareStick, new NetworkEvent(), NetworkMessageSendOption.Reliable);
                    }
                }
            };
        }

        if (ApplyBiomeFlareColor && WorldEntity.Instance.IsValid())
        {
            Light.LightColor = WorldEntity.Instance.WorldEnvironmentBlendComponent.GetFlareColor();
        }

        Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
    }

    public void OnDestroy()
    {
        // Removes the handler added at the end of OnStart.
        Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
    }

    private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        if (eventId == Constants.EventIdNotifyFlareStick)
        {
            if (Entity.NetworkComponent.HasAuthority())
            {
                Duration = DurationWhenStuckToPlayer;
            }
        }
    }

    private void UpdateLight()
    {
        Node3D parent = GetEntity<Node3D>();

        if (WorldEntity.Instance.IsValid())
        {
            if (WorldEntity.Instance.IsHub)
            {
                // In the hub, distance is ignored: a fixed energy is scaled by the curve and
                // attenuation is held constant.
                Light.LightEnergy = LightEnergyHub * Curve.Sample(_currentTime / Duration);
                Light.OmniAttenuation = LightAttenuationHub;
            }
            else if (Player.LocalPlayer.IsValid())
            {
                float lightEnergyMax = LightEnergyMax;
                float lightAttenuationMax = LightAttenuationMax;
                float lightEnergyMin = LightEnergyMin;
                float lightEnergyGainPerDistance = LightEnergyGainPerDistance;
                float lightAttenuationGainPerDistance = LightAttenuationGainPerDistance;
                float lightAttenuationMin = LightAttenuationMin;
                // Under the Compatibility renderer, all six distance parameters are quartered, so
                // the whole energy and attenuation range shrinks to a quarter.
                if (GodotHelper.GetRenderer() == GodotRenderer.Compatibility)
                {
                    lightEnergyMax *= 0.25f;
                    lightAttenuationMax *= 0.25f;
                    lightEnergyMin *= 0.25f;
                    lightEnergyGainPerDistance *= 0.25f;
                    lightAttenuationGainPerDistance *= 0.25f;
                    lightAttenuationMin *= 0.25f;
                }

                float distanceToPlayer = Player.LocalPlayer.GlobalPosition.DistanceTo(parent.GlobalPosition);
                // With the default values at 12 units away, energy is 1 + 12 * 0.5 = 7, which lies
                // inside [1, 10]; attenuation is 0 + 12 * 0.1 = 1.2, which is clamped to 1. At 30
                // s of a 60 s Duration, the energy is 7 * Curve.Sample(0.5).
                float lightEnergy = lightEnergyMin + distanceToPlayer * lightEnergyGainPerDistance;
                lightEnergy = Mathf.Clamp(lightEnergy, lightEnergyMin, lightEnergyMax);
                Light.LightEnergy = lightEnergy * Curve.Sample(_currentTime / Duration);
                Light.OmniAttenuation = Mathf.Clamp(lightAttenuationMin + distanceToPlayer * lightAttenuationGainPerDistance, lightAttenuationMin, lightAttenuationMax);
            }
        }
    }

    public void OnUpdate(double delta)
    {
        if (!Enabled) return;

        Node3D parent = GetEntity<Node3D>();

        // Time advances before UpdateLight, so the curve sample for this frame already includes
        // delta.
        _currentTime += (float)delta;

        UpdateLight();

        // Every peer keeps counting, but only the peer with network authority queues the parent
        // entity for removal.
        if (_currentTime > Duration)
        {
            NetworkComponent networkComponent = Entity.NetworkComponent;
            if (networkComponent.IsValid() && networkComponent.HasAuthority())
            {
                parent.QueueFree();
            }
        }
    }

    public override void _Notification(int what) => this.ProcessNotification(what);
}
