using System.Runtime.CompilerServices;
using Godot;

/// <summary>
/// A wrapper around a node. Periodically checks distance away from player. If too far away, destroys the parent.
/// </summary>
[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class PlayerMonitorComponent : Node3D, IComponent, ILifecycleHandler
{
    [Export] public float DespawnDistance = 50;
    [Export] public float CheckDelay = 10;

    public System.Action OnDespawn;

    private float _currentDelay;

    public static PlayerMonitorComponent SpawnMonitor(Vector3 position, System.Action onDespawn, float despawnDistance = 50)
    {
        Node3DEntity node = new Node3DEntity();
        PlayerMonitorComponent comp = new PlayerMonitorComponent();
        comp.DespawnDistance = despawnDistance;

        node.AddChild(comp);
        // If there is no active world root, the node is never added to the tree, yet it still gets
        // positioned and returned.
        if (LevelManager.GetActiveWorldRoot(out var root))
        {
            root.AddChild(node);
        }

        node.GlobalPosition = position;
        // Wraps the callback so a null onDespawn is tolerated when the monitor is destroyed.
        comp.OnDespawn += () => onDespawn?.Invoke();
        return comp;
    }

    public void OnDestroy()
    {
        // Runs each time the component is destroyed, whether the destruction came from despawning
        // or not.
        OnDespawn?.Invoke();
    }

    public void OnUpdate(double delta)
    {
        _currentDelay += (float)delta;
        if (_currentDelay >= CheckDelay)
        {
            // Subtracting instead of zeroing keeps the remainder, so checks stay on schedule. With
            // CheckDelay 10 and a 10.3 total, 0.3 carries into the next interval.
            _currentDelay -= CheckDelay;
            CheckForDespawn();
        }
    }

    private void CheckForDespawn()
    {
        // Starts at the largest float so the first player always becomes the closest.
        float closestSqDist = float.MaxValue;

        foreach (var player in PlayerManager.Instance.GetAllPlayer())
        {
            float sqDis = player.GlobalPosition.DistanceSquaredTo(GlobalPosition);
            if (sqDis < closestSqDist)
            {
                closestSqDist = sqDis;
            }
        }

        // Compares squared distances, so the threshold is squared too: a DespawnDistance of 50
        // gives 2500. With no players, closestSqDist stays at float.MaxValue and the entity is
        // freed.
        if (closestSqDist > DespawnDistance * DespawnDistance)
            GetEntity<Node3D>().QueueFree();
    }

    #region Boiler Plate
    public override void _Notification(int what) => ProcessNotification(what);
    IEntity __internalEntity;
    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
    public ComponentType GetComponentType() => ComponentType.PlayerMonitorComponent;
    public void RegisterComponent() => EcsHelper.RegisterComponent(this);

    /// <summary>
	/// Call this method to get up-to-date component type. Automatically called when component is registered into ECS.
	/// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.Update;

    /// <summary>
    /// We don't assume GetType() because then every child class would
    /// have to implement this function with its own class type. So we simply type it as LifecycleHandler instead.
    /// </summary>

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
    #endregion
}
