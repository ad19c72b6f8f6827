/*
 * Pools rigid-body particles and launches bursts of them. OnReady builds a 50-body pool from
 * ParticleScene and publishes Instance. SpawnParticleSystem places, scales, tints and throws
 * NumParticles bodies, then schedules a wait, a shrink and a return to the pool. OnDestroy tears
 * the pool down, and SpawnParticleSystem needs OnReady to have run first.
 */
using Godot;

[GlobalClass]
public partial class DynamicParticleManager : Node3D, IEntity
{
    public void OnReady()
    {
        _pool = new (ParticleScene, 50);
        Instance = this;
    }

    public void OnDestroy()
    {
        _pool.Destroy();
    }

    public void SpawnParticleSystem(DynamicParticleSystem system, Vector3 position, Color albedo)
    {
        if (LevelManager.GetActiveWorldRoot(out var parent) is false) return;

        // Copies the shared material so that setting this burst's albedo leaves Material and
        // earlier bursts unchanged.
        var material = (StandardMaterial3D)Material.Duplicate();
        material.AlbedoColor = albedo;

        for (int i = 0; i < system.NumParticles; i++)
        {
            var particle = _pool.Get(parent);
            particle.GetChildOfType<MeshInstance3D>().SetMaterialOverride(material);
            
            // Randomize spawn offsets within SpawnRadius
            Vector3 spawnOffset = new Vector3(
                (float)GD.RandRange(-system.SpawnRadius, system.SpawnRadius),
                (float)GD.RandRange(-system.SpawnRadius, system.SpawnRadius),
                (float)GD.RandRange(-system.SpawnRadius, system.SpawnRadius)
            );

            // Each axis gets an independent offset in [-SpawnRadius, SpawnRadius], so spawn
            // positions fill a cube.
            Vector3 randomizedPosition = position + spawnOffset;
            particle.GlobalPosition = randomizedPosition;

            // Randomize scale within MinScale and MaxScale
            Vector3 particleScale = Vector3.One * (float)GD.RandRange(MinScale, MaxScale) * system.Scale;
            // Example: a roll of 1.2 with system.Scale 2 gives a uniform scale of 2.4.
            particle.Scale = particleScale;

            // Randomize velocity within VelocityRange
            float velocityStrength = (float)GD.RandRange(system.VelocityRange.X, system.VelocityRange.Y);
            Vector3 velocity = Vector3.Zero;
            if (system.RandomVelocity)
            {
                velocity.X += (float)GD.RandRange(-1.0, 1.0);
                velocity.Y += (float)GD.RandRange(-1.0, 1.0);
                velocity.Z += (float)GD.RandRange(-1.0, 1.0);

                velocity = velocity.Normalized() * velocityStrength;
            }
            else
            {
                // Pushes outward from the burst centre. With SpawnRadius 0 the offset is zero and
                // Normalized gives a zero vector, so there is no impulse.
                velocity = (randomizedPosition - position).Normalized() * velocityStrength;
            }
            
            particle.ApplyCentralImpulseSafe(velocity);

            var angularVelocity = Vector3.Zero;
            angularVelocity.X += GD.RandRange(0, 360);
            angularVelocity.Y += GD.RandRange(0, 360);
            angularVelocity.Z += GD.RandRange(0, 360);
            // Despite its name, angularVelocity sets a random starting orientation in whole
            // degrees, not a spin.
            particle.RotationDegrees = angularVelocity;

            float lifetime = (float)GD.RandRange(system.LifeTime.X, system.LifeTime.Y);

            WaitJob.Create((JobHandle j) => {
                if (!particle.IsValid()) return;

                LerpJob.Create((LerpJob j, float p) =>
                {
                    if (!particle.IsValid() || !system.IsValid()) return;
                    // Shrinks from the spawn scale toward 0.01 as p runs from 0 to 1. The validity
                    // checks cover a particle or system freed mid-shrink.
                    particle.Scale = particleScale.Lerp(Vector3.One * 0.01f, p);
                }, (JobHandle j) => { if (particle.IsValid() && _pool != null) _pool.Return(particle); }, duration: system.ShrinkDuration);
            }, lifetime);
        }
    }

    [Export] public float MinScale = 0.5f;
    [Export] public float MaxScale = 1.5f;

    [Export] public StandardMaterial3D Material;

    public static DynamicParticleManager Instance;

    [Export]
    public PackedScene ParticleScene;

    private NodePool<RigidBody3D> _pool;
}
