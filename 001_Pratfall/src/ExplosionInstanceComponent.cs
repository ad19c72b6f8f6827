using Godot;

/// <summary>
/// Component for controlling explosion instances in the game world.
/// 
/// This component handles the visual and gameplay aspects of explosions, including:
/// - Managing explosion visual effects, particles, and lighting
/// - Processing explosion damage and knockback to nearby entities
/// - Handling explosion sound effects
/// - Managing explosion lifecycle (animation and cleanup)
/// 
/// 3-Phase Explosion System:
/// Phase 1 - Calculate explosion: The explosion star shape is calculated by casting rays
///           and querying the debris map to determine how far smoke and particles can travel.
///           This limits the explosion radius based on terrain/material at the explosion position.
/// 
/// Phase 2 - Spawn debris visuals: Once the limited radius is known, debris particles are
///           spawned to visually represent the explosion and provide the voxel map with initial
///           material data for the afterglow effect.
/// 
/// Phase 3 - Update voxel map: Finally, explosion processing via RADIAL compute shader removes
///           the bomb's radius (the maximum possible radius, not the limited one) of solid
///           material from the voxel map. Damage is also processed in this phase using the
///           GPU-computed star shape for accurate target detection.
/// </summary>
[RequireComponent<NetworkComponent>]
[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class ExplosionInstanceComponent : Node3D, IComponent, ILifecycleHandler
{
	/// <summary>
	/// Maximum radius of the explosion (network synchronized)
	/// </summary>
	public NetworkVarFloat ExplosionRadius = new NetworkVarFloat(0f);

	/// <summary>
	/// Damage dealt by the explosion (network synchronized)
	/// </summary>
	public NetworkVarFloat ExplosionDamage = new NetworkVarFloat(0f);

	/// <summary>
	/// Knockback force applied by the explosion (network synchronized)
	/// </summary>
	public NetworkVarFloat ExplosionKnockback = new NetworkVarFloat(1f);

	/// <summary>
	/// Material ID for determining particle color (network synchronized)
	/// </summary>
	public NetworkVarInt MaterialId = new NetworkVarInt(-1);

	/// <summary>
	/// Whether this is a random explosion (network synchronized)
	/// </summary>
	public NetworkVarBool IsRandomExplosion = new NetworkVarBool(false);

	/// <summary>
	/// Node containing explosion visual effects
	/// </summary>
	[Export] public Node3D ExplosionVisuals;

	/// <summary>
	/// Light source for the explosion
	/// </summary>
	[Export] public OmniLight3D ExplosionLight;

	/// <summary>
	/// Sound effect for the explosion
	/// </summary>
	[Export] public AudioClip ExplosionSound;

	/// <summary>
	/// Particle system for explosion effects
	/// </summary>
	[Export] public GpuParticles3D Particles;

	/// <summary>
	/// Curve for light intensity over time
	/// </summary>
	[Export] public Curve LightCurve;

	public void OnReady()
	{
		// All five values are sent reliably so each peer starts the explosion with the same
		// radius, damage and material.
		Entity.NetworkComponent.RegisterVar(ExplosionRadius, NetworkMessageSendOption.Reliable);
		Entity.NetworkComponent.RegisterVar(ExplosionDamage, NetworkMessageSendOption.Reliable);
		Entity.NetworkComponent.RegisterVar(ExplosionKnockback, NetworkMessageSendOption.Reliable);
		Entity.NetworkComponent.RegisterVar(MaterialId, NetworkMessageSendOption.Reliable);
		Entity.NetworkComponent.RegisterVar(IsRandomExplosion, NetworkMessageSendOption.Reliable);
	}

	/// <summary>
	/// OnStart runs after the registered variables hold their values, so visuals and emission
	/// radius are sized from the synchronized radius before Explode reads it.
	/// </summary>
	public void OnStart()
	{
		// Visuals are authored at unit size, so a radius of 3 scales them to 3 on every axis.
		ExplosionVisuals.Scale = Vector3.One * ExplosionRadius.Value;
		// Duplicate the process material so changing the emission radius affects only this
		// instance; the resource is otherwise shared by every explosion using the same scene.
		var processMaterial = (ParticleProcessMaterial)Particles.ProcessMaterial.Duplicate();
		processMaterial.EmissionSphereRadius = ExplosionRadius.Value;
		Particles.ProcessMaterial = processMaterial;
		Explode();
	}

	/// <summary>
	/// Starts the explosion: emits particles, briefly shows the visuals, fades the light
	/// along the light curve, plays the sound and hands damage processing to the
	/// explosion manager. The authority frees the entity after the animation.
	/// </summary>
	protected virtual void Explode()
	{
		var root = this.GetEntity<Node3D>();

		// Phase 2: Start debris particle animation (this can spawn debris particles)
		Particles.Emitting = true;

		// Show visuals and activate light for a few frames
		if (ExplosionVisuals.IsValid())
		{
			ExplosionVisuals.Visible = true;
			WaitJob.Create((j) =>
			{
				// The node may already be freed when the timer fires, so skip hiding in that case.
				if (this.IsValid())
					ExplosionVisuals.Visible = false;
			}, 0.2f);
		}

		ExplosionLight.Visible = true;
		// Capture the authored energy once; the curve output is a multiplier on it, so a sample of
		// 0.5 gives half the starting brightness.
		var initialEnergy = ExplosionLight.LightEnergy;

		// Animate light intensity using the configured curve
		LerpJob.Create((j, p) =>
		{
			// The lerp outlives the node if it is freed early, so each tick checks validity before
			// touching the light.
			if (this.IsValid())
				ExplosionLight.LightEnergy = LightCurve.Sample(p) * initialEnergy;
		}, null, 5);

		// Play explosion sound
		ExplosionSound.Play(root.GlobalPosition);

		// Star shape calculation and damage processing are handled by the explosion manager

		if (ExplosionRadius > 0 && ProceduralCaveComponent.Instance.IsValid() && ExplosionManager.Instance.IsValid())
		{
			// Get material config for explosion damage processing
			var materialConfig = ProceduralCaveComponent.Instance.GetMaterialForId(MaterialId.Value);

			// Damage uses the full synchronized radius; a radius of zero or less skips damage but
			// still plays visuals and sound.
			ExplosionManager.Instance.DoExplosionDamage(root.GlobalPosition, ExplosionRadius, ExplosionDamage,
				ExplosionKnockback, materialConfig, IsRandomExplosion.Value);
		}

		// Clean up after animation completes (network ownership only)
		if (Entity.NetworkComponent.HasAuthority())
		{
			// Lock ownership so authority cannot move to another peer before the delayed free
			// runs, which would leave the entity unfreed.
			Entity.NetworkComponent.CanChangeOwner = false;
			// The six second delay outlasts the five second light fade, so the fade completes
			// before the entity is freed.
			WaitJob.Create((j) =>
			{
				if (this.IsValid())
					root.QueueFree();
			}, 6);
		}
	}
}
