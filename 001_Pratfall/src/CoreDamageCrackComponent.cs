using Godot;
using System;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class CoreDamageCrackComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public int CracksPerHit = 1;
    [Export] public int CrackLength = 10;
    [Export] public float CrackRadius = 1;
    [Export] public float AnglePerCrack = 10f;
    [Export] public float CrackDelay = 0.1f;
    [Export] public float CrackRandomDirectionPercent = 0.3f;
    [Export] public DynamicParticleSystem ParticleSystem;
    [Export] public MaterialConfig ParticleMaterial;
    [Export] public AudioClip DeathAudioClip;
    [Export] public int DeathCraterRadius = 25;
    [Export] public Node3D NodeToDisable;
    [Export] public CollisionShape3D ShapeToDisable;
    [Export] public GpuParticles3D Particles;

    public void OnReady()
    {
		Entity.PickaxeHittableComponent.OnHit += OnPickaxeHit;
		Entity.DeathComponent.OnDeath += OnDeath;
    }

	void OnDeath()
	{
		var entity = this.GetEntity<StaticBody3DEntity>();
		DeathAudioClip.Play(entity.GlobalPosition);
		ProceduralCaveComponent.Instance.VoxelField.AddSphere(entity.GlobalPosition, DeathCraterRadius);

		// Hides and disables collision instead of freeing the node, so pending crack jobs still
		// find this component valid.
		Particles.Emitting = true;
		NodeToDisable.Visible = false;
		ShapeToDisable.Disabled = true;
    }

    private void OnPickaxeHit(Vector3 worldPos, IEntity entity)
    {
        // CracksPerHit of zero or less carves nothing and plays no sound.
        for (var i = 0; i < CracksPerHit; i++)
		{
			SpawnCrack(worldPos);
		}
    }

    void SpawnCrack(Vector3 worldPos)
	{
		var entity = this.GetEntity<StaticBody3DEntity>();
		CreateHoleAt(worldPos);

		// Random entirely-random direction vector
		var direction = new Vector3((float)GD.RandRange(-1.0, 1.0), (float)GD.RandRange(-1.0, 1.0), (float)GD.RandRange(-1.0, 1.0));

		for (int i = 0; i < CrackLength; i++)
		{
			// Make position local
			var localPos = entity.GlobalTransform.Inverse() * worldPos;

			// Make a random fully direction vector
			var randomDirection = new Vector3((float)GD.RandRange(-1.0, 1.0), (float)GD.RandRange(-1.0, 1.0), (float)GD.RandRange(-1.0, 1.0));
			// Add a perturbation/deflection from the initial random vector by an adjustable percentage
			randomDirection = (direction + (randomDirection * CrackRandomDirectionPercent)).Normalized();

			// Rotate the position towards the final random direction
			localPos = new Basis(randomDirection, Mathf.DegToRad(AnglePerCrack)) * localPos;

			// Each step rotates the previous point about the core's origin by AnglePerCrack
			// degrees, so the crack curves around the core rather than running straight.
			worldPos = entity.GlobalTransform * localPos;
			// Copy the position for the closure; worldPos keeps changing each iteration, so
			// capturing it directly would make every delayed hole use the last point.
			var tempPos = worldPos;
			// Step i carves after (i + 1) * CrackDelay seconds, so with 10 steps and 0.1 the crack
			// grows over one second; the first hole is carved at once.
			WaitJob.Create((_) =>
			{
				// Check if the entity is still valid, if something spawns from this
				// before the wait job completes and destroys the main entity (such as the enemy or body part)
				// then this would cause the game to crash
				if (GodotExtensions.IsValid(this))
				{
					CreateHoleAt(tempPos);
				}
			}, (i + 1) * CrackDelay);
		}
	}

	void CreateHoleAt(Vector3 worldPos)
	{
		ProceduralCaveComponent.Instance.VoxelField.AddSphere(worldPos, CrackRadius);
		var entity = this.GetEntity<StaticBody3DEntity>();
		// Pushes two more spheres outward from the core centre, one unit apart, so a hit gouges a
		// short tunnel instead of a single dimple.
		for (int i = 0; i < 2; i++)
		{
			// If worldPos equals the core centre the difference is zero and no outward step
			// happens.
			var directionResult = (worldPos - entity.GlobalPosition).Normalized();
			worldPos += directionResult;

			ProceduralCaveComponent.Instance.VoxelField.AddSphere(worldPos, CrackRadius);
		}
		ParticleMaterial.HitClip.Play(worldPos);
		SpawnParticles(worldPos);
	}

	void SpawnParticles(Vector3 pos)
	{
		DynamicParticleManager.Instance.SpawnParticleSystem(ParticleSystem, pos, ParticleMaterial.ParticleColor);
	}
}
