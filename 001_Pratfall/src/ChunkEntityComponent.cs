/*
 * Tracks which voxel chunk and entity id an entity belongs to. Each value lives in a replicated
 * network variable when the entity has a valid network component and ForceNoNetwork is off, and in
 * a plain local field otherwise. OnReady registers the replicated variables with the network
 * component. OnStart registers the entity with the cave's voxel field, or frees it if its chunk is
 * not loaded and rendering. Destroying the entity unregisters it from its chunk and reports it as
 * despawned, and a death event reports it as dead.
 */
using Godot;
using Godot.Collections;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class ChunkEntityComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public bool SkipChunkCheck = false;
    [Export] public bool ForceNoNetwork = false;
    /// <summary>
    /// Replicated flag for networked entities. When it changes to true, the handler attached in
    /// OnReady sets SkipChunkCheck, so OnStart skips chunk registration. Changing it back to false
    /// never clears SkipChunkCheck.
    /// </summary>
    public NetworkVarBool SkipChunkCheckOnStart = new(false);
    public bool IsPooled;

    private NetworkVarULong _entityId = new(0);
    private ulong _offlineEntityId;

    private NetworkVarVector3I _chunkId = new(new(0, 0, 0));
    private Vector3I _offlineChunkId;

    /// <summary>
    /// The network or offline branch is chosen again on every call. A value set while the network
    /// component was invalid is not seen once it becomes valid, and the reverse also holds.
    /// </summary>
    public Vector3I GetChunkId()
    {
        if (!ForceNoNetwork && Entity.NetworkComponent.IsValid())
        {
            return _chunkId.Value;
        }
        else
        {
            return _offlineChunkId;
        }
    }
    public void SetChunkId(Vector3I id)
    {
        if (!ForceNoNetwork && Entity.NetworkComponent.IsValid())
        {
            _chunkId.Value = id;
        }
        else
        {
            _offlineChunkId = id;
        }
    }
    public ulong GetEntityId()
    {
        if (!ForceNoNetwork && Entity.NetworkComponent.IsValid())
        {
            return _entityId.Value;
        }
        else
        {
            return _offlineEntityId;
        }
    }
    public void SetEntityId(ulong id)
    {
        if (!ForceNoNetwork && Entity.NetworkComponent.IsValid())
        {
            _entityId.Value = id;
        }
        else
        {
            _offlineEntityId = id;
        }
    }

    public void OnReady()
    {
        if (!ForceNoNetwork && Entity.NetworkComponent.IsValid())
        {
            // All three variables are registered with the Reliable send option. GetChunkId and
            // GetEntityId return the replicated values from then on.
            Entity.NetworkComponent.RegisterVar(_chunkId, NetworkMessageSendOption.Reliable);
            Entity.NetworkComponent.RegisterVar(_entityId, NetworkMessageSendOption.Reliable);
            Entity.NetworkComponent.RegisterVar(SkipChunkCheckOnStart, NetworkMessageSendOption.Reliable);
            SkipChunkCheckOnStart.OnValueChanged += (b) =>
            {
                if (b)
                {
                    SkipChunkCheck = true;
                }
            };

        }
        else
        {
            // Offline, the network variables are never registered, so error reporting on them is
            // switched off.
            _chunkId.EmitNetworkComponentError = false;
            _entityId.EmitNetworkComponentError = false;
            SkipChunkCheckOnStart.EmitNetworkComponentError = false;
        }
    }

    public void OnStart()
    {
        if (!SkipChunkCheck && ProceduralCaveComponent.Instance.IsValid())
        {
            // Non-authoritative copies of a networked entity skip this step. Only the authority,
            // or an entity running without network, registers itself or frees itself.
            if (ForceNoNetwork || !Entity.NetworkComponent.IsValid() || Entity.NetworkComponent.HasAuthority())
            {
                Register();
            }
        }
        // Entities with hit points report their death to the cave through MarkDead.
        if (Entity.HitPointsComponent.IsValid())
        {
            Entity.DeathComponent.OnDeath += MarkDead;
        }
    }

    public void Register()
    {
        // The chunk id must already be set, because it is read here. If the cave or its voxel
        // field is missing, or the chunk is unloaded or not rendered, the entity is freed instead
        // of being registered.
        if (ProceduralCaveComponent.Instance.IsValid() && ProceduralCaveComponent.Instance.VoxelField != null && ProceduralCaveComponent.Instance.VoxelField.IsChunkLoadedAndShouldRender(GetChunkId()))
        {
            ProceduralCaveComponent.Instance.VoxelField.RegisterEntityOnChunk(GetChunkId(), Entity);
        }
        else
        {
            GetEntity<Node3D>().QueueFree();
        }
    }
    public void UnRegister()
    {
        if (ProceduralCaveComponent.Instance.IsValid() && ProceduralCaveComponent.Instance.VoxelField != null)
        {
            ProceduralCaveComponent.Instance.VoxelField.UnregisterEntityOnChunk(GetChunkId(), Entity);
        }
    }

    /// <summary>
    /// Runs whether or not Register succeeded. The entity is marked despawned by its entity id, and
    /// is only unregistered when a voxel field exists.
    /// </summary>
    public void OnDestroy()
    {
        if (ProceduralCaveComponent.Instance.IsValid())
        {
            ProceduralCaveComponent.Instance.MarkObjectAsDespawned(GetEntityId());
            if (ProceduralCaveComponent.Instance.VoxelField != null)
            {
                ProceduralCaveComponent.Instance.VoxelField.UnregisterEntityOnChunk(GetChunkId(), Entity);
            }
        }
    }

    public void MarkDead()
    {
        if (ProceduralCaveComponent.Instance.IsValid())
        {
            ProceduralCaveComponent.Instance.MarkObjectAsDead(GetEntityId());
        }
    }

    #region Entity
    private IEntity __internalEntity = null;
    /// <summary>
    /// The backing field is passed by ref so that EcsHelper can resolve the owning entity and store
    /// it there.
    /// </summary>
    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
    public T GetEntity<T>() where T : class => Entity.CastEntityTo<T>();
    public ComponentType GetComponentType() => ComponentType.ChunkEntityComponent;
    public void RegisterComponent() => EcsHelper.RegisterComponent(this);
    #endregion Entity

    #region Lifecycle
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;
    /// <summary>
    /// Godot notifications are forwarded to LifecycleHelper together with this component acting as
    /// the handler.
    /// </summary>
    public override void _Notification(int what)
    {
        this.ProcessNotification(what);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
    #endregion Lifecycle
}
