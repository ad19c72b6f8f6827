/*
 * Starts the particles on start, then frees the owning entity after LifeTime seconds.
 */
using Godot;

[RequireComponent<NetworkComponent>]
[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class ParticleComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public GpuParticles3D Particles3D;
    [Export] public float LifeTime = 3f;
    
    public void OnStart()
    {
        Particles3D.Emitting = true;
        
        WaitJob.Create((j) =>
        {
            // Skips the free if this component was removed before the wait ended.
            if (this.IsValid())
            {
                GetEntity<Node3D>().QueueFree();
            }
        }, LifeTime);
    }
}
