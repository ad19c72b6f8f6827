/*
 * Sets the rigid body spinning each time the activation strategy fires for the interactable, using
 * SpinVelocity as is or, when Randomize is nonzero, a per-axis randomized version.
 */
using Godot;

[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class InteractableSpinComponent : Node, IComponent {
    [ExportCategory("Mappings")]
    [Export]public InteractableComponent InteractableComponent;
    [Export]public RigidBody3D RigidBody3D;
    [ExportCategory("Settings")]
    [Export]public Vector3 SpinVelocity;
    [Export]public float Randomize;
    [Export]public ActivationStrategy SpinActivation;
    float _startGravityScale;

    public void OnReady()
    {
        _startGravityScale = RigidBody3D.GravityScale;
        // The exported strategy is replaced by what Instantiate returns, and OnDestroy cleans up
        // that returned value.
        SpinActivation = SpinActivation.Instantiate(Entity, this.InteractableComponent, (entity, activation) => {
            if(Randomize != 0) 
                RigidBody3D.AngularVelocity = new Vector3(GetRandomizedValue(SpinVelocity.X), GetRandomizedValue(SpinVelocity.Y), GetRandomizedValue(SpinVelocity.Z));
            else RigidBody3D.AngularVelocity = SpinVelocity;
		});
    }

    public void OnDestroy()
    {
        SpinActivation.CleanupIfNotNull();
    }
    private float GetRandomizedValue(float spin) {
        var randomized = (float)GD.RandRange(-Randomize, Randomize);
        var sign = Mathf.Sign(GD.Randf() - 0.5f);
        // Each axis flips sign at random, then shifts by up to Randomize. For example, spin 5 with
        // Randomize 1 gives a value from -6 to -4 or from 4 to 6.
        return spin * sign + randomized;
    }
}
