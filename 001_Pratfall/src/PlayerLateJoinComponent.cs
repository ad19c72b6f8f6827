using System.ComponentModel;
using Godot;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class PlayerLateJoinComponent : Node, IComponent, ILifecycleHandler
{
    public NetworkVarBool IsLateJoining = new(false);

    private IEntity __internalEntity;

    #region ILifecycleHandler
    public void OnReady()
    {
        // The flag is registered in OnReady so it is synced before OnStart or any late-join event
        // can set it. Reliable delivery keeps the change from being dropped.
        Entity.NetworkComponent.RegisterVar(IsLateJoining, NetworkMessageSendOption.Reliable);
    } 

    public void OnStart()
    {
        // Subscribed here and removed in OnDestroy. Both handlers reach singletons that outlive
        // this node.
        Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
        LevelManager.Instance.OnPostLevelLoad += OnPostLevelLoad;
        
        // Covers a player spawned after the world was already in a late-join state. Only the
        // authority moves its own player.
        if (Entity.NetworkComponent.HasAuthority() && WorldEntity.Instance.IsValid() && WorldEntity.Instance.IsLateJoining)
        {
            HandleLateJoin();
        }
    }
    public void OnDestroy()
    {
        Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
        LevelManager.Instance.OnPostLevelLoad -= OnPostLevelLoad;
    }

    #endregion
    
    
    private void OnPostLevelLoad()
    {
        if (Entity.NetworkComponent.HasAuthority() && WorldEntity.Instance.IsValid())
        {
            // The late-join handling runs deferred, once the level finishes loading, so the join
            // position and player state are in place. The callback checks validity again because
            // the node may be freed before it runs.
            DeferredManager.Instance.Schedule(() =>
            {
                // Acts only if the flag is still set. HandleLateJoin clears it, so a later level
                // load does not move the player again.
                if (this.IsValid() && IsLateJoining.Value)
                {
                    HandleLateJoin();
                }
            });
        }
    }

    private void HandleLateJoin()
    {
        Log.Always("[LateJoin] local player teleporting");
        Player player = this.GetEntity<Player>();
        
        // A dead player cannot be teleported into play, so it is revived at the join point
        // instead. 150 is passed through as given.
        if (player.DeathComponent.IsDead())
        {
            player.PlayerReviveComponent.RequestRevive(WorldEntity.Instance.LateJoinPosition, 150);
        }
        else
        {
            player.Teleport(WorldEntity.Instance.LateJoinPosition);
        }
        
        // The inventory is cleared in both branches, and the flag is reset last so the late join
        // is handled only once.
        player.InventoryComponent.ClearInventory();
        IsLateJoining.Value = false;
    }
    
    private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        // A non-authority peer sends this event. Only the owner with authority sets the synced
        // flag and shows its loading screen.
        if (eventId == Constants.EventIdRequestMarkLateJoin)
        {
            if (Entity.NetworkComponent.HasAuthority())
            {
                IsLateJoining.Value = true;
                LoadingScreenManager.Instance.ShowLoadingScreen(true);
            }
        }
    }
    
    /// <summary>
    /// Can be called from any peer. The authority applies the mark directly; any other peer sends a
    /// reliable request to the authority instead.
    /// </summary>
    public void RequestMarkLateJoin()
    {
        if (Entity.NetworkComponent.HasAuthority())
        {
            IsLateJoining.Value = true;
            LoadingScreenManager.Instance.ShowLoadingScreen(true);
        }
        else
        {
            Entity.NetworkComponent.SendEvent<NetworkEvent>(Constants.EventIdRequestMarkLateJoin, new NetworkEvent(), NetworkMessageSendOption.Reliable, "Constants.EventIdRequestMarkLateJoin");
        }
           
    }
    

    #region Generated

	public override void _Notification(int what) => ProcessNotification(what);


// Godot's own source generator writes these members; this hand-written copy would clash with it.
#if false
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal static new System.Collections.Generic.List<Godot.Bridge.MethodInfo> GetGodotMethodList()
	{
		System.Collections.Generic.List<Godot.Bridge.MethodInfo> methods = new(7);
		methods.Add(new(MethodName.OnReady,
			new(Variant.Type.Nil, "", PropertyHint.None, "", PropertyUsageFlags.Default, false),
			MethodFlags.Normal, null, null));
		methods.Add(new(MethodName.OnStart,
			new(Variant.Type.Nil, "", PropertyHint.None, "", PropertyUsageFlags.Default, false),
			MethodFlags.Normal, null, null));
		methods.Add(new(MethodName.OnDestroy,
			new(Variant.Type.Nil, "", PropertyHint.None, "", PropertyUsageFlags.Default, false),
			MethodFlags.Normal, null, null));
		methods.Add(new(MethodName.OnPostLevelLoad,
			new(Variant.Type.Nil, "", PropertyHint.None, "", PropertyUsageFlags.Default, false),
			MethodFlags.Normal, null, null));
		methods.Add(new(MethodName.HandleLateJoin,
			new(Variant.Type.Nil, "", PropertyHint.None, "", PropertyUsageFlags.Default, false),
			MethodFlags.Normal, null, null));
		methods.Add(new(MethodName.RequestMarkLateJoin,
			new(Variant.Type.Nil, "", PropertyHint.None, "", PropertyUsageFlags.Default, false),
			MethodFlags.Normal, null, null));
		methods.Add(new(MethodName._Notification,
			new(Variant.Type.Nil, "", PropertyHint.None, "", PropertyUsageFlags.Default, false),
			MethodFlags.Normal,
			new() { new(Variant.Type.Int, "what", PropertyHint.None, "", PropertyUsageFlags.Default, false) }, null));
		return methods;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	protected override void SaveGodotObjectData(Godot.Bridge.GodotSerializationInfo info)
	{
		base.SaveGodotObjectData(info);
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	protected override void RestoreGodotObjectData(Godot.Bridge.GodotSerializationInfo info)
	{
		base.RestoreGodotObjectData(info);
	}
#endif

	/// <summary>
	/// Cached nullable entity reference
	/// </summary>
        public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);

	/// <summary>
	/// Get the entity as the specified type with caching
	/// </summary>
        public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);

	public ComponentType GetComponentType() => ComponentType.PlayerLateJoinComponent;

	public void RegisterComponent()
        {
            EcsHelper.RegisterComponent(this);
        }

		#region ILifecycleHandler

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);

	#endregion

// Godot's own source generator writes these members; this hand-written copy would clash with it.
#if false
	public new class MethodName : Node.MethodName
	{
		public new static readonly Godot.StringName OnReady = "OnReady";

		public new static readonly Godot.StringName OnStart = "OnStart";

		public new static readonly Godot.StringName OnDestroy = "OnDestroy";

		public new static readonly Godot.StringName OnPostLevelLoad = "OnPostLevelLoad";

		public new static readonly Godot.StringName HandleLateJoin = "HandleLateJoin";

		public new static readonly Godot.StringName RequestMarkLateJoin = "RequestMarkLateJoin";

		public new static readonly Godot.StringName _Notification = "_Notification";
	}

	public new class PropertyName : Node.PropertyName
	{
	}

	public new class SignalName : Node.SignalName
	{
	}
#endif

	#endregion
}
