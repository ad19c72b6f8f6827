/*
 * Plays a bark clip picked at random from Barks at a given world position, using one shared
 * AudioStreamPlayer3D. Barks are rate-limited to one per Cooldown seconds unless the caller passes
 * ignoreCooldown. _lastBarkTime stores milliseconds from Time.GetTicksMsec, and positions that are
 * not finite are dropped before any state changes.
 */
using Godot;
using System.Runtime.CompilerServices;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class DogBarkComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public AudioStream[] Barks;
    [Export] public float Cooldown = 5;
    [Export] public AudioStreamPlayer3D AudioPlayer;

    private ulong _lastBarkTime;
    
    #region ECS
    private IEntity __internalEntity;
    public IEntity Entity
    {
        get => EcsHelper.GetEntityRef(ref __internalEntity, this);
    }

    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
    
    public ComponentType GetComponentType() => ComponentType.DogBarkComponent;
    public void RegisterComponent() => EcsHelper.RegisterComponent<DogBarkComponent>(this);
    
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
    #endregion

    public void PlayBarkAt(Vector3 position, bool ignoreCooldown = false)
    {
        if(!position.IsFinite()) return;
        // With Cooldown 5 the limit is 5000 ms. If the last bark was at 12000, a call at 15000
        // gives 3000 and returns, while a call at 17000 plays. Because _lastBarkTime starts at 0,
        // the first normal bark also needs the engine to have run for Cooldown seconds.
        if (!ignoreCooldown && Time.GetTicksMsec() - _lastBarkTime < Cooldown * 1000)
        {
            return;
        }

        // A forced bark also resets the timestamp, so later normal calls wait out a full cooldown.
        _lastBarkTime = Time.GetTicksMsec();
        // The int overload of RandRange includes both ends, so the index covers 0 to Length - 1.
        AudioPlayer.Stream = Barks[GD.RandRange(0, Barks.Length - 1)];
        AudioPlayer.GlobalPosition = position;
        // Because the player is shared, a bark that is still playing is moved and restarted.
        AudioPlayer.Play();
    }

    public override void _Notification(int what) => ProcessNotification(what);
}
