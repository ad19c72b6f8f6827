/*
 * Before the snake component spawns branches, reads the cave's voxel normal at this entity's
 * position and raycasts along it to find the surface material. If the ray hits, that material
 * becomes the snake's material. The resulting material is then broadcast as a chameleon stick
 * event.
 */
using Godot;

[GlobalClass, Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class InteractableChameleonBranchComponent : Node, IComponent
{
	public void OnStart()
	{
		Entity.InverseExplosionSnakeComponent.OnBeforeSpawnBranches += () =>
		{
			var globalPos = GetEntity<Node3D>().GlobalPosition;
			
			var normal = ProceduralCaveComponent.Instance.VoxelField.VoxelNormalFunction(globalPos.X, globalPos.Y, globalPos.Z);
			if (normal.IsZeroApprox())
			{
				// A zero normal would give a zero-length ray, so down is used as the direction
				// instead.
				normal = Vector3.Down;
			}
				
			var hitMaterialId = (byte)0;
			// The ray starts 0.1 back along the normal and spans 0.2, covering both sides of the
			// point; on a miss the snake keeps its current material, which the event still sends.
			if (ProceduralCaveComponent.Instance.VoxelField.RaycastMaterialId(globalPos - normal * 0.1f, normal * 0.2f,	out hitMaterialId))
			{
				Entity.InverseExplosionSnakeComponent.Material = ProceduralCaveComponent.Instance.GetMaterialForId(hitMaterialId);
			}
			
			GameEventBus.Instance.SendEvent(GameplayTags.Stats_Gameplay_Stick_Chameleon_Grenade, new GameEvent<MaterialConfig>(Entity.InverseExplosionSnakeComponent.Material));
		};
	}
}
