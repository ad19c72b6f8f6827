/*
 * Counts down and detonates an entity. StartDetonation plays TriggerAudio, raises
 * OnStartDetonation and schedules Detonate after DetonationDelay seconds, and StopDetonation
 * cancels that job. While _detonateJob is valid, further starts do nothing. Detonate freezes the
 * root and can hide it, then turns off its physics and collision. On the authority peer it also
 * spawns a networked explosion and frees the root six seconds later.
 */
using System;
using Godot;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class ExplosionComponent : Node3D, IComponent, ILifecycleHandler
{
	[Export]
	public float DetonationDelay = 3.0f;

	[Export]
	public float DetonationRadius = 5.0f;

	[Export]
	public float DetonationDamage = 500.0f;

	[Export]
	public bool SetInvisibleOnExplosion;

	[Export]
	public MaterialConfig MaterialConfig;

	[Export]
	public bool AutoExplode;

	[Export]
	public AudioClip TriggerAudio;

	[Export]
	public bool IsRandomExplosion;

	public Action<ExplosionComponent> OnStartDetonation;
	public Action<ExplosionComponent> OnStopDetonation;
	public Action<ExplosionComponent> OnExplosion;

	private JobHandle _detonateJob;

	public void OnStart()
	{
		if (AutoExplode)
		{
			StartDetonation();
		}
	}

	public void StartDetonation()
	{
		// A second call during the countdown neither replays the audio nor resets the delay.
		if (_detonateJob.IsValid())
		{
			return;
		}

		var root = this.GetEntity<Node3D>();
		TriggerAudio.Play(root.GlobalPosition);

		OnStartDetonation?.Invoke(this);
		_detonateJob = WaitJob.Create(j => Detonate(), DetonationDelay);
	}

	public void StopDetonation()
	{
		// OnStopDetonation is raised even when no countdown is pending.
		OnStopDetonation?.Invoke(this);
		Job.Cancel(ref _detonateJob);
	}

	protected virtual void Detonate()
	{
		// The delayed job can outlive this node, so a freed component does nothing.
		if (!GodotExtensions.IsValid(this))
		{
			return;
		}

		var root = this.GetEntity<Node3D>();
		if (root is RigidBody3D rb)
		{
			rb.Freeze = true;
		}

		if (SetInvisibleOnExplosion)
		{
			root.Visible = false;
		}

		OnExplosion?.Invoke(this);

		root.SetPhysicsProcess(false);
		root.IterateChildrenRecursively<CollisionShape3D>(child => false, delegate (CollisionShape3D child)
		{
			child.Disabled = true;
		});
		if (Entity.NetworkComponent.HasAuthority())
		{
			// A radius of zero or less skips the explosion, but the delayed removal below still
			// runs.
			if (DetonationRadius > 0.0f)
			{
				ExplosionManager.Instance.SpawnExplosionInNetwork(root.GlobalPosition, DetonationRadius, DetonationDamage, 1.0f, MaterialConfig, IsRandomExplosion);
			}

			Entity.NetworkComponent.CanChangeOwner = false;
			WaitJob.Create(j =>
			{
				if (GodotExtensions.IsValid(this))
				{
					root.QueueFree();
				}
			}, 6.0);
		}
	}

	#region Lifecycle
	public override void _Notification(int what) => this.ProcessNotification(what);
	#endregion
}
