/*
 * Six clickable dials, grouped as blue, red and set with a 0 and a 10 dial each, each hold a
 * networked digit from 0 to 9 and turn a mesh to match it. OnReady registers the six
 * NetworkVarInts with the entity's NetworkComponent and subscribes each one's change event to
 * HandleRotation for its own mesh and job handle. OnStart subscribes the interactables so that
 * only the peer with authority raises a digit. Every peer then animates from the value-changed
 * event.
 */
using Godot;
using System.ComponentModel;
using System.Runtime.CompilerServices;

[RequireComponent<NetworkComponent>]
[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class InteractableScoreCounterRadialComponent : Node, IComponent, ILifecycleHandler
{
    private IEntity __internalEntity;
    [EditorBrowsable(EditorBrowsableState.Never)]
    public IEntity Entity { get => EcsHelper.GetEntityRef(ref __internalEntity, this); }
    [EditorBrowsable(EditorBrowsableState.Never)]
    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);

    /// <summary>
    /// Angles in degrees about the X axis, indexed by the digit, so at least ten entries are needed
    /// for digits 0 to 9.
    /// </summary>
    [Export] public float[] Rotations;
    [Export] public Curve RotationCurve;
    [Export]  public float RotationDuration = 0.2f;
    [Export] public AudioClip RotateClip;

    [Export] public InteractableComponent InteractableCountBlue0;
    [Export] public InteractableComponent InteractableCountBlue10;
    [Export] public InteractableComponent InteractableCountRed0;
    [Export] public InteractableComponent InteractableCountRed10;
    [Export] public InteractableComponent InteractableCountSet0;
    [Export] public InteractableComponent InteractableCountSet10;

    [Export] public Node3D MeshBlue0;
    [Export] public Node3D MeshBlue10;
    [Export] public Node3D MeshRed0;
    [Export] public Node3D MeshRed10;
    [Export] public Node3D MeshSet0;
    [Export] public Node3D MeshSet10;
    
    /// <summary>
    /// Each digit starts at 0 and is written only by the authority in OnStart.
    /// </summary>
    NetworkVarInt _countBlue0 = new(0);
    NetworkVarInt _countBlue10 = new(0);
    NetworkVarInt _countRed0 = new(0);
    NetworkVarInt _countRed10 = new(0);
    NetworkVarInt _countSet0 = new(0);
    NetworkVarInt _countSet10 = new(0);
    
    
    // Job handles
    private JobHandle _rotationJobBlue0;
    private JobHandle _rotationJobBlue10;
    private JobHandle _rotationJobRed0;
    private JobHandle _rotationJobRed10;
    private JobHandle _rotationJobSet0;
    private JobHandle _rotationJobSet10;
    
    // Networking
    public void OnReady()
    {
        Entity.NetworkComponent.RegisterVar(_countBlue0);
        Entity.NetworkComponent.RegisterVar(_countBlue10);
        Entity.NetworkComponent.RegisterVar(_countRed0);
        Entity.NetworkComponent.RegisterVar(_countRed10);
        Entity.NetworkComponent.RegisterVar(_countSet0);
        Entity.NetworkComponent.RegisterVar(_countSet10);

        // The handle field is passed by ref, so HandleRotation stores the new job back into it for
        // the next cancel.
        _countBlue0.OnValueChanged += i => HandleRotation(MeshBlue0, i, ref _rotationJobBlue0);
        _countBlue10.OnValueChanged += i => HandleRotation(MeshBlue10, i, ref _rotationJobBlue10);
        _countRed0.OnValueChanged += i => HandleRotation(MeshRed0, i, ref _rotationJobRed0);
        _countRed10.OnValueChanged += i => HandleRotation(MeshRed10, i, ref _rotationJobRed10);
        _countSet0.OnValueChanged += i => HandleRotation(MeshSet0, i, ref _rotationJobSet0);
        _countSet10.OnValueChanged += i => HandleRotation(MeshSet10, i, ref _rotationJobSet10);
    }

    private void HandleRotation(Node3D mesh, int target, ref JobHandle job)
    {
        RotateClip.Play(mesh.GlobalPosition);
        // Stopping the previous lerp keeps two jobs from writing the same mesh's rotation at once.
        Job.Cancel(ref job);
        
        var startRotation = mesh.Rotation;
        // A change to 0 starts from a fixed -36 degrees instead of wherever the previous digit
        // left the mesh.
        if (target == 0)
            startRotation = new Vector3(Mathf.DegToRad(-36), 0, 0); // Special case for 0
        
        job = LerpJob.Create(
            (_, d) =>
            {
                // The job can still tick after this component or the mesh has been freed, so the
                // step is skipped then.
                if (!this.IsValid() || !mesh.IsValid()) return;
                // The progress d is passed through RotationCurve before it weights the Slerp from
                // the start angle to Rotations[target].
                mesh.Rotation = startRotation.Slerp(
                    new Vector3(Mathf.DegToRad(Rotations[target]), 0, 0), 
                    RotationCurve.Sample(d)
                );
            },
            null,
            RotationDuration
        );
    }
    
    public void OnStart()
    {
        // Peers without authority ignore the interaction. Example: a value of 9 becomes (9 + 1) %
        // 10 = 0, which sends HandleRotation into its zero case.
        InteractableCountBlue0.OnInteraction += (_,_) => { if (Entity.NetworkComponent.HasAuthority()) _countBlue0.Value = (_countBlue0.Value + 1) % 10; };
        InteractableCountBlue10.OnInteraction += (_,_) => { if (Entity.NetworkComponent.HasAuthority()) _countBlue10.Value = (_countBlue10.Value + 1) % 10; };
        InteractableCountRed0.OnInteraction += (_,_) => { if (Entity.NetworkComponent.HasAuthority()) _countRed0.Value = (_countRed0.Value + 1) % 10; };
        InteractableCountRed10.OnInteraction += (_,_) => { if (Entity.NetworkComponent.HasAuthority()) _countRed10.Value = (_countRed10.Value + 1) % 10; };
        InteractableCountSet0.OnInteraction += (_,_) => { if (Entity.NetworkComponent.HasAuthority()) _countSet0.Value = (_countSet0.Value + 1) % 10; };
        InteractableCountSet10.OnInteraction += (_,_) => { if (Entity.NetworkComponent.HasAuthority()) _countSet10.Value = (_countSet10.Value + 1) % 10; };
    }
    
    /// <summary>
    /// Hands each Godot notification to ProcessNotification, which forwards it to LifecycleHelper.
    /// </summary>
    public override void _Notification(int what) => ProcessNotification(what);
    
    [EditorBrowsable(EditorBrowsableState.Never)]
    public ComponentType GetComponentType() => ComponentType.InteractableScoreCounterRadialComponent;
    [EditorBrowsable(EditorBrowsableState.Never)]
    public void RegisterComponent() => EcsHelper.RegisterComponent<InteractableScoreCounterRadialComponent>(this);
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
}
