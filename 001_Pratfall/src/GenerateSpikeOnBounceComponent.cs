/*
 * Turns a thrown or auto-activated rigid body into something that, on each new physics contact,
 * marks the contact point with a green light and, after a delay, grows a line of voxel spheres (or
 * recolors voxels) outward along the contact normal. Activation is a networked bool that only the
 * authority sets. The authority builds each spike itself and sends an explode event carrying
 * position and normal, so that peers receiving it run the same GenerateSpike. An optional timer in
 * OnUpdate builds a contact from the body's own position and velocity and hands it to the contact
 * listener.
 */
using System.ComponentModel;
using Godot;
using Godot.Bridge;

[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class GenerateSpikeOnBounceComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public InteractableComponent Interactable;
    [Export] public MaterialConfig Material;
    /// <summary>
    /// Contacts past this count still reset the body's speed but spawn nothing; the contact whose
    /// count equals it also frees the entity once its spike is made.
    /// </summary>
    [Export] public int MaxBounceCount = 5;
    [Export] public float SpikeLength = 5;
    [Export] public float SpikeRadius = 1.0f;
    [Export] public float Velocity = 6f;
    [Export] public float SpikeDelay = 2f;
    [Export] public float MinContactDistance = 1.0f;
    [Export] public bool AutoActivate = false;
    [Export] public bool ChangeMaterialOnly = false;
    /// <summary>
    /// A value at or below zero turns off the timed spawn in OnUpdate.
    /// </summary>
    [Export] public float SpawnAfterSeconds = -1f;
    [Export] public MaterialConfig OnlyChangeMaterial;
    
    NetworkVarBool _isActive = new NetworkVarBool(false);

    int _bounceCount = 0;
    /// <summary>
    /// Starts as the zero vector, so a first contact within MinContactDistance of the origin is
    /// ignored.
    /// </summary>
    Vector3 _lastContactPosition;

    /// <summary>
    /// Only grows while active and stops once it reaches SpawnAfterSeconds, so the timed contact is
    /// triggered once.
    /// </summary>
    float _activationSpawnTimer = 0f;

    public void OnReady()
    {
        Entity.NetworkComponent.RegisterVar(_isActive);
        _isActive.OnValueChanged += (b) =>
        {
            // The new value is ignored: any change of the active flag disables interaction.
            Interactable.IsInteractable = false;
        };
    }

    public void OnStart()
    {
        Entity.ContactListenerComponent.OnNewContact += OnNewContact;
        if (AutoActivate && Entity.NetworkComponent.HasAuthority())
            Activate();
        Interactable.OnDropped += (_, __, wasThrown) =>
        {
            // Only a throw activates; a plain drop does not, and Activate does nothing on peers
            // without authority.
            if (wasThrown) Activate();
        };
        Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
    }

    public void Activate()
    {
        if(Entity.NetworkComponent.HasAuthority())
            _isActive.Value = true;
    }


    public void OnDestroy()
    {
        Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
    }

    void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        if (eventId == Constants.EventIdExplode)
        {
            // Value1 is the position and Value2 the normal, matching the order SpawnNextSpike
            // sends them in.
            var ev = eventData.GetEvent<NetworkEvent<Vector3, Vector3>>();
            GenerateSpike(ev.Value1, ev.Value2);
        }
    }

    void OnNewContact(PhysicsContact contact)
    {
        if (_isActive)
        {
            // Squared distances skip a square root; with MinContactDistance 1, a contact 0.8 units
            // from the last one is dropped and the stored position stays put.
            if (_lastContactPosition.DistanceSquaredTo(contact.Position) < MinContactDistance * MinContactDistance)
                return;
            _lastContactPosition = contact.Position;
            SpawnNextSpike(contact.Position, contact.Normal);
        }
    }

    void SpawnNextSpike(Vector3 pos, Vector3 normal)
    {
        _bounceCount++;
        var body = this.GetEntity<RigidBody3D>();

        var vel = body.LinearVelocity;
        body.LinearVelocity = vel.Normalized() * Velocity;

        if (_bounceCount <= MaxBounceCount && LevelManager.GetActiveWorldRoot(out var m))
        {
            var light = new OmniLight3D();
            light.OmniRange = 4;
            light.LightColor = Colors.Green;
            m.AddChild(light);
            light.GlobalPosition = pos;
            // Captured now because _bounceCount may grow during the delay.
            bool isFinalBounce = _bounceCount == MaxBounceCount;
            WaitJob.Create((_) =>
            {
                if (light.IsValid())
                    light.QueueFree();
                // The job can run after the light or component is gone, hence both validity
                // checks.
                if(this.IsValid() && Entity.NetworkComponent.HasAuthority())
                {
                    GenerateSpike(pos, normal);
                    Entity.NetworkComponent.SendEvent(Constants.EventIdExplode, new NetworkEvent<Vector3, Vector3>(pos, normal), 
                        NetworkMessageSendOption.Reliable);
                    if(isFinalBounce)
                        this.GetEntity<Node3D>().QueueFree();
                }
            }, SpikeDelay);
        }
    }

    void GenerateSpike(Vector3 pos, Vector3 normal)
    {
        // Steps of SpikeRadius until SpikeLength: with length 5 and radius 1, spheres sit at
        // offsets 0, 1, 2, 3 and 4 along the normal.
        float i = 0; 
        while (i < SpikeLength)
        {
            if (ChangeMaterialOnly)
            {
                // Without OnlyChangeMaterial every voxel in the sphere gets Material; otherwise
                // only voxels already of that material do.
                ProceduralCaveComponent.Instance.VoxelField.ChangeMaterialInSphere(pos, SpikeRadius, Material, voxel => OnlyChangeMaterial == null || voxel.materialId == OnlyChangeMaterial.MaterialId);
            }else
                ProceduralCaveComponent.Instance.VoxelField.AddSphere(pos, SpikeRadius, Material);
            pos = pos + normal * SpikeRadius;
            i += SpikeRadius;
        }
    }
    
    public void OnUpdate(double delta)
    {
        if(!Entity.NetworkComponent.HasAuthority()) return;
        if (_isActive.Value && SpawnAfterSeconds > 0f)
        {
            if (_activationSpawnTimer < SpawnAfterSeconds)
            {
                _activationSpawnTimer += (float)delta;
                if (_activationSpawnTimer >= SpawnAfterSeconds)
                {
                    var rb = this.GetEntity<RigidBody3DEntity>();
                    PhysicsContact contact;
                    contact.Position = rb.GlobalPosition;
                    // The travel direction stands in for a surface normal, so this spike grows
                    // along the body's motion.
                    contact.Normal = rb.LinearVelocity.Normalized();
                    contact.Body = null;
                    contact.Velocity = rb.LinearVelocity;
                    contact.IsConfirmed = true;
                    // When the listener supplies a confirmation check, it replaces the default of
                    // true.
                    if (Entity.ContactListenerComponent.GetIsConfirmed != null)
                        contact.IsConfirmed = Entity.ContactListenerComponent.GetIsConfirmed(contact);

                    Entity.ContactListenerComponent.TriggerNewContact(contact);
                }
            }
        }
    }
    
    /// <summary>
    /// Implementation of the _Notification method.
    /// <para>You must call this in the _Notification (for non-base components: _Notification(what)) method of Godot for your nodes.</para>
    /// </summary>
    /// <param name="what">What notification is reported by Godot</param>
    public override void _Notification(int what) => ProcessNotification(what);
}
