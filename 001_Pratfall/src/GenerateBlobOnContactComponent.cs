/*
 * Turns a dropped object into a lump of cave material. Once armed, its first physics contact adds
 * a sphere of voxels at the contact point and removes the object. Only the peer with network
 * authority reacts to contacts: it carves locally, then sends an explode event with the position
 * so other peers add the same sphere in their event handler. MaterialId selects the cave material,
 * both for the voxels and for tinting the blob mesh and particles at start.
 */
using System.Runtime.CompilerServices;
using Godot;
using Godot.Collections;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class GenerateBlobOnContactComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public InteractableComponent Interactable;
    [Export] public MeshInstance3D BlobMesh;
    [Export] public GpuParticles3D Particles3D;

    [Export] public float Radius = 1.0f;
    /// <summary>
    /// Registered as a network variable in OnReady. The tint reads it once in OnStart, while each
    /// blob reads it again, so a later change affects the voxels but not the tint.
    /// </summary>
    public NetworkVarByte MaterialId = new();

    /// <summary>
    /// Set only on the authority peer through Activate, and checked in OnNewContact so contacts
    /// before the drop are ignored.
    /// </summary>
    private bool _isActive = false;

    private IEntity __internalEntity;

    public void OnReady()
    {
        Entity.NetworkComponent.RegisterVar(MaterialId);
    }

    public void OnStart()
    {
        Entity.ContactListenerComponent.OnNewContact += OnNewContact;
        
        // A drop arms the blob only when the callback's third argument is true, and the object
        // then stops being interactable.
        Interactable.OnDropped += (component, holder, _) =>
        {
            if (_)
            {
                Interactable.IsInteractable = false;
                Activate();
            }
        };
        Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;

        if (ProceduralCaveComponent.Instance.IsValid())
        {
            var surfInfo = ProceduralCaveComponent.Instance.GetMaterialForId(MaterialId.Value);
            // The material is duplicated so the tint stays on this blob; recolouring the shared
            // resource would recolour every blob using it.
            var mat = (StandardMaterial3D)BlobMesh.GetSurfaceOverrideMaterial(0)!.Duplicate(false);
            mat.AlbedoColor = surfInfo.ParticleColor;
            BlobMesh.SetSurfaceOverrideMaterial(0, mat);

            var mesh = (Mesh)Particles3D.GetDrawPassMesh(0)!.Duplicate(false);
            // The draw-pass mesh and its material are duplicated for the same reason, so the particles
            // take this blob's colour alone.
            var mat2 = (StandardMaterial3D)mesh!.SurfaceGetMaterial(0)!.Duplicate(false);
            mat2.AlbedoColor = surfInfo.ParticleColor;
            mesh.SurfaceSetMaterial(0, mat2);
            Particles3D.SetDrawPassMesh(0, mesh);
        }
    }
    
    public void Activate()
    {
        // Non-authority peers never arm, so they carve only when the explode event arrives.
        if (Entity.NetworkComponent.HasAuthority())
        {
            _isActive = true;
        }
    }

    public void OnDestroy()
    {
        Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
    }

    private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        if (eventId == Constants.EventIdExplode)
        {
            var vec3 = eventData.GetEvent<NetworkEvent<Vector3>>();
            GenerateBlob(vec3.Value);
        }
    }

    private void OnNewContact(PhysicsContact contact)
    {
        if (_isActive && this.IsValid() && Entity.NetworkComponent.HasAuthority())
        {
            GenerateBlob(contact.Position);
            // Reliable delivery keeps other peers' caves in step with the sphere this peer has
            // already added.
            Entity.NetworkComponent.SendEvent(Constants.EventIdExplode, new NetworkEvent<Vector3>(contact.Position),
                NetworkMessageSendOption.Reliable);
            
            // Freeing the entity right after the first carve limits each object to one blob.
            this.GetEntity<Node3D>().QueueFree();
        }
    }

    private void GenerateBlob(Vector3 pos)
    {
        // Without a valid cave or voxel field, the call returns without adding anything.
        if (!ProceduralCaveComponent.Instance.IsValid() || ProceduralCaveComponent.Instance.VoxelField == null) return;
        
        var surfInfo = ProceduralCaveComponent.Instance.GetMaterialForId(MaterialId.Value);
        
        ProceduralCaveComponent.Instance.VoxelField.AddSphere(pos, Radius, surfInfo);
    }

    #region Component Boilerplate

    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);

    public T GetEntity<T>() where T : class
    {
        return EcsHelper.CastEntityTo<T>(Entity);
    }

    public ComponentType GetComponentType()
    {
        return ComponentType.GenerateBlobOnContactComponent;
    }

    public void RegisterComponent()
    {
        EcsHelper.RegisterComponent<GenerateBlobOnContactComponent>(this);
    }

    #endregion

    #region Lifecycle Boilerplate

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType()
    {
        return LifecycleUpdateType.None;
    }

    public override void _Notification(int what) => ProcessNotification(what);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what)
    {
        LifecycleHelper.ProcessNotification(this, this, what);
    }

    #endregion
}
