/*
 * Swaps an imposter entity for a real spawned scene once the voxel chunk holding it has its
 * imposter loaded. OnStart subscribes to the voxel field's chunk event, records the chunk id from
 * the entity's start position, and handles the case where that chunk is already loaded. OnDestroy
 * unsubscribes. A triggered handler either frees the entity on a non-authoritative peer or queues
 * a BudgetWorker job. That job spawns Scene at the entity's pose and frees the original in the
 * spawn callback. The update type is None, so this component does no per-frame work.
 */
using System.Runtime.CompilerServices;
using Godot;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class ImposterReplaceComponent : Node, IComponent, ILifecycleHandler
{
	[Export]
	public bool Networked = true;

	[Export]
	public PackedScene Scene;

	[Export]
	public bool Freeze;

	private Vector3I _chunkId;

	private bool _isLoaded;

	public void OnStart()
	{
		VoxelField3D voxelField = ProceduralCaveComponent.Instance.VoxelField;
		// If there is no voxel field, nothing subscribes and the entity is never replaced.
		if (voxelField != null)
		{
			voxelField.OnChunkImposterLoaded += OnChunkImposterLoaded;
			Node3D node = this.GetEntity<Node3D>();
			// The chunk id is fixed at start, so events are matched against this chunk even if the
			// entity moves later.
			_chunkId = voxelField.GetChunkIdFromWorldPosition(node.GlobalPosition);
			VoxelChunk3DComponent chunkAtWorldPosition = voxelField.GetChunkAtWorldPosition(node.GlobalPosition);
			// A chunk that loaded before the subscription raised no event for it, so it is handled
			// here directly.
			if (chunkAtWorldPosition != null && chunkAtWorldPosition.IsImposterLoaded)
			{
				HandleChunkIdImposterLoaded(chunkAtWorldPosition.ChunkID);
			}
		}
	}

	public void OnDestroy()
	{
		VoxelField3D voxelField = ProceduralCaveComponent.Instance.VoxelField;
		if (voxelField != null)
		{
			voxelField.OnChunkImposterLoaded -= OnChunkImposterLoaded;
		}
	}

	private void OnChunkImposterLoaded(Vector3I chunkId)
	{
		if (chunkId == _chunkId)
		{
			HandleChunkIdImposterLoaded(chunkId);
		}
	}

	private void HandleChunkIdImposterLoaded(Vector3I chunkId)
	{
		Node3D root = this.GetEntity<Node3D>();
		// For a networked entity, only the authority spawns the replacement, and other peers just
		// free their copy.
		if (Networked && !LevelManager.Instance.NetworkComponent.HasAuthority())
		{
			root.QueueFree();
			return;
		}

		if (root.IsValid())
		{
			// The start path and the event can both fire, and events may repeat, so this flag
			// makes sure the spawn is queued at most once.
			if (_isLoaded)
			{
				return;
			}

			_isLoaded = true;
			BudgetWorker.Instance.Enqueue(delegate
			{
				// The component may be freed before the queued job runs.
				if (!this.IsValid())
				{
					return;
				}

				if (ProceduralCaveComponent.Instance.IsValid())
				{
					// GetEuler returns radians, which are converted to degrees for the spawn call;
					// for example, π/2 becomes 90.
					Vector3 rotation = root.GlobalBasis.GetEuler();
					rotation.X = Mathf.RadToDeg(rotation.X);
					rotation.Y = Mathf.RadToDeg(rotation.Y);
					rotation.Z = Mathf.RadToDeg(rotation.Z);
					ProceduralCaveComponent.Instance.SpawnProceduralEntity(root.GlobalPosition, Networked, Scene, rotation, delegate(Node3D node)
					{
						if (node.IsValid() && Freeze)
						{
							(node as RigidBody3D).Freeze = true;
						}
						// The original is freed only inside the callback, after the replacement
						// exists.
						if (root.IsValid())
						{
							root.QueueFree();
						}
					});
				}
			}, false);
		}
	}

	// IComponent implementation
	private IEntity __internalEntity;
	public IEntity Entity
	{
		get
		{
			return EcsHelper.GetEntityRef(ref __internalEntity, this);
		}
	}
	public T GetEntity<T>() where T : class
	{
		return EcsHelper.CastEntityTo<T>(Entity);
	}

	public ComponentType GetComponentType()
	{
		return ComponentType.ImposterReplaceComponent;
	}

	public void RegisterComponent()
	{
		EcsHelper.RegisterComponent<ImposterReplaceComponent>(this);
	}

	// ILifecycleHandler implementation
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public LifecycleUpdateType GetUpdateType()
	{
		return LifecycleUpdateType.None;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public void ProcessNotification(int what)
	{
		LifecycleHelper.ProcessNotification(this, this, what);
	}

	public override void _Notification(int what)
	{
		ProcessNotification(what);
	}
}
