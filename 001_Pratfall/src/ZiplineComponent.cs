/*
 * Builds a networked zipline between two synced endpoints and animates it being shot into place.
 * OnReady registers the endpoint and enabled vars as reliable network vars, and OnStart reads
 * them, so registration must come first. OnStart centres the node between the endpoints, feeds
 * them to the line component, hooks interaction rules, then starts the shot. The shot animation
 * runs a lerp job over ShootAnimationDuration and enables the zipline only once it finishes.
 */
using Godot;
using Godot.Collections;

[RequireComponent<NetworkComponent>]
[GlobalClass, Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class ZiplineComponent : Node3D, IComponent, ILifecycleHandler
{
	#region Exports

	[Export]
	public InteractableComponent Interactable;

	[Export]
	public Node3D RopeSlack;

	[Export]
	public Node3D RopeStraight;

	[Export]
	public Node3D StartPole;
	
	[Export]
	public Node3D Projectile;

	[Export]
	public GpuParticles3D HitParticles;

	[Export]
	public float ShootAnimationDuration = 1f;

	[Export]
	public Curve ShootCurve;

	[Export]
	public AudioStreamPlayer3D FlyingAudioPlayer;

	[Export]
	public AudioClip ImpactSound;
	#endregion

	#region Network Vars

	public NetworkVarVector3 StartPosition = new(Vector3.Zero);
	public NetworkVarVector3 EndPosition = new(Vector3.Zero);
	public NetworkVarBool IsEnabled = new(false);

	#endregion
	private IEntity __internalEntity = null;

	public void OnReady()
	{
		this.Entity.NetworkComponent.RegisterVar(StartPosition, NetworkMessageSendOption.Reliable);
		this.Entity.NetworkComponent.RegisterVar(EndPosition, NetworkMessageSendOption.Reliable);
		this.Entity.NetworkComponent.RegisterVar(IsEnabled, NetworkMessageSendOption.Reliable);
	}

	public void OnStart()
	{
		var selfFormatted = this.GetEntity<Node3D>();
		// Midpoint of the rope, e.g. start (0,0,0) and end (10,2,0) give (5,1,0).
		selfFormatted.GlobalPosition = (StartPosition.Value + EndPosition.Value) / 2f;
		selfFormatted.LookAtSafe(EndPosition.Value, Vector3.Up);

		Entity.LineComponent.StartPosition.Value = StartPosition.Value;
		Entity.LineComponent.EndPosition.Value = EndPosition.Value;

		Projectile.GlobalPosition = StartPosition.Value;
		StartPole.GlobalPosition = StartPosition.Value;

		// The prompt is hidden while the zipline is disabled or while the interacting entity is
		// already riding this zipline.
		Interactable.IsVisibleAsInteractionCondition += (component, interactableComponent) => {
			return IsEnabled.Value && component.Entity.ZiplineUserComponent.CurrentZipline != this;
		};
		Interactable.OnLocalInteraction += (component, interactableComponent) => {
			// Checked again because IsEnabled may change between showing the prompt and the
			// interaction.
			if (IsEnabled.Value)
			{
				component.Entity.ZiplineUserComponent.StartZipline(this);
			}
		};

		AnimateShot();
	}

	void AnimateShot()
	{
		RopeSlack.Visible = true;
		RopeStraight.Visible = false;

		// Only the authority writes IsEnabled, and other peers receive it by sync, so interaction
		// stays off until the shot lands.
		if (Entity.NetworkComponent.HasAuthority())
		{
			IsEnabled.Value = false;
		}
		Entity.LineComponent.UpdateVisualProgress(0);
		LerpJob.Create(
			(j, p) => {
                // The lerp job can outlive this node, so each tick stops if the component is no
                // longer valid.
                if (!this.IsValid())
                {
					return;
                }
				// The rope progress follows ShootCurve while the projectile moves linearly with
				// raw progress p.
				Entity.LineComponent.UpdateVisualProgress(ShootCurve.Sample(p));
				Projectile.GlobalPosition = StartPosition.Value.Lerp(EndPosition.Value, p);
			}, 
			j => {
				if (!this.IsValid())
				{
					return;
				}
				Entity.LineComponent.UpdateVisualProgress(1);
				if (Entity.NetworkComponent.HasAuthority())
				{
					// Enabling waits for the animation to finish, so riders cannot start before
					// the rope is straight.
					IsEnabled.Value = true;
				}

				HitParticles.GlobalPosition = EndPosition.Value;
				HitParticles.Emitting = true;

				RopeSlack.Visible = false;
				RopeStraight.Visible = true;

				ImpactSound.Play(EndPosition.Value);

				FlyingAudioPlayer.Stop();
			},
			ShootAnimationDuration);
	}

	#region Godot Lifecycle
	public override void _Notification(int what) => this.ProcessNotification(what);
	#endregion

	#region ECS Functions and Properties
	public IEntity Entity { get => EcsHelper.GetEntityRef(ref __internalEntity, this); }
	public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
	public ComponentType GetComponentType() => ComponentType.ZiplineComponent;
	public void RegisterComponent() => EcsHelper.RegisterComponent<ZiplineComponent>(this);
	#endregion
}
