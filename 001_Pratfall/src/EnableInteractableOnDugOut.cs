/*
 * Keeps an ore rigid body in place until the cave voxel at its rounded position has positive
 * density, then sets a replicated dug-out flag and releases the body. The flag is set in two ways:
 * authority voxel-change notifications registered in OnStart, and pickaxe hits. Its change
 * handler, registered in OnReady, runs UpdateDugOutState. That method shovels terrain, unfreezes
 * the body, plays the sound, enables interaction, hides nodes and unregisters from chunk spawning.
 * OnDestroy removes the voxel notification added in OnStart.
 */
using System.Runtime.CompilerServices;
using Godot;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class EnableInteractableOnDugOut : Node, IComponent, ILifecycleHandler {
	[Export] public InteractableComponent Interactable;
	[Export] public bool MarkDeadForProceduralSpawn = true;
	[Export] public Node3D[] DisableNodesOnDugOut;
	[Export] public AudioClip DugOutSound;
	[Export] public bool DisableDigOut;
	
	/// <summary>
	/// This code only ever sets the flag to true.
	/// </summary>
	private readonly NetworkVarBool _isDugOut = new NetworkVarBool(false);
	/// <summary>
	/// Records whether OnStart added the notification, so OnDestroy removes it only in that case.
	/// </summary>
	private bool _isRegisteredToVoxelChanged;

	public void OnReady() {
		Entity.NetworkComponent.RegisterVar(_isDugOut, NetworkMessageSendOption.Reliable);
		_isDugOut.OnValueChanged += (bool newValue) => {
			// The guard skips the update if the node is no longer valid when the value changes.
			if (this.IsValid()) {
				UpdateDugOutState();
			}
		};
	}
	
	public void OnStart() {
		var ore = this.GetEntity<RigidBody3D>();
		var pos = ore.GlobalPosition.RoundToVector3I();
		
		if (ProceduralCaveComponent.Instance.IsValid() && ProceduralCaveComponent.Instance.VoxelField != null ) {
			_isRegisteredToVoxelChanged = true;
			ProceduralCaveComponent.Instance.VoxelField.AddVoxelChangedNotification(
				pos,
				1, OnVoxelChanged);
		}
		
		if (!DisableDigOut && Entity.NetworkComponent.HasAuthority()) {
			// Only the authority marks the transform static. DigOut later sets IsStatic to the
			// opposite of the flag.
			Entity.NetworkTransformComponent.IsStatic = true;
		}
		
		if (Entity.PickaxeHittableComponent.IsValid()) {
			Entity.PickaxeHittableComponent.OnHit += (hitPos, entity) => {
				// Before the flag is set, every hit shovels at the ore with checkForAuth false, so
				// the shovel runs on this peer. The flag is set only once the voxel reads as dug
				// out.
				if (!_isDugOut) {
					if (IsDugOut()) {
						_isDugOut.Value = true;
					}

					if (ore.IsValid()) {
						DigOut(false);
					}
				}
			};	
		}
	}

	public void OnDestroy() {
		if (ProceduralCaveComponent.Instance.IsValid() && ProceduralCaveComponent.Instance.VoxelField != null && _isRegisteredToVoxelChanged) {
			_isRegisteredToVoxelChanged = false;
			ProceduralCaveComponent.Instance.VoxelField.RemoveVoxelChangedNotification(OnVoxelChanged);
		}
	}

	private bool IsDugOut() {
		var ore = this.GetEntity<RigidBody3D>();
		var pos = ore.GlobalPosition.RoundToVector3I();
		// Density above zero at the rounded position counts as dug out.
		return ProceduralCaveComponent.Instance.VoxelField.GetVoxelAtWorldPosition(pos).density > 0f;
	}

	private void DigOut(bool checkForAuth) {
		if (DisableDigOut || !ProceduralCaveComponent.Instance.IsValid() || ProceduralCaveComponent.Instance.VoxelField == null) {
			return;
		}
			
		Entity.NetworkTransformComponent.IsStatic = !_isDugOut;
		var ore = this.GetEntity<RigidBody3D>();
		// Calls from UpdateDugOutState pass true, so only the level's network authority shovels.
		if (!checkForAuth || LevelManager.Instance.NetworkComponent.HasAuthority()) {
			var v = ProceduralCaveComponent.Instance.VoxelField.GetVoxelAtWorldPosition(ore.GlobalPosition);
			var n = ProceduralCaveComponent.Instance.VoxelField.VoxelNormalFunction(
				ore.GlobalPosition.X,
				ore.GlobalPosition.Y,
				ore.GlobalPosition.Z
			);
			// A zero normal falls back to up, so DoShovel always gets a direction.
			if (n.IsZeroApprox()) {
				n = Vector3.Up;
			}
			
			ExplosionManager.Instance.DoShovel(ore.GlobalPosition, n, v.materialId, 1, false);
		}
	}

	private void UpdateDugOutState() {
		if (_isDugOut) {
			DigOut(true);
			var ore = this.GetEntity<RigidBody3D>();

			ore.Freeze = false;
			DugOutSound.Play(ore.GlobalPosition);
			
			if (ProceduralCaveComponent.Instance.IsValid() && ProceduralCaveComponent.Instance.VoxelField != null ) {
				// Once dug out, further voxel changes are no longer needed.
				ProceduralCaveComponent.Instance.VoxelField.RemoveVoxelChangedNotification(OnVoxelChanged);
			}
			
			Interactable.IsInteractable = true;

			if (MarkDeadForProceduralSpawn) {
				Entity.ChunkEntityComponent.MarkDead();	
			}
			
			if (DisableNodesOnDugOut != null) {
				foreach (var node in DisableNodesOnDugOut) {
					node.Visible = false;
				}
			}

			if (Entity.ChunkEntityComponent.IsValid()) {
				Entity.ChunkEntityComponent.UnRegister();
			}
		}
	}
	
	private void OnVoxelChanged(Vector3 pos, VoxelData value) {
		// Only the authority writes the flag, and it skips the write once the flag is already set.
		if (Entity.NetworkComponent.HasAuthority() && !_isDugOut && IsDugOut()) {
			_isDugOut.Value = true;
		}
	}
	
	public override void _Notification(int what) => this.ProcessNotification(what);
}
