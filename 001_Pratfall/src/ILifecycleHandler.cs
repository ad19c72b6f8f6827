using Godot;

public interface ILifecycleHandler
{
	/// <summary>
	/// By default neither process nor physics process is turned on at register time.
	/// </summary>
	public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;
	
	public void OnEnterTree(){}

	public void OnReady(){}

	public void OnStart(){}

	public void OnUpdate(double delta){}

	public void OnPhysicsUpdate(double delta){}

	public void OnExitTree(){}

	public void OnDestroy(){}
}
