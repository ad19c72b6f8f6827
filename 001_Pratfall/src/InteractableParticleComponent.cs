/*
 * Drives a GpuParticles3D from interactable activations: one strategy turns emission on, another
 * turns it off, and a third hands the particles over to a timed removal. OnReady replaces each
 * exported strategy with the instance Instantiate returns, bound to a callback, and OnDestroy
 * cleans up whatever those fields then hold. The delayed removal moves the particles out from
 * under this node so they can keep playing until a wait job frees them.
 */
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class InteractableParticleComponent : Node, IComponent
{
    [ExportCategory("Mappings")]
    [Export] public InteractableComponent InteractableComponent;
    [Export] public GpuParticles3D Particles;
    
    [ExportCategory("Settings")]
    [Export] public float DestroyDelay;
    [Export] public ActivationStrategy StartEmittingActivation;
    [Export] public ActivationStrategy StopEmittingActivation;
    [Export] public ActivationStrategy DelayDestroyActivation;
    
    JobHandle _delayJob;
    
    public void OnReady()
    {
        StartEmittingActivation = StartEmittingActivation.Instantiate(Entity, InteractableComponent, (entity, activation) =>
        {
            if (GodotExtensions.IsValid(Particles))
            {
                Particles.Emitting = true;
            }
        });
        
        StopEmittingActivation = StopEmittingActivation.Instantiate(Entity, InteractableComponent, (entity, activation) =>
        {
            if (GodotExtensions.IsValid(Particles))
            {
                Particles.Emitting = false;
            }
        });
        
        DelayDestroyActivation = DelayDestroyActivation.Instantiate(Entity, InteractableComponent, (entity, activation) =>
        {
            if (GodotExtensions.IsValid(this))
            {
                DelayDestruction();
            }
        });
    }
    
    public void OnDestroy()
    {
        StartEmittingActivation.CleanupIfNotNull();
        StopEmittingActivation.CleanupIfNotNull();
        DelayDestroyActivation.CleanupIfNotNull();
    }

    void DelayDestruction()
    {
        // A zero or negative delay skips the removal, leaving the particles in place under this
        // node.
        if (DestroyDelay > 0.0f)
        {
            // A pending wait job means the removal is already scheduled, so repeated activations
            // add no more jobs.
            if (_delayJob.IsValid())
            {
                return;
            }
            
            if (Particles.IsValid())
            {
                //Move the particle system to root so it doesn't die with the instance.
                if (LevelManager.GetActiveWorldRoot(out Node3D root))
                {
                    // If no active world root is found, the particles stay under this node and are
                    // freed with it or by the job, whichever comes first.
                    Particles.Reparent(root);
                }
                
                _delayJob = WaitJob.Create((handle) =>
                {
                    // Checked again because the particles may already have been freed by the time
                    // the delay runs out.
                    if (Particles.IsValid())
                    {
                        Particles.QueueFree();
                    }
                }, DestroyDelay);
            }
        }
    }
}
