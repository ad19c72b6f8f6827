using Godot;
using System.Collections.Generic;
using System.Collections.ObjectModel;


/// <summary>
/// Provides a self-manager lifecycle for nodes that implement <see cref="ILifecycleHandler"/>.
/// </summary>
/// <remarks>
/// Make sure to call the LifecycleHelper from the handled node.
/// </remarks>
[GlobalClass]
public partial class LifecycleManager : Node
{
	#region Fields

	public static LifecycleManager Instance;
	private readonly List<ILifecycleHandler> _addedHandler = new(32);
	private readonly Queue<ILifecycleHandler> _addCommands = new(32);
	#endregion
	
	#region Godot Methods

	public override void _EnterTree()
	{
		base._EnterTree();
		// The most recently entered manager becomes the global instance.
		Instance = this;
	}

	public override void _Ready()
	{
		base._Ready();
		// Lowest priority so queued handlers are started before other nodes process in the same
		// frame.
		ProcessPriority = int.MinValue; //Call first
	}
	
	/// <summary>
	/// Registers a lifecycle handler with the manager.
	/// </summary>
	public void Register(ILifecycleHandler handler)
	{
		// Start is deferred through a queue rather than run here during the node's ready
		// notification.
		_addCommands.Enqueue(handler);
		
		LifecycleUpdateType updateType = handler.GetUpdateType();
		Node node = (Node)handler;

		if (updateType.HasFlag(LifecycleUpdateType.Update))
			node.SetProcess(true);
		
		if (updateType.HasFlag(LifecycleUpdateType.PhysicUpdate))
			node.SetPhysicsProcess(true);
	}

	/// <summary>
	/// Unregisters a lifecycle handler from the manager.
	/// </summary>
	public void Unregister(ILifecycleHandler handler)
	{
		// A handler still in the add queue is not affected by this and may be dequeued later,
		// where the validity check filters out freed nodes.
		_addedHandler.Remove(handler);
		
		LifecycleUpdateType updateType = handler.GetUpdateType();
		Node node = (Node)handler;

		if (updateType.HasFlag(LifecycleUpdateType.Update))
			node.SetProcess(false);
		
		if (updateType.HasFlag(LifecycleUpdateType.PhysicUpdate))
			node.SetPhysicsProcess(false);
	}
	
	public override void _Process(double delta)
	{
		base._Process(delta);
		// Draining in both process and physics process starts handlers on whichever callback comes
		// first.
		ProcessAddCommands();
	}
	
	public override void _PhysicsProcess(double delta)
	{
		base._PhysicsProcess(delta);
		ProcessAddCommands();
	}
	
	#endregion
	
	#region Public Methods
	
	public ReadOnlyCollection<ILifecycleHandler> GetHandlers()
	{
		return _addedHandler.AsReadOnly();
	}

	#endregion
	
	#region Private Methods

	private void ProcessAddCommands()
	{
		while (_addCommands.Count > 0)
		{
			ILifecycleHandler handler = _addCommands.Dequeue();
			// Handlers freed before their turn are dropped without OnStart.
			if (IsInstanceValid((GodotObject)handler))
			{
				_addedHandler.Add(handler);
				handler.OnStart();
			}
		}
	}

	#endregion
}
