/*
 * Hides nodes, plays effects and, after Delay seconds, frees the parent node when the entity's
 * death event fires. Delayed work runs in a WaitJob and checks IsValid first, since the component
 * may be gone by then. EmitParticlesOnDestroy chooses whether Particles start at death or after
 * the delay.
 */
using Godot;
using Godot.Collections;

[RequireComponent(typeof(NetworkComponent))]
[GlobalClass, Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class DestroyOnDeathComponent : Node, IComponent
{
	[Export] public float Delay = 1f;
	[Export] public GpuParticles3D Particles;
	[Export] public DynamicParticleSystem DynamicParticles;
	[Export] public Node3D[] DisableNodesOnDeath;
	[Export] public Vector3 DynamicParticlesOffset = Vector3.Zero;
	[Export] public AudioClip DeathClip;
	[Export] public AudioClip AudioClipAfterDelay;
	[Export] public bool SetInvisible = true;
	[Export] public bool EmitParticlesOnDestroy = false;
	[Export] public float ParticleLifetime = 6f;

	public override void _EnterTree()
	{
		base._EnterTree();

		Entity.DeathComponent.OnDeath += () =>
		{
			if (DisableNodesOnDeath != null)
			{
				foreach (var _object in DisableNodesOnDeath)
				{
					if (_object.IsValid())
					{
						_object.Visible = false;
					}
				}
			}

			var physicsBody = Entity as PhysicsBody3D;
			var node3d = Entity as Node3D;

			if (SetInvisible)
			{
				if (physicsBody.IsValid())
				{
					physicsBody.SetPhysicsProcess(false);
				}

				node3d.Visible = false;
			}

			if (DynamicParticles.IsValid())
			{
				// The offset is in the entity's local space, so (0, 1, 0) becomes one unit along
				// the entity's up axis from its origin.
				DynamicParticleManager.Instance.SpawnParticleSystem(DynamicParticles, node3d.GlobalTransform * DynamicParticlesOffset, Colors.White);
			}

			if ((Particles.IsValid()) && (!EmitParticlesOnDestroy))
			{
				StartParticles();
			}

			DeathClip.Play(node3d.GlobalPosition);

			WaitJob.Create((j) =>
			{
				if (this.IsValid())
				{
					if (Particles.IsValid() && EmitParticlesOnDestroy)
					{
						StartParticles();
					}

					var enemy = this.GetEntity<Node3D>();

					AudioClipAfterDelay.Play(enemy.GlobalPosition);
				}

				if (this.IsValid())
				{
					// Without a network component the node is freed locally; otherwise only the
					// authority frees it.
					if (!Entity.NetworkComponent.IsValid() || Entity.NetworkComponent.HasAuthority())
					{
						GetParent().QueueFree();
					}
				}
			}, Delay);
		};
	}

	private void StartParticles()
	{
		Particles.Emitting = true;
		// Moving the particles to the entity's parent lets them keep emitting after the entity is
		// freed. They are freed separately after ParticleLifetime.
		Particles.Reparent(this.GetEntity<Node3D>().GetParent());
		WaitJob.Create((j) =>
		{
			if (Particles.IsValid())
			{
				Particles.QueueFree();
			}
		}, ParticleLifetime);
	}
}
