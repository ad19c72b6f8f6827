/*
 * Draws a networked segment between two replicated points. The start and end positions are
 * registered for syncing on ready. On start the entity is centred between them and aimed at the
 * end, and the mesh, collision shape and optional particles are stretched to the segment's length.
 */
using Godot;

[RequireComponent<NetworkComponent>]
[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class LineComponent: Node3D, IComponent, ILifecycleHandler
{
    [Export] public Node3D Mesh;

    [Export] public CollisionShape3D CollisionShape;

    [Export] public GpuParticles3D Particles;

    /// <summary>
    /// Endpoints in global space; OnStart reads them to place and orient the entity, and
    /// UpdateVisualProgress reads them each call.
    /// </summary>
    public NetworkVarVector3 StartPosition = new NetworkVarVector3(new Vector3());

    public NetworkVarVector3 EndPosition = new NetworkVarVector3(new Vector3());

    private float _visualProgress = 1f;

    public void OnReady()
    {
        Entity.NetworkComponent.RegisterVar(StartPosition);
        Entity.NetworkComponent.RegisterVar(EndPosition);
    }

    public void OnStart()
    {
        var node = this.GetEntity<Node3D>();
        node.GlobalPosition = (StartPosition.Value + EndPosition.Value) / 2;
        node.LookAtSafe(EndPosition.Value);

        UpdateVisualProgress(1f);

        if (Particles.IsValid())
        {
            // The material is duplicated so that stretching its emission box for this line does
            // not alter a material resource shared with other particle nodes.
            var mat = (ParticleProcessMaterial) Particles.ProcessMaterial.Duplicate();
            mat.EmissionBoxExtents = new Vector3(mat.EmissionBoxExtents.X, mat.EmissionBoxExtents.Y, (EndPosition.Value - StartPosition.Value).Length());
            Particles.ProcessMaterial = mat;
            Particles.Emitting = true;
            // Reparenting to the entity's parent detaches the particles from this node; the wait
            // job frees them only if they still exist by then.
            Particles.Reparent(node.GetParentNode3D());
            WaitJob.Create((j) =>
            {
                if (Particles.IsValid())
                    Particles.QueueFree();
            }, 3);
        }
    }

    /// <summary>
    /// Progress grows the mesh outward from the start point. With start (0,0,0), end (0,0,10) and
    /// progress 0.5, the Z scale is 5 and the mesh centre is (0,0,2.5).
    /// </summary>
    public void UpdateVisualProgress(float progress)
    {
        _visualProgress = progress;
        Mesh.Scale = new Vector3(1f, 1f, (EndPosition.Value - StartPosition.Value).Length() * _visualProgress);
        Mesh.GlobalPosition = (StartPosition.Value + (StartPosition.Value + (EndPosition.Value - StartPosition.Value) * _visualProgress)) / 2;
        // At near-zero progress the collision shape keeps its last non-zero scale instead of
        // copying the mesh scale.
        if(!Mesh.Scale.IsZeroApprox())
            CollisionShape.Scale = Mesh.Scale;
    }
    
    public override void _Notification(int what) => this.ProcessNotification(what);
}
