/*
 * Plays movement sounds and places footstep decals for a first-person player entity. OnStart
 * builds a 30-node decal pool and subscribes to the movement component's OnJump event, and
 * OnDestroy releases both. Each update, while grounded with movement input, it measures travel
 * since the last footstep, then plays a step sound and places a pooled decal that returns to the
 * pool after FootStepDuration. OnJump plays the jump clip and sets _wasJumping. The update clears
 * that flag on landing and plays the landing clip.
 */
using System.Runtime.CompilerServices;
using Godot;

[RequireComponent<ContactListenerComponent>]
[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class PlayerMovementSoundComponent : Node, IComponent, ILifecycleHandler
{
    [ExportCategory("Ground Hit")]
    [Export] public AudioClip GroundHitClip;
    
    [ExportCategory("Footsteps")]
    [Export] public PackedScene FootStepDecalScene;
    /// <summary>
    /// Spacing between footsteps. It is squared before being compared with the squared travel
    /// distance.
    /// </summary>
    [Export] public float FootStepDistance = 0.1f;
    [Export] public bool EnemyDetectable = true;
    [Export] public AudioClip FootStepSoundClip;
    [Export] public float FootStepDuration = 15f;
    /// <summary>
    /// Scales the squared travel distance while sprinting. Values below 1 make sprint steps further
    /// apart.
    /// </summary>
    [Export] public float SprintMultiplier = 0.8f;

    [ExportCategory("Jump")]
    [Export] public AudioClip JumpSoundClip;
    [Export] public AudioClip LandAfterJumpSoundClip;
    
    private NodePool<Node3D> _footstepPool;
    private Vector3 _lastFootStepPosition;
    /// <summary>
    /// Set by OnJump and cleared in OnUpdate, so the landing clip plays once per jump.
    /// </summary>
    private bool _wasJumping;
    /// <summary>
    /// Flipped after every footstep so consecutive decals are mirrored.
    /// </summary>
    private bool _flipFootstepDecal;
    private IEntity __internalEntity;

    #region Initialization

    public void OnStart()
    {
        _footstepPool = new (FootStepDecalScene, 30);
        Entity.FirstPersonMovementComponent.OnJump += OnJump;
    }

    public void OnDestroy()
    {
        // The pool is destroyed only while it is still valid.
        if (_footstepPool.IsValid())
            _footstepPool.Destroy();

        Entity.FirstPersonMovementComponent.OnJump -= OnJump;
    }

    private void OnJump(bool isCayoteTime)
    {
        var node = this.GetEntity<Node3D>();
        JumpSoundClip.Play(node.GlobalPosition);
        _wasJumping = true;
    }

    #endregion
    
    #region Helpers

    private AudioClip GetGroundHitSound()
    {
        var material = Entity.FirstPersonMovementComponent.CurrentGroundMaterial;
        
        if (material is not null && material.PlayerGroundHitClip.IsValid())
            return material.PlayerGroundHitClip;
        
        return GroundHitClip;
    }
    
    private AudioClip GetRandomFootstepSound()
    {
        var material = Entity.FirstPersonMovementComponent.CurrentGroundMaterial;
        
        if (material is not null && material.PlayerFootStepSoundClip.IsValid())
            return material.PlayerFootStepSoundClip;
        
        return FootStepSoundClip;
    }

    private PackedScene GetGroundFootStepDecalScene()
    {
        var material = Entity.FirstPersonMovementComponent.CurrentGroundMaterial;
        
        if (material is not null && material.FootStepDecalScene is not null)
            return material.FootStepDecalScene;
        
        return FootStepDecalScene;
    }

    #endregion
    
    #region Footsteps

    private void PlayFootStepSound()
    {
        var rigidBodyEntity = this.GetEntity<RigidBody3DEntity>();

        // No step sound plays while the player body is frozen.
        if (Entity.FirstPersonMovementComponent.IsValid() && rigidBodyEntity.Freeze)
            return;
        
        FootStepSoundClip.Play(rigidBodyEntity.GlobalPosition);
    }

    private void SpawnFootStepDecal(bool flip)
    {
        if (!LevelManager.GetActiveWorldRoot(out var worldRoot)) return;
        
        var rigidBodyEntity = this.GetEntity<RigidBody3DEntity>();
                
        var footStep = _footstepPool.Get(worldRoot);
        footStep.GlobalPosition = rigidBodyEntity.GlobalPosition;
        // The decal faces along the body's local Z. Negating the ground-normal up vector mirrors
        // the decal for alternate feet.
        footStep.LookAtSafe(rigidBodyEntity.GlobalPosition + rigidBodyEntity.GlobalBasis.Z, rigidBodyEntity.FirstPersonMovementComponent.GroundNormal * (flip ? -1 : 1));
                
        // The decal goes back to the pool after FootStepDuration, so at any moment only decals
        // younger than that stay visible.
        WaitJob.Create(_ => {
            _footstepPool.Return(footStep);
        }, FootStepDuration);
    }

    #endregion
    
    #region Update Proxies

    public void OnUpdate(double delta)
    {
        var rigidBodyEntity = this.GetEntity<RigidBody3DEntity>();

        // The footstep check runs only while the movement component is valid, grounded and has
        // movement input.
        if (Entity.FirstPersonMovementComponent.IsValid() && Entity.FirstPersonMovementComponent.IsGrounded && Entity.FirstPersonMovementComponent.HasMovementInput())
        {
            // Squared distance avoids a square root. Example: FootStepDistance 0.1 gives a
            // threshold of 0.01. When sprinting with multiplier 0.8, the body must travel
            // √(0.01/0.8) ≈ 0.112 before the next step.
            var distance = rigidBodyEntity.GlobalPosition.DistanceSquaredTo(_lastFootStepPosition);
            if (Entity.FirstPersonMovementComponent.IsSprinting)
                distance *= SprintMultiplier;
            if (distance >= FootStepDistance * FootStepDistance)
            {
                // The position resets before the sound and decal, so the next step is measured
                // from here.
                _lastFootStepPosition = rigidBodyEntity.GlobalPosition;
            
                PlayFootStepSound();
                SpawnFootStepDecal(_flipFootstepDecal);
                
                _flipFootstepDecal = !_flipFootstepDecal;
            }
        }
        
        // Requiring zero or downward Y velocity keeps the landing clip from firing on the jump
        // frame itself, while the body is still grounded but already moving up.
        if (_wasJumping && Entity.FirstPersonMovementComponent.IsGrounded && rigidBodyEntity.LinearVelocity.Y <= 0)
        {
            _wasJumping = false;
            LandAfterJumpSoundClip.Play(rigidBodyEntity.GlobalPosition);
        }
    }

    #endregion
    
    #region Notification

    /// <summary>
    /// Forwards every engine notification to ProcessNotification, which hands it to
    /// LifecycleHelper.
    /// </summary>
    public override void _Notification(int what) => ProcessNotification(what);

    #endregion
    
    #region IComponent

    /// <summary>
    /// The entity reference is resolved through EcsHelper and cached in __internalEntity.
    /// </summary>
    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
    
    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
    public ComponentType GetComponentType() => ComponentType.PlayerMovementSoundComponent;
    public void RegisterComponent() => EcsHelper.RegisterComponent(this);

    #endregion

    #region ILifecycleHandler

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.Update;
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);

    #endregion
}
