/*
 * Detonates a buried mine when a pickaxe hits it, or when a voxel near it gains density above the
 * level recorded at start. Registration for voxel changes happens only if the cave and its voxel
 * field exist, and the flag records this so destroy unregisters only once.
 */
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class BuriedMineComponent : Node, IComponent, ILifecycleHandler
{
	[Export] public int DetectionRadius = 3;

	bool _isRegisteredToVoxelChanged;
	float _currentDensity;
	
	public void OnStart()
	{
		var globalRoundedPos = this.GetEntity<Node3D>().GlobalPosition.RoundToVector3I();
		if (ProceduralCaveComponent.Instance.IsValid() && ProceduralCaveComponent.Instance.VoxelField != null)
		{
			_isRegisteredToVoxelChanged = true;
			ProceduralCaveComponent.Instance.VoxelField.AddVoxelChangedNotification(globalRoundedPos, DetectionRadius, OnVoxelChanged);
			// This is the baseline density that later voxel changes are compared against.
			_currentDensity = ProceduralCaveComponent.Instance.VoxelField.GetVoxelAtWorldPosition(globalRoundedPos).density;
		}
		
		Entity.PickaxeHittableComponent.OnHit += (vector3, entity) => {
			Entity.ExplosionComponent.StartDetonation();
		};
	}

	public void OnDestroy()
	{
		if(!ProceduralCaveComponent.Instance.IsValid() || ProceduralCaveComponent.Instance.VoxelField == null || !_isRegisteredToVoxelChanged)
		{
			return;
		}
		
		_isRegisteredToVoxelChanged = false;
		ProceduralCaveComponent.Instance.VoxelField.RemoveVoxelChangedNotification(OnVoxelChanged);
	}

	void OnVoxelChanged(Vector3 pos, VoxelData value)
	{
		// The baseline is never updated, so with a baseline of 0.2 a change to 0.5 detonates, but
		// a change to 0.1 or 0 does not.
		if (value.density > 0 && value.density > _currentDensity)
		{
			Entity.ExplosionComponent.StartDetonation();
		}
	}
}
