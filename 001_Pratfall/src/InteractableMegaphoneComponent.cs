/*
 * Drives a held megaphone through a replicated on/off value. The side with authority over this
 * entity sets the value true on pickup or enable, and false on drop or disable. When the value
 * changes, the megaphone voice effect is switched on the holder. This only happens where this side
 * also has authority over that player, and the player is remembered so the effect can be cleared
 * on drop or destruction. Each frame, an indicator material is recoloured whenever the holder
 * starts or stops producing voice data.
 */
using Godot;

[GlobalClass]
[RequireComponent<NetworkComponent>]
public partial class InteractableMegaphoneComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public InteractableComponent Interactable;
    [Export] public MeshInstance3D IndicatorMesh;
    [Export] public Color IndicatorColorActive = Colors.Red;
    [Export] public Color IndicatorColorInactive = Colors.Gray;

    private Player _lastAffectedPlayer = null;
    private StandardMaterial3D _indicatorMaterial;
    private bool _isIndicating;
    private NetworkVarBool _isActive = new NetworkVarBool(false);

    private IEntity __internalEntity;

    public void OnReady()
    {
        // The material is duplicated and set as a surface override, so recolouring it leaves any
        // other mesh sharing the original material unchanged.
        _indicatorMaterial = (StandardMaterial3D)IndicatorMesh.GetActiveMaterial(0).Duplicate();
        IndicatorMesh.SetSurfaceOverrideMaterial(0, _indicatorMaterial);
        Entity.NetworkComponent.RegisterVar(_isActive, NetworkMessageSendOption.Reliable);
        _isActive.OnValueChanged += b =>
        {
            // This runs on every peer, but the effect is applied only where this side holds
            // authority over both the megaphone and its current holder.
            if (this.IsValid() &&
                Entity.NetworkComponent.HasAuthority() &&
                Interactable.CurrentInteractableHolder.IsValid())
            {
                var player = Interactable.CurrentInteractableHolder.GetEntity<Player>();
                if (player.NetworkComponent.HasAuthority())
                {
                    // True applies the effect and remembers the player so it can be undone later.
                    // False removes it and forgets the player.
                    if (b)
                    {
                        SetAudioEffect(player, true);
                        _lastAffectedPlayer = player;
                    }
                    else
                    {
                        SetAudioEffect(player, false);
                        _lastAffectedPlayer = null;
                    }
                }

            }
        };
        Interactable.OnPickedUp += (component, holderComponent) =>
        {
            if (Entity.NetworkComponent.HasAuthority())
            {
                _isActive.Value = true;
            }
        };
        Interactable.OnEnabled += (component, holderComponent) =>
        {
            if (Entity.NetworkComponent.HasAuthority())
            {
                _isActive.Value = true;
            }
        };
        Interactable.OnDropped += (component, holderComponent, arg3) =>
        {
            if (Entity.NetworkComponent.HasAuthority())
            {
                _isActive.Value = false;
            }
            // This runs on every peer, not only the authority, and undoes any effect this peer
            // applied to the last holder.
            ClearAudioEffect();
        };
        Interactable.OnDisabled += (component, holderComponent) =>
        {
            if (Entity.NetworkComponent.HasAuthority())
            {
                _isActive.Value = false;
            }
        };
    }

    private void ClearAudioEffect()
    {
        // There is nothing to clear when no player was affected or that player is no longer valid.
        if (_lastAffectedPlayer.IsValid())
        {
            SetAudioEffect(_lastAffectedPlayer, false);
            _lastAffectedPlayer = null;
        }
    }

    private void SetAudioEffect(Player player, bool enabled)
    {
        // Every link is checked in turn, so a freed or partly set up player is skipped without
        // error.
        if (player.IsValid() &&
            player.NetworkComponent.IsValid() &&
            player.NetworkVoicePlayerComponent.IsValid() &&
            player.NetworkComponent.HasAuthority())
        {
            player.NetworkVoicePlayerComponent.SetMegaphoneActive(enabled);
        }
    }

    public void OnUpdate(double delta)
    {
        var isIndicating = false;
        if (Interactable.CurrentInteractableHolder.IsValid())
        {
            var player = Interactable.CurrentInteractableHolder.GetEntity<Player>();
            if (player.IsValid() && player.NetworkVoicePlayerComponent.HasVoiceData)
            {
                isIndicating = true;
            }
        }

        // The colour is written only when the state flips, not on every frame.
        if (_isIndicating != isIndicating)
        {
            _isIndicating = isIndicating;
            _indicatorMaterial.AlbedoColor = isIndicating ? IndicatorColorActive : IndicatorColorInactive;
        }
    }
    /// <summary>
    /// Removes the effect if the megaphone is destroyed while still held.
    /// </summary>
    public void OnDestroy()
    {
        ClearAudioEffect();
    }
}
