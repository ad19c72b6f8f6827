/*
 * When the owning entity dies, the peer with network authority spawns one networked prefab per
 * SpawnTransform node. Each prefab is placed at that node's global position and rotation, and the
 * dead entity is then freed.
 */
using Godot;
using System.Diagnostics.CodeAnalysis;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
[RequireComponent<NetworkComponent>]
public partial class SpawnEntityOnDeathComponent : Node3D, IComponent, ILifecycleHandler
{
	[Export] public PackedScene EntityScene;
	[Export] public int SpawnAmount = 1;
	[Export] public Node3D[] SpawnTransform;

	public void OnStart()
	{
		Entity.DeathComponent.OnDeath += () =>
		{
			if (Entity.NetworkComponent.HasAuthority())
			{
				for (int i = 0; i < SpawnTransform.Length; i++)
				{
					var spawned = Network.ComponentManager.SpawnNetworkPrefab(EntityScene).RootNode as RigidBody3D;

					// A non-finite position is skipped, which leaves the spawn wherever the prefab
					// put it, but the rotation is still copied.
					if (SpawnTransform[i].GlobalPosition.IsFinite())
						spawned.GlobalPosition = SpawnTransform[i].GlobalPosition;

					spawned.GlobalRotation = SpawnTransform[i].GlobalRotation;
				}

				this.GetEntity<Node3D>().QueueFree();
			}
		};
	}

	#region Generated Content
	public override void _Notification(int what) => ProcessNotification(what);
	#endregion
}
