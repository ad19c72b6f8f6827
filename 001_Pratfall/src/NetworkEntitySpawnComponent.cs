/*
 * On the authority, spawns a network prefab from Scene one deferred step after start and places it
 * at this node's global position and rotation. Its network component is stored in a reliably
 * synced variable. That variable's change handler raises OnEntitySpawned. SpawnedEntity reads the
 * entity through the same variable and is null until it has been set.
 */
using Godot;

[RequireComponent<NetworkComponent>]
[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class NetworkEntitySpawnComponent : Node3D, IComponent, ILifecycleHandler
{
    private NetworkVarNetworkComponent _networkComponent = new(null);

    [Export] public PackedScene Scene;

    public System.Action<IEntity> OnEntitySpawned;

    private IEntity __internalEntity;
    
    public IEntity SpawnedEntity => _networkComponent.Value?.Entity;
    public T GetSpawnedEntity<T>() => (T)SpawnedEntity;

    public override void _Ready()
    {
        base._Ready();
        // Registered in _Ready so the variable exists before OnStart schedules the spawn.
        Entity.NetworkComponent.RegisterVar(_networkComponent, NetworkMessageSendOption.Reliable);
        _networkComponent.OnValueChanged += component =>
        {
            OnEntitySpawned?.Invoke(component.Entity);
        };
    }

    public void OnStart()
    {
        if (Entity.NetworkComponent.HasAuthority())
        {
            DeferredManager.Instance.Schedule(() =>
            {
                SpawnEntity();
            });
        }
    }

    void SpawnEntity()
    {
        var spawnedNode = Network.ComponentManager.SpawnNetworkPrefab(Scene, this).RootNode as Node3D;
        var spawned = spawnedNode as IEntity;
        spawnedNode.GlobalPosition = GlobalPosition;
        spawnedNode.GlobalRotation = GlobalRotation;
        _networkComponent.Value = spawned.NetworkComponent;
    }
}
