/*
 * Periodically spawns a networked prefab at the entity's position while advanced mode is on, and
 * only on the peer holding network authority. Advanced mode is fixed once in OnStart, and the
 * lifecycle helper drives OnUpdate each frame through the notification hook.
 */
using System.Runtime.CompilerServices;
using Godot;

[RequireComponent<NetworkComponent>]
[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class PlayerAdvancedModeComponent : Node, IComponent, ILifecycleHandler
{
    [Export]
    public PackedScene AdvancedScene;
    
    private bool _isAdvancedMode;
    private float _timer;
    
    public void OnStart()
    {
        // Advanced mode is on only when BuildHelper.IsValid() returns false, and it is not
        // re-evaluated later.
        _isAdvancedMode = !BuildHelper.IsValid();
    }
    
    public void OnUpdate(double delta)
    {
        if (Entity.NetworkComponent.HasAuthority() && _isAdvancedMode)
        {
            if (WorldEntity.Instance.IsValid() && WorldEntity.Instance.IsHub)
            {
                // Being in the hub resets the countdown, so time spent there never counts toward a
                // spawn.
                _timer = 0;
                return;
            }
            
            this._timer += (float) delta;
            if (_timer >= 60f)
            {
                // Subtracting one instead of resetting leaves about 59 seconds, so after the first
                // spawn at 60 seconds the next one follows roughly one second later.
                _timer--;

                // The root node is cast with as, and the spawned body is positioned only if that
                // cast result passes IsValid.
                RigidBody3DEntity advanced = Network.ComponentManager.SpawnNetworkPrefab(this.AdvancedScene, null).RootNode as RigidBody3DEntity;
                if (advanced.IsValid())
                    advanced.GlobalPosition = this.GetEntity<Node3D>().GlobalPosition;
            }
        }
    }
    
    #region Component setup
    #region Variables
    private IEntity __internalEntity;
    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
    #endregion
    #region Minimum Component
    public ComponentType GetComponentType() => ComponentType.PlayerAdvancedModeComponent;
    public void RegisterComponent() => EcsHelper.RegisterComponent(this);
    #endregion
    #region Lifecycle Methods
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.Update;
	
    public override void _Notification(int what) => this.ProcessNotification(what);
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
    #endregion
    #endregion
}
