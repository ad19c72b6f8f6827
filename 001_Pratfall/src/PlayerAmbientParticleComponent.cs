/*
 * Keeps one ambient GPU particle system as a child, matching the biome found at the entity's
 * rounded position through ProceduralCaveComponent, and only on the peer with network authority.
 * Each update looks up the biome index and its mapping, and swaps systems when the biome changes.
 * In the hub the current system is freed instead. The lifecycle helper drives OnUpdate through the
 * notification hook.
 */
using System.Runtime.CompilerServices;
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class PlayerAmbientParticleComponent : Node3D, IComponent, ILifecycleHandler
{
    [Export]
    public float ParticleFadeoutDuration = 8f;
    
    /// <summary>
    /// Biome whose particles are currently shown; it is compared by reference to detect a change.
    /// </summary>
    private BiomeConfig _lastBiome;
    private GpuParticles3D _particleSystem;

    public void OnUpdate(double delta)
    {
        if (!Entity.NetworkComponent.HasAuthority()) return;
        
        if (WorldEntity.Instance.IsValid() && WorldEntity.Instance.IsHub)
        {
            if (_particleSystem.IsValid())
            {
                _particleSystem.QueueFree();
                // Clearing the last biome makes the particles reappear once the entity leaves the
                // hub, even in the same biome.
                _lastBiome = null;
            }
            return;
        }
        
        Node3D entity = this.GetEntity<Node3D>();
        int biomeIndex = ProceduralCaveComponent.Instance.GetIndexForDepthPosition(entity.GlobalPosition.RoundToVector3I());
        BiomeDepthMapping biomeMapping = ProceduralCaveComponent.Instance.GetBiomeMappingForDepthIndex(biomeIndex);
        
        // Try to update the particle system
        if (biomeMapping != null && _lastBiome != biomeMapping.Biome && biomeMapping.Biome.AmbientParticlesScene != null)
        {
            _lastBiome = biomeMapping.Biome;

            if (_particleSystem.IsValid())
            {
                GpuParticles3D oldSystem = _particleSystem;
                // The old system stops emitting but stays alive for ParticleFadeoutDuration
                // seconds, 8 by default, so particles already emitted can finish before it is
                // freed.
                oldSystem.Emitting = false;
                WaitJob.Create(j =>
                {
                    if (oldSystem.IsValid()) oldSystem.QueueFree();
                }, this.ParticleFadeoutDuration, null);
            }
            _particleSystem = (GpuParticles3D) _lastBiome.AmbientParticlesScene.Instantiate();
            AddChild(_particleSystem);
        }
    }

    #region Component setup
    #region Variables
    private IEntity __internalEntity;
    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
    #endregion
    #region Minimum Component
    public ComponentType GetComponentType() => ComponentType.PlayerAmbientParticleComponent;
    public void RegisterComponent() => EcsHelper.RegisterComponent(this);
    #endregion
    #region Lifecycle Methods
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.Update;
    
    public override void _Notification(int what) => this.ProcessNotification(what);
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
    #endregion
    #endregion
}
