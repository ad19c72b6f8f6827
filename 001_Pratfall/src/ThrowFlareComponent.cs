/*
 * Lets the player throw flares tinted in their own color, from a small supply that refills over
 * time. OnStart fills the supply and gives the component its own copy of the flare material. It
 * keeps that copy in the player's color through the player's color-change event. On the peer with
 * network authority, OnUpdate refills the supply and turns the throw action into DoThrowFlare.
 * DoThrowFlare empties the hand slot and hands off to ThrowFlare, which spawns a networked flare
 * at the hold point, sets its owner, throws it with spin and sends a stats event.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Godot;
using Godot.Bridge;
using Godot.Collections;

[RequireComponent<NetworkComponent>]
[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
[ScriptPath("res://scripts/gameplay/components/ThrowFlareComponent.cs")]
public partial class ThrowFlareComponent : Node, IComponent
{
    [Export]
    public PackedScene FlareScene;
    [Export]
    public int MaxFlares = 3;
    [Export]
    public float FlareRecoverySeconds = 3;

    [Export]
    public float ThrowStrength = 10;
    [Export]
    public float TorqueStrength = 0.1f;

    [Export]
    public AudioClip NoFlareSound;
    [Export]
    public AudioClip ThrowSound;

    [Export]
    public Material FlareMaterial;

    public int CurrentFlares => _currentFlares;

    public float CurrentFlareRecoveryTime => _flareRecoveryTimer;

    public Material CurrentFlareMaterial => _instantiatedFlareMaterial;

    private int _currentFlares = 0;
    private float _flareRecoveryTimer = 0;
    private BaseMaterial3D _instantiatedFlareMaterial;

    public void OnStart()
    {
        _currentFlares = MaxFlares;

        // The flare material is duplicated so recoloring changes only this component's copy and
        // not the shared FlareMaterial resource; the cast requires FlareMaterial to be a
        // BaseMaterial3D.
        _instantiatedFlareMaterial = (BaseMaterial3D)FlareMaterial.Duplicate(false);

        Player player = this.GetEntity<Player>();

        player.OnPlayerColorChanged += color =>
        {
            UpdateFlareColor(color);
        };

        // The color is also applied right away, so the material is tinted before any change event
        // arrives.
        UpdateFlareColor(player.GetColor());
    }

    private void UpdateFlareColor(Color color)
    {
        _instantiatedFlareMaterial.AlbedoColor = color;
        _instantiatedFlareMaterial.Emission = color;
    }

    public void OnUpdate(double delta)
    {
        // Only the peer with authority counts recovery time and reads throw input.
        if (!Entity.NetworkComponent.HasAuthority())
        {
            return;
        }

        // Recovery only runs below MaxFlares and adds at most one flare per frame; when the supply
        // is full the timer keeps whatever leftover it had.
        if (_currentFlares < MaxFlares)
        {
            _flareRecoveryTimer += (float)delta;
            if (_flareRecoveryTimer >= FlareRecoverySeconds)
            {
                _currentFlares++;
                // Leftover time is carried over rather than reset: with FlareRecoverySeconds 3 and
                // the timer reaching 3.2, one flare is added and 0.2 s is kept toward the next.
                _flareRecoveryTimer -= FlareRecoverySeconds;
            }
        }

        // Recovery has already run at this point, so a visible cursor blocks throwing but not
        // refilling.
        if (InputManager.IsCursorVisible)
        {
            return;
        }

        if (Input.IsActionJustPressed(InputActions.ThrowFlare))
        {
            DoThrowFlare();
        }
    }

    public void DoThrowFlare()
    {
        // A custom game setting can turn off flare throwing completely, and the hand slot is then
        // left as it is.
        if (CustomGameManager.GetGameSettings<bool>(CustomGameSettings.DisableGlowsticks))
        {
            return;
        }

        // The hand slot is emptied before the throw, even if ThrowFlare then returns early.
        Entity.PlayerHandSlotComponent.SetCurrentSlot(Entity.PlayerHandSlotComponent.EmptySlot);
        ThrowFlare();
    }

    private void ThrowFlare()
    {
        RigidBody3D body = this.GetEntity<RigidBody3D>();

        // With no valid body or a dead player, nothing happens and no sound plays.
        if (!body.IsValid() || Entity.DeathComponent.IsDead())
        {
            return;
        }

        // With an empty supply, the no-flare sound plays at the body instead and nothing spawns.
        if (_currentFlares <= 0)
        {
            if (NoFlareSound.IsValid())
            {
                NoFlareSound.Play(body.GlobalPosition);
            }
            return;
        }

        if (ThrowSound.IsValid())
        {
            ThrowSound.Play(body.GlobalPosition);
        }

        RigidBody3DEntity throwable = Network.ComponentManager.SpawnNetworkPrefab(FlareScene).RootNode as RigidBody3DEntity;

        throwable.GlobalPosition = Entity.InteractionComponent.InteractableHolder.HoldTransform.GlobalPosition;
        // The flare starts with the thrower's velocity, so the impulse below adds to the player's
        // own motion.
        throwable.LinearVelocity = body.LinearVelocity;

        // The flare ignores collisions with the thrower, so it can spawn at the hold point without
        // hitting them.
        throwable.AddCollisionExceptionWith(body);

        throwable.InteractableFlareComponent.OwnerId.Value = this.GetEntity<Player>().GetPlayerId();

        float useThrowingStrength = ThrowStrength;

        // The throw pushes along the hold transform's Z axis scaled by ThrowStrength, and the spin
        // is about its X axis scaled by TorqueStrength.
        throwable.ApplyCentralImpulseSafe(Entity.InteractionComponent.InteractableHolder.HoldTransform.GlobalBasis.Z * useThrowingStrength);
        throwable.ApplyTorqueImpulseSafe(Entity.InteractionComponent.InteractableHolder.HoldTransform.GlobalBasis.X * TorqueStrength);

        // The count drops only after a flare has actually been spawned and thrown.
        _currentFlares--;

        GameEventBus.Instance.SendEvent(GameplayTags.Stats_Gameplay_Threw_Flare, new GameEvent<IEntity>(Entity));
    }

    #region Godot

    private IEntity __internalEntity;
    /// <summary>
    /// The entity is looked up through EcsHelper, with __internalEntity passed by reference as its
    /// cache.
    /// </summary>
    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
    public T GetEntity<T>() where T : class
    {
        return EcsHelper.CastEntityTo<T>(Entity);
    }
    public ComponentType GetComponentType()
    {
        return ComponentType.ThrowFlareComponent;
    }
    public void RegisterComponent()
    {
        EcsHelper.RegisterComponent(this);
    }
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.Update;
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
    public override void _Notification(int what) => this.ProcessNotification(what);
    #endregion

}
