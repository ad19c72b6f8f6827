/*
 * Turns on a particle emitter when the node is ready, either at once or after Delay seconds, and
 * turns it off again LifeTime seconds after it started.
 */
using Godot;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class EmitParticlesOnStartComponent : Node, IComponent
{
    [Export] public GpuParticles3D Particles3D;
    [Export] public float LifeTime = 1f;
    [Export] public float Delay = 0;
    
    public override void _Ready()
    {
        // Only an exact zero skips the wait job.
        if (Delay != 0)
        { 
            WaitJob.Create(j =>
            {
                EmitParticles();
            }, Delay);
        }
        else
        {
            EmitParticles();
        }
    }
    
    void EmitParticles()
    {
        if (Particles3D.IsValid())
        {
            Particles3D.Emitting = true;
            
            WaitJob.Create(j =>
            {
                // The emitter is checked again because it may have been freed during the LifeTime
                // wait.
                if (Particles3D.IsValid())
                {
                    Particles3D.Emitting = false;
                }
                
            }, LifeTime);
        }
    }
}
