/*
 * Mirrors a 3D entity's transform across the network. On the peer with authority, each physics
 * frame copies position, rotation, rigid-body velocities when enabled, and the freeze flag into
 * reliably registered network variables. On other peers, remote changes to those variables are
 * written back onto the entity. The enabled flag is itself networked, and every handler except the
 * freeze one does nothing while it is off. OnStart pushes a first snapshot, and a
 * one-frame-delayed ApplyTransform then snaps non-authoritative copies to the stored values.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Godot;

[GlobalClass]
[RequireComponent<NetworkComponent>]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class NetworkTransformComponent : Node, IComponent, ILifecycleHandler
{
    [Export]
    public bool EnabledInitially = true;

    [Export]
    public bool LocalTransform = false;

    [Export]
    public bool SyncVelocities = true;

    [Export]
    public bool IsStatic = false;

    /// <summary>
    /// Writes on a peer without authority are silently dropped, so only the authority decides
    /// whether syncing runs.
    /// </summary>
    public bool Enabled { 
        get => _enabled.Value; 
        set 
        {
            if(Entity.NetworkComponent.HasAuthority())
                _enabled.Value = value;
        } 
    }
    // Network vars
    private readonly NetworkVarVector3 _position = new(default);
    private readonly NetworkVarVector3 _rotation = new(default);
    private readonly NetworkVarVector3 _linearVelocity = new(default);
    private readonly NetworkVarVector3 _angularVelocity = new(default);
    private readonly NetworkVarBool _enabled = new(true);
    /// <summary>
    /// Starts true; for rigid bodies it carries the authority's Freeze flag so other peers mirror
    /// it.
    /// </summary>
    private readonly NetworkVarBool _frozen = new(true);
    /// <summary>
    /// Set after the first authoritative push; lets IsStatic components stop sending after that.
    /// </summary>
    private bool _hadUpdate = false;

    public override void _Ready()
    {
        base._Ready();
        Entity.NetworkComponent.RegisterVar(_enabled, NetworkMessageSendOption.Reliable);
        Entity.NetworkComponent.RegisterVar(_position, NetworkMessageSendOption.Reliable);
        Entity.NetworkComponent.RegisterVar(_rotation, NetworkMessageSendOption.Reliable);
        Entity.NetworkComponent.RegisterVar(_linearVelocity, NetworkMessageSendOption.Reliable);
        Entity.NetworkComponent.RegisterVar(_angularVelocity, NetworkMessageSendOption.Reliable);
        Entity.NetworkComponent.RegisterVar(_frozen, NetworkMessageSendOption.Reliable);
        
        _position.OnRemoteValueChanged += newValue => 
        {
            if(!Enabled)
                return;
            
            var entity = this.GetEntity<Node3D>();
            if(!entity.IsValid())
                return;

            if(!newValue.IsFinite()) {
                Log.Error($"Invalid position:\n{newValue} ({GetPath()})");
                return;
            }

            if(LocalTransform)
                entity.Position = newValue;
            else if(entity.GlobalPosition.DistanceSquaredTo(newValue) > 0.010000001f)
                entity.GlobalPosition = newValue;
        };

        _rotation.OnRemoteValueChanged += newValue =>
        {
            if(!Enabled)
                return;
            
            var entity = this.GetEntity<Node3D>();
            if(!entity.IsValid())
                return;

            if(LocalTransform)
                entity.Rotation = newValue;
            else
                entity.GlobalRotation = newValue;
        };

        _linearVelocity.OnRemoteValueChanged += newValue =>
        {
            if(!Enabled)
                return;
            
            var entity = this.GetEntity<RigidBody3D>();
            if(!entity.IsValid())
                return;

            entity.LinearVelocity = newValue;
        };
        
        _angularVelocity.OnRemoteValueChanged += newValue =>
        {
            if(!Enabled)
                return;
            var entity = this.GetEntity<RigidBody3D>();
            if(!entity.IsValid())
                return;

            entity.AngularVelocity = newValue;
        };

        // Unlike the other handlers this one ignores Enabled, so freeze state follows the
        // authority even while syncing is off.
        _frozen.OnRemoteValueChanged += newValue =>
        {
            var entity = this.GetEntity<RigidBody3D>();
            if(!entity.IsValid())
                return;

            entity.Freeze = newValue;
        };
    }

    public void OnStart()
    {
        // Runs before _enabled is set from EnabledInitially, so this first snapshot is gated by
        // whatever _enabled holds at this point.
        UpdateNetVariables();

        if(Entity.NetworkComponent.HasAuthority())
            _enabled.Value = EnabledInitially;
        
        // After a one-frame wait, ApplyTransform snaps non-authoritative peers to the stored
        // values.
        WaitFrameJob.Create(_ => 
        {
            // Make sure the entity wasn't deleted
            if(this.IsValid())
                ApplyTransform();
        }, 1);

    }
    
    [DebugAction("Debug")] 
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    // ReSharper disable once UnusedMember.Global
    private void LogNetworkTransformComponents()
    {
        var netComponents = Network.ComponentManager.GetNetworkComponents();
        var entityCount = new Dictionary<string, int>();
        var varCount = 0;
        foreach (var netComponent in netComponents)
        {
            // Tallies components per scene file path and sums their registered variable counts.
            var scene = netComponent.GetEntity<Node>().SceneFilePath;
            if(entityCount.TryGetValue(scene, out var count))
                entityCount[scene] = count + 1;
            else 
                entityCount.Add(scene, 1);

            varCount += netComponent.Vars.Count;
        }

        foreach (var (key, value) in entityCount)
        {
            
        }
    }
    public void ApplyTransform()
    {
        // Sets position and rotation directly with no distance threshold, unlike the remote
        // position handler, and leaves velocities untouched.
        if(Enabled && !Entity.NetworkComponent.HasAuthority())
        {
            if(!_position.Value.IsFinite()) {
                Log.Error($"Invalid position:\n{_position.Value} ({GetPath()})");
                return;
            }

            if(LocalTransform)
            {
                GetEntity<Node3D>().Position = _position.Value;
                GetEntity<Node3D>().Rotation = _rotation.Value;
            }
            else
            {
                GetEntity<Node3D>().GlobalPosition = _position.Value;
                GetEntity<Node3D>().GlobalRotation = _rotation.Value;
            }

            if (Entity is RigidBody3D body)
                body.Freeze = _frozen.Value;
        }
    }

    private void UpdateNetVariables()
    {
        if(!Enabled)
            return;
        
        var netComponent = Entity.NetworkComponent;
        // Only the authority writes the network vars; other peers just receive them.
        if(netComponent.IsValid() && netComponent.HasAuthority())
        {
            var node = GetEntity<Node3D>();
            if(LocalTransform)
            {
                _position.Value = node.Position;
                _rotation.Value = node.Rotation;
            }
            else
            {
                _position.Value = node.GlobalPosition;
                _rotation.Value = node.GlobalRotation;
            }

            if (SyncVelocities && Entity is RigidBody3D body)
            {
                _linearVelocity.Value = body.LinearVelocity;
                _angularVelocity.Value = body.AngularVelocity;
            }
            // Freeze is sent for any rigid body, whatever SyncVelocities says.
            if (Entity is RigidBody3D rigidBody3D)
                _frozen.Value = rigidBody3D.Freeze;
            
            _hadUpdate = true;
        }
    }

    public override void _PhysicsProcess(double delta)
    {
        base._PhysicsProcess(delta);

        // _hadUpdate only becomes true once the component was enabled and had authority, so a
        // static entity keeps pushing until then.
        if (IsStatic && _hadUpdate)
            return;
        
        UpdateNetVariables();
    }

    public override void _Notification(int what)
    {
        ProcessNotification(what);
    }
}
