/*
 * Spins a node at a steady rate after one activation strategy fires, and stops when a second one
 * fires. OnReady replaces each exported strategy with an instance bound to the entity and the
 * interactable. Each callback only toggles Enabled, and OnDestroy cleans both up. Each update
 * while enabled adds elapsed time and sets the rotation.
 */
using Godot;
using Godot.Collections;

[RequireComponent<NetworkComponent>]
[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class RotateComponent : Godot.Node, IComponent, ILifecycleHandler
{
    [Export] public InteractableComponent InteractableComponent;
    [Export] public Vector3 AxisSpeed = new Vector3(0, 0, 0);
    [Export] public bool Enabled;
    [Export] public Godot.Node3D NodeToRotate;
    [Export] public ActivationStrategy ActivationStrategy;
    [Export] public ActivationStrategy StopActivationStrategy;
    
    /// <summary>
    /// Seconds counted only while Enabled, and never reset.
    /// </summary>
    private float _time = 0;
    
    public void OnReady()
    {
        ActivationStrategy = ActivationStrategy.Instantiate(Entity, InteractableComponent, (entity, activation) =>
        {
            this.Enabled = true;
        });
        
        this.StopActivationStrategy = this.StopActivationStrategy.Instantiate(Entity, InteractableComponent, (entity, activation) =>
        {
            this.Enabled = false;
        });
    }
    
    public void OnDestroy()
    {
        this.ActivationStrategy.CleanupIfNotNull();
        this.StopActivationStrategy.CleanupIfNotNull();
    }
    
    public void OnUpdate(double delta)
    {
        if (Enabled)
        {
            _time += (float)delta;
            // Sets an absolute angle rather than adding a step: AxisSpeed (0, 90, 0) after 2
            // enabled seconds gives Y = 180 degrees, and re-enabling resumes from the stored
            // angle.
            NodeToRotate.RotationDegrees = _time * this.AxisSpeed;
        }
    }

    public override void _Notification(int what) => this.ProcessNotification(what);
}
