/*
 * Carves a fixed solid region into the shared procedural cave voxel field at the entity's
 * position. In OnStart it builds a chunk ChunkSize voxels wide and registers it with
 * ProceduralCaveComponent.Instance's field, centred on the entity and filled with maximum density.
 * It then marks the chunk dirty and stamps the exported SDF mesh at the chunk's centre. Godot
 * notifications are passed on to LifecycleHelper, and Material, MaterialConfig and Mesh must be
 * set before OnStart reads them.
 */
using Godot;


[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
[ScriptPath("res://src/VoxelFieldComponent.cs")]
public partial class VoxelFieldComponent : Node3D, IComponent, ILifecycleHandler {
    #region Properties
    [Export] public int ChunkSize = 10;

    VoxelChunk3DComponent _chunk;
    private IEntity __internalEntity;
    public void OnStart()
    {
        var selfNode = this.GetEntity<Node3D>();
        _chunk = new VoxelChunk3DComponent(ChunkSize, this,null,Vector3.Zero);
        // The material is set before the chunk is added, so the field receives a chunk that
        // already has it.
        _chunk.Material = Material;
        var voxelField = ProceduralCaveComponent.Instance.VoxelField;
        // Subtracting half of ChunkSize on every axis centres the chunk on the entity, so
        // ChunkSize 10 with the entity at (4,0,0) gives an origin of (-1,-5,-5). The fill function
        // and the default value are both density float.MaxValue with material 1. _chunk is
        // replaced by the chunk AddCustomChunk returns, so the later calls use that one.
        _chunk = voxelField.AddCustomChunk(_chunk, selfNode.GlobalPosition - Vector3.One * ChunkSize * 0.5f, ChunkSize, (pos) => new VoxelData() { density = float.MaxValue, materialId = 1 }, new VoxelData() { density = float.MaxValue, materialId = 1 });
        _chunk.SetDirty();
        // This is the chunk-local centre, for example (5,5,5) when ChunkSize is 10.
        var center = Vector3.One * ChunkSize * 0.5f; 
        voxelField.AddMesh(center, Mesh, Transform3D.Identity, MaterialConfig, false,_chunk,false);
    }
    #endregion
    #region Exports
    [Export] public Material Material;
    [Export] public MaterialConfig MaterialConfig;
    [Export] public MeshSDF Mesh;
    
    #endregion
    #region Public Methods

    public IEntity Entity { get => EcsHelper.GetEntityRef(ref __internalEntity, this); }
    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
    public ComponentType GetComponentType() => ComponentType.VoxelFieldComponent;
    public void RegisterComponent() => EcsHelper.RegisterComponent(this);
    public void OnDestroy() { }

    #endregion

    #region Lifecycle

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);

    #endregion

    #region Godot

    public override void _Notification(int what) { ProcessNotification(what); }

    #endregion

}
