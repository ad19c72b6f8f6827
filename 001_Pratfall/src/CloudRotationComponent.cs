/*
 * Each physics update, this moves the cloud node onto the target node's global position and then
 * spins it around the world up axis by SpinSpeed scaled by the frame delta. Because it only copies
 * position, the cloud keeps its own accumulated rotation. It reports PhysicUpdate as its update
 * type, and it forwards Godot notifications to LifecycleHelper.
 */
using Godot;
using File = Godot.FileAccess;

[GlobalClass] [Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class CloudRotationComponent : Node3D, IComponent, ILifecycleHandler
{
    [Export] public Node3D CloudNode;
    [Export] public Node3D TargetNode;

    /// <summary>
    /// Radians per second, because GlobalRotate takes radians; at 1 and a delta of 0.02 the cloud
    /// turns 0.02 rad per tick.
    /// </summary>
    [Export] public float SpinSpeed = 1f;

    //-------------------------------------------------------------------------
    // Methods
	
    public void OnPhysicsUpdate(double delta)
    {
        // Both nodes must be assigned, since neither is checked for null before use.
        CloudNode.GlobalPosition = TargetNode.GlobalPosition;
        // The angle is added to the current global rotation every tick rather than set, so the
        // spin accumulates over time.
        CloudNode.GlobalRotate(Vector3.Up, SpinSpeed * (float)delta);
    }

	//#################################################################
	
	public override void _Notification(int what) => ProcessNotification(what);

	#region IComponent

    private IEntity __internalEntity;
	/// <summary>
	/// The entity is resolved by EcsHelper through the cached field on access.
	/// </summary>
	public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
	public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);

	//-------------------------------------------------------------------------
	
	public ComponentType GetComponentType() => ComponentType.CloudRotationComponent;
	public void RegisterComponent() => EcsHelper.RegisterComponent(this);

	#endregion
	
	//#################################################################
	
	#region ILifecycleHandler 

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.PhysicUpdate;
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);

	#endregion
}
