/*
 * Places and orients a foot bone on the ground beneath a reference node. A ray is cast straight
 * down from the reference node for GroundCastDistance. On a hit, the foot is moved to the hit
 * point plus FootOffset and turned to face the reference node's forward with the ground normal as
 * up. That rotation is then combined with a stored initial basis. When the ray finds no ground,
 * the foot is left unchanged. The component asks the lifecycle for per-frame updates.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Godot;
using MemoryPack;
using ImGuiNET;
using Godot.Collections;
using Array = System.Array;

[RequireComponent<PlayerAnimationComponent>]
[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class PlayerSkeletonComponent : Node3D, IComponent, ILifecycleHandler
{
    [Export]
    public Node3D LeftFootPosition;
    [Export]
    public Node3D LeftFoot;
    [Export]
    public Node3D RightFootPosition;
    [Export]
    public Node3D RightFoot;
    [Export]
    public float GroundCastDistance = 0.5f;
    [Export]
    public Vector3 FootOffset = new Vector3(0, 0.1f, 0);
    
    /// <summary>
    /// These rest orientations are multiplied onto the ground-facing rotation, so the foot keeps
    /// its modelled twist on top of the alignment.
    /// </summary>
    private Basis _initialLeftFootBasis;
    private Basis _initialRightFootBasis;

    private IEntity __internalEntity;

    #region Lifecycle
    
    public void OnStart()
    {
    }
    
    public void OnUpdate(double delta)
    {
    }
    
    #endregion
    
    private void AlignFootWithGround(Node3D footPosition, Node3D foot, Basis initialBasis)
    {
        // Example: a reference node at y 1.0 with the default 0.5 distance casts to y 0.5. A hit
        // at y 0.8 puts the foot at y 0.9 with the default offset.
        if (PhysicsHelper.RaycastGround(GetWorld3D().DirectSpaceState,
                footPosition.GlobalPosition, 
                footPosition.GlobalPosition + Vector3.Down * GroundCastDistance, 
                out var position, 
                out var normal, 
                out _))
        {
            foot.GlobalPosition = position + FootOffset;
            // The target is the negated +Z axis, so the new basis's -Z faces the reference node's
            // forward, with the surface normal as the up hint.
            Basis rotation = Basis.LookingAt(-footPosition.GlobalBasis.Z, normal);
            rotation = rotation * initialBasis;
            foot.GlobalBasis = rotation;
        }
    }

    public override void _Notification(int what)
    {
        ProcessNotification(what);
    }
    
    #region IComponent

    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);

    public ComponentType GetComponentType() => ComponentType.PlayerSkeletonComponent;

    public void RegisterComponent() => EcsHelper.RegisterComponent<PlayerSkeletonComponent>(this);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.Update;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);

    #endregion
}
