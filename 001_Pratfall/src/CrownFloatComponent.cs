/*
 * Animates a crown and a decoy copy each frame: both holders orbit about their own up axis, the
 * crown itself spins, and both holders bob on a shared sine wave around heights captured in
 * OnReady. OnReady must run before OnUpdate, because the bob offsets are added to those stored
 * start heights.
 */
using System.Runtime.CompilerServices;
using Godot;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class CrownFloatComponent : Node, IComponent, ILifecycleHandler
{
	[Export] public Node3D CrownHolder = default;
	[Export] public Node3D Crown = default;
	[Export] public Node3D FakeCrownHolder = default;
	[Export] public Node3D FakeCrown = default;

	[Export] public float FloatHeight = 1f;
	[Export] public float FloatSpeed = 1f;
	[Export] public float SpinSpeed = -10f;
	[Export] public float LoopSpeed = 5f;

	private float _startHeight = 0.0f;
	private float _fakeStartHeight = 0.0f;
	private float _time = 0.0f;

	//<IComponent>//
	private IEntity _internalEntity;
	public IEntity Entity => EcsHelper.GetEntityRef(ref _internalEntity, this);
	public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
	public ComponentType GetComponentType() => ComponentType.CrownFloatComponent;
	public void RegisterComponent() => EcsHelper.RegisterComponent(this);
	//</IComponent>//

	//<ILifecycleHandler>//
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.Update;

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
	//</ILifecycleHandler>//

	public void OnReady()
	{
		// The real holder bobs along its Z coordinate and the fake holder along Y, so each start
		// height is read from the matching axis.
		_startHeight = CrownHolder.Position.Z;
		_fakeStartHeight = FakeCrownHolder.Position.Y;
	}

	public void OnUpdate(double delta)
	{
		// Basis vectors carry the node's scale, so the axis is normalized before Rotate; at
		// LoopSpeed 5 a holder turns 5 radians per second.
		CrownHolder.Rotate(CrownHolder.Basis.Y.Normalized(), LoopSpeed * (float)delta);
		FakeCrownHolder.Rotate(FakeCrownHolder.Basis.Y.Normalized(), LoopSpeed * (float)delta);
		Crown.Rotate(Crown.Basis.Y.Normalized(), SpinSpeed * (float)delta);

		_time += (float)delta;
		// The offset is Sin(_time * FloatSpeed) * FloatHeight, so with the defaults a holder
		// swings between start-1 and start+1 over about 6.28 seconds, and both holders stay in
		// phase through the shared _time.
		CrownHolder.SetPosition(new Vector3(CrownHolder.Position.X, CrownHolder.Position.Y, (_startHeight + Mathf.Sin(_time * FloatSpeed) * FloatHeight)));
		FakeCrownHolder.SetPosition(new Vector3(FakeCrownHolder.Position.X, (_fakeStartHeight + Mathf.Sin(_time * FloatSpeed) * FloatHeight), FakeCrownHolder.Position.Z));
	}

	public override void _Notification(int what) => ProcessNotification(what);
}
