#pragma warning disable CS0105
using Godot;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
#pragma warning restore CS0105


[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class GenerateBridgeTrajectoryComponent : Node, IComponent, ILifecycleHandler
{
    [Export]
    public InteractableComponent Interactable;
    [Export]
    public MaterialConfig Material;
    [Export]
    public float BridgeRadius = 1f;
    [Export]
    public float Velocity = 10;
    [Export]
    public float MinTravelDistance = 1;
    [Export]
    public float MaxTravelDistance = 20;
    [Export]
    public float MaxDuration = 6;
    [Export]
    public float SpawnDelay = 0.1f;
    [Export]
    public float StartGrowDelay = 1;
    [Export]
    public float GrowYOffset;
    [Export]
    public PackedScene LightPointScene;

    [Export] public float MinDistanceToStart = 1;
    
    [Export]
    public Vector2I LeafAmountRange = new Vector2I(0, 3);
    [Export]
    public Mesh[] LeafMeshes;
    [Export]
    public float LeafLerpDuration = 0.2f;
    [Export]
    public Curve LeafScaleCurve;
    [Export]
    public float LeafBaseScale = 1f;
    [Export]
    public float LeafRadiusPercent = 0.7f;

    
    /// <summary>
    /// Unshaded, alpha-blended mesh instance built in OnStart and parented to the node two levels
    /// above this component, so it does not move with the thrown body.
    /// </summary>
    MeshInstance3D _trailMesh;
    ImmediateMesh _immediateMesh;
    List<Vector3> _trailPoints = new List<Vector3>();

    /// <summary>
    /// Sampled flight points, raised by GrowYOffset, in the order they were recorded;
    /// GenerateBridge walks them from newest to oldest.
    /// </summary>
    List<Vector3> _bridgePositions = new List<Vector3>();
    /// <summary>
    /// Registered with the network component in OnReady; while true, the body is in flight and
    /// sampling or contact can trigger the bridge.
    /// </summary>
    NetworkVarBool _isActive = new NetworkVarBool(false);
    /// <summary>
    /// Last sampled flight position; distances are measured from here, and it is only advanced when
    /// a sample is taken.
    /// </summary>
    Vector3 _lastPosition;
    float _currentTravelDistance ;

    PlayerMonitorComponent _playerMonitor;
    List<(Mesh mesh, Vector3 position, int indexInBranch)> _spawnedLeafs = new(10);

    IEntity __internalEntity;


    public override void _Notification(int what) =>
		this.ProcessNotification(what);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) =>
        LifecycleHelper.ProcessNotification(this, this, what);
	

    public IEntity Entity { 
        get =>  EcsHelper.GetEntityRef(ref __internalEntity, this); 
	}
	    
    public T GetEntity<T>() where T : class => 
        EcsHelper.CastEntityTo<T>(this.Entity);
			 
	public ComponentType GetComponentType()
	{
		return ComponentType.GenerateBridgeTrajectoryComponent;
	}

	public void RegisterComponent() =>
        EcsHelper.RegisterComponent<GenerateBridgeTrajectoryComponent>(this);

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.PhysicUpdate;

	/// <summary>
	/// Registering the var here, before OnStart subscribes to drops and contacts, lets its value be
	/// synchronized before either handler writes it.
	/// </summary>
	public void OnReady()
	{
        Entity.NetworkComponent.RegisterVar(_isActive);
        
    }
    
    public void OnStart()
    {
        Entity.ContactListenerComponent.OnNewContact += OnNewContact;
        // A throw starts tracking; a plain drop does nothing. Only the authority flips the
        // networked flag and locks ownership, but every peer disables interaction and records the
        // start position.
        Interactable.OnDropped += (component, holder, wasThrown) =>
        {
            if (wasThrown)
            {
                if(Entity.NetworkComponent.HasAuthority())
                {
                    _isActive.Value = true;
                    Entity.NetworkComponent.CanChangeOwner = false;
                }
                Interactable.IsInteractable = false;
                var node = GetEntity<RigidBody3D>();
                _lastPosition = node.GlobalPosition;
            }
        };
        Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;

        
        _immediateMesh = new ImmediateMesh();
        _trailMesh = new MeshInstance3D
        {
            Mesh = _immediateMesh,
        };
        _trailMesh.MaterialOverride = new StandardMaterial3D
        {
            AlbedoColor = new Color(1, 1, 1, 1),
            Transparency = BaseMaterial3D.TransparencyEnum.Alpha,
            ShadingMode = BaseMaterial3D.ShadingModeEnum.Unshaded
        };
        // Parented to the node two levels up and freed separately in OnDestroy.
        GetParent().GetParent().AddChild(_trailMesh);
    }

    public void OnDestroy()
    {
        Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
        if (_trailMesh.IsValid())
            _trailMesh.QueueFree();
    }

    /// <summary>
    /// Peers rebuild each segment the authority sends, so the voxel sphere and leaves appear
    /// everywhere, while only the authority schedules the sequence.
    /// </summary>
    void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        if (eventId == Constants.EventIdGenerateBranch)
        {
            var eventReceived = eventData.GetEvent<NetworkEvent<Vector3, Vector3>>();
            GenerateBridge(eventReceived.Value1, eventReceived.Value2);
        }
    }

    void OnNewContact(PhysicsContact contact)
    {
        // The flag is cleared at once so repeated contacts during StartGrowDelay schedule only one
        // bridge; GenerateBridge itself returns early on non-authority peers.
        if (_isActive.Value == true)
        {
            _isActive.Value = false;
            WaitJob.Create((j) =>
            {
                // The component may be freed during the delay.
                if (this.IsValid())
                    GenerateBridge();
            }, StartGrowDelay);
        }
    }

    public void OnPhysicsUpdate(double delta)
    {
        var entity = GetEntity<RigidBody3D>();
        // Sampling runs only on the authority; peers get the flag and bridge events from it.
        if(Entity.NetworkComponent.HasAuthority() == false)
            return;

        if (_isActive.Value)
        {
            var currentPosition = entity.GlobalPosition;
            // A sample is taken only after moving at least MinTravelDistance from the last one.
            // With MinTravelDistance 1 and MaxTravelDistance 20, roughly every metre adds a point
            // and about 20 metres of flight builds the bridge.
            if (currentPosition.DistanceSquaredTo(_lastPosition) >= MinTravelDistance * MinTravelDistance)
            {
                var distanceTraveled = entity.GlobalPosition.DistanceTo(_lastPosition);
                _currentTravelDistance += distanceTraveled;
                if (_currentTravelDistance >= MinTravelDistance)
                {
                    // The previous sample, not the current position, is stored, so the final
                    // stretch before the limit is not added.
                    _bridgePositions.Add(_lastPosition + Vector3.Up * GrowYOffset);
                }
                // Reaching the limit builds the bridge mid-air and clears the flag so later
                // contacts do nothing.
                if (_currentTravelDistance >= MaxTravelDistance)
                {
                    GenerateBridge();
                    _isActive.Value = false;
                    return;
                }
                _lastPosition = entity.GlobalPosition;
            }
        }
    }

    void GenerateBridge()
    {
        if(Entity.NetworkComponent.HasAuthority() == false)
            return;
        // A networked light prefab travels along the bridge as segments appear; it starts at the
        // first recorded point.
        var lightResult = Network.ComponentManager.SpawnNetworkPrefab(LightPointScene);
        var lightNode = lightResult.RootNode as Node3D;
        int index = 0;
        if (_bridgePositions.Count > 0)
        {
            lightNode.GlobalPosition = _bridgePositions[0];
            var firstPosition = _bridgePositions[0];
           
            // Iterates from the newest point back toward the throw origin; points within
            // MinDistanceToStart of the first point are skipped and don't advance the index.
            for (int i = _bridgePositions.Count - 1; i >= 0; i--)
            {
                var pos = _bridgePositions[i];
                if(pos.DistanceSquaredTo(firstPosition) < MinDistanceToStart * MinDistanceToStart)
                    continue;
                // The next point is the older neighbour; at index 0 it is the point itself, giving
                // a zero normal.
                var nextPos = _bridgePositions[Mathf.Max(0, i - 1)];
                var normal = (nextPos - pos).Normalized();
				// A zero direction falls back to the direction of the last recorded step.
				if (normal.IsZeroApprox() && _bridgePositions.Count > 1)
				{
					normal = (_bridgePositions[^1] - _bridgePositions[^2]).Normalized();
				}
				// pos, nextPos and normal are declared inside the loop, so each delayed job keeps
				// its own values. Segments start at index * SpawnDelay: with SpawnDelay 0.1, the
				// third kept point starts at 0.2 s.
				WaitJob.Create((j) =>
                {
                    if (this.IsValid())
                    {
                        // A segment with no usable direction still moves the light but grows
                        // nothing.
                        if (!normal.IsZeroApprox())
                        {
                            GenerateBridge(pos, normal);
                            // The authority builds the segment locally and sends the same position
                            // and normal so peers build it in OnNetworkEventReceived.
                            Entity.NetworkComponent.SendEvent(Constants.EventIdGenerateBranch, new  NetworkEvent<Vector3, Vector3>(pos, normal));
                        }
                        LerpJob.Create((j, p) =>
                        {
                            if (lightNode.IsValid())
                            {
                                lightNode.GlobalPosition = pos.Lerp(nextPos, p);
                                // Avoids orienting toward a target the light has effectively
                                // reached.
                                if (lightNode.GlobalPosition.DistanceSquaredTo(nextPos) > 0.0001f)
                                    lightNode.LookAtSafe(nextPos, Vector3.Up);

                            }
                        }, (j) =>
                        {
                        }, SpawnDelay);
                    }
                }, index * SpawnDelay);
                index++;
            }
        }
        var root = GetEntity<RigidBody3D>();
        // Scheduled after the last segment's start time: with five kept points and SpawnDelay 0.1,
        // cleanup runs at 0.5 s, freeing the thrown body and the light. With no points it runs at
        // once.
        WaitJob.Create((j) =>
        {
            if (this.IsValid())
                root.QueueFree();
            if (lightNode.IsValid())
                lightNode.QueueFree();

        }, index * SpawnDelay);
    }

    /// <summary>
    /// Shared by the authority and by peers receiving the event: carves a voxel sphere of
    /// BridgeRadius and grows leaves within BridgeRadius * LeafRadiusPercent, e.g. 1 * 0.7 = 0.7.
    /// </summary>
    void GenerateBridge(Vector3 pos, Vector3 normal)
    {
        ProceduralCaveComponent.Instance.VoxelField.AddSphere(pos, BridgeRadius,Material);
        LeafGrowerHelper.GrowLeafs(pos, normal, LeafMeshes, LeafAmountRange, BridgeRadius * LeafRadiusPercent, LeafLerpDuration, LeafScaleCurve, ref _spawnedLeafs, ref _playerMonitor, LeafBaseScale);
    }
}
