/*
 * Keeps a per-run gold counter that is shared over the network, and a separate persistent gold
 * balance kept in the savegame. It also spawns, replicates, despawns and collects physical gold
 * coin bodies. Mined gold positions are queued, and on each update the authority groups them into
 * cubic chunks and spawns coins at each chunk's average position. Each coin is spawned locally and
 * broadcast with a random id, so peers create the same coin, and id lookups make repeated spawn or
 * collect events harmless. OnReady registers the network var and pools, OnStart subscribes to
 * events, and OnDestroy undoes both.
 */
using Godot;
using System.Collections.Generic;

[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/entity.svg")]
public partial class GoldManager : Node, IEntity, ILifecycleHandler
{
	/// <summary>
	/// Assigned in OnReady, so it stays unset until then and the last instance to run OnReady wins.
	/// </summary>
	public static GoldManager Instance;
	[Export] public int FinishRunBonusGold = 200;
	[Export] public int CrownBonusGold = 2000;
    [Export] public PackedScene GoldCoinScene;
    [Export] public PackedScene GoldCoin5Scene;
    /// <summary>
    /// X and Y are the minimum and maximum of the random launch speed picked in SpawnGold.
    /// </summary>
    [Export] public Vector2 VelocityRange = new Vector2(0, 6f);
    [Export] public AudioClip GoldDropSound;
    [Export] public AudioClip GoldDropExplosionSound;
    [Export] public AudioClip UIGoldDropSound;
    /// <summary>
    /// Compared in squared form in CollectGoldCoin; the UI sound plays only when the camera is at
    /// least this far from the coin.
    /// </summary>
    [Export] public float DistanceToSpawnToPlayUISound = 10f;
    /// <summary>
    /// In seconds; OnUpdate multiplies it by 1000 to compare it with millisecond tick counts, so
    /// 300 means 300000 ms.
    /// </summary>
    [Export] public float DespawnDelay = 300f;
    [Export] public float DespawnCheckInterval = 60f;
    /// <summary>
    /// Edge length of the cubic buckets; with 2, x=3.9 and x=2.0 both fall in bucket 1, while
    /// x=-0.1 floors into bucket -1.
    /// </summary>
    [Export] public float ChunkingSize = 2f;
    [Export] public float RandomSpawnRadius = 0.5f;
    /// <summary>
    /// Only the authority writes this, in OnPostLevelLoad and CollectGoldCoin; peers pick up
    /// changes through OnValueChanged.
    /// </summary>
    private NetworkVarInt _currentGoldCount = new NetworkVarInt(0); 
    public int CurrentGoldCoins => _currentGoldCount.Value;
    private NodePool<RigidBody3D> _pool;
    private NodePool<RigidBody3D> _pool5G;
    /// <summary>
    /// Keyed by the random network id, so spawn and collect events from any peer resolve to the
    /// same local coin.
    /// </summary>
    private Dictionary<ulong, RigidBody3DCheapEntity> _goldCoins = new();
    private float _despawnTimer = 0;
    /// <summary>
    /// Scratch list reused between checks, because entries can't be removed from _goldCoins while
    /// it is being enumerated.
    /// </summary>
    private List<(ulong, RigidBody3DCheapEntity)> _cacheToDespawn = new();
    /// <summary>
    /// A set, so the same position reported twice before the next update counts only once.
    /// </summary>
    private HashSet<Vector3> _goldMinedQueue = new();
    /// <summary>
    /// For each chunk, X, Y and Z hold the summed positions and W holds the count, so dividing by W
    /// gives the average.
    /// </summary>
    private Dictionary<Vector3I, Vector4> _cachedChunks = new();
    public Dictionary<int, IComponent> Components { get; } = new (IEntity.DefaultComponentsDictCapacity);

    public void OnReady()
    {
		// Registered as reliable so that changes to the counter reach every peer.
		NetworkComponent.RegisterVar(_currentGoldCount, NetworkMessageSendOption.Reliable);
        _pool = new NodePool<RigidBody3D>(GoldCoinScene, 50);
        _pool5G = new NodePool<RigidBody3D>(GoldCoin5Scene, 20);
        Instance = this;
        // Also fires for remote updates, so the HUD follows the authority's value.
        _currentGoldCount.OnValueChanged += (i) => 
        { 
            UpdateHud();
        };
    }

    public void OnStart()
    {
	    NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
		LevelManager.Instance.OnPostLevelLoad += OnPostLevelLoad;
		VoxelField3D.OnGoldMined += OnGoldMined;
		UpdateHud();
	}
    
    public void OnDestroy()
    {
	    // Removes the same three handlers added in OnStart, so the static events stop calling into
	    // a destroyed manager.
	    LevelManager.Instance.OnPostLevelLoad -= OnPostLevelLoad;
	    NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
	    VoxelField3D.OnGoldMined -= OnGoldMined;
	    _pool.Destroy();
		_pool5G.Destroy();
    }

    /// <summary>
    /// Adds to the local savegame and broadcasts EventIdApplyGold; each receiving peer adds the
    /// same amount to its own savegame in OnNetworkEventReceived.
    /// </summary>
    public void SaveGoldValue(int value)
    {
	    NetworkComponent.SendEvent(Constants.EventIdApplyGold, new NetworkEvent<int>(value), NetworkMessageSendOption.Reliable);
	    SavegameManager.CurrentSavegame.CurrentGold += value;
	    SavegameManager.Save();
	    GameEventBus.Instance.SendEvent(GameplayTags.Stats_Gameplay_Collected_Gold, new GameEvent<IEntity, int>(Player.LocalPlayer, value));
    }

    private void OnPostLevelLoad()
    {
        // The run counter restarts at zero for each level, unless a late-joining spawn restores
        // the gold held by LateJoinManager and then clears it.
        if (NetworkComponent.HasAuthority())
        {
	        _currentGoldCount.Value = 0;
        }

        if (LateJoinManager.Instance.IsValid() && LateJoinManager.Instance.IsLateSpawning && NetworkComponent.HasAuthority())
        {
	        _currentGoldCount.Value = LateJoinManager.Instance.Gold;
	        LateJoinManager.Instance.Gold = 0;
        }

	    UpdateHud();
	}

    public void OnUpdate(double delta)
    {
        // Subtracting the interval, rather than zeroing the timer, carries any overshoot into the
        // next check.
        _despawnTimer += (float)delta;
        if (_despawnTimer > DespawnCheckInterval)
        {
            _despawnTimer -= DespawnCheckInterval;
            _cacheToDespawn.Clear();
            foreach (var coin in _goldCoins)
            {
                // Invalid coins are pruned along with expired ones.
                if (!coin.Value.IsValid() || Time.GetTicksMsec() - coin.Value.GoldCoinComponent.SpawnTime > DespawnDelay * 1000f)
                {
                    _cacheToDespawn.Add((coin.Key, coin.Value));
                }
            }

            foreach (var coin in _cacheToDespawn)
            {
	            _goldCoins.Remove(coin.Item1);
	            if (coin.Item2.IsValid())
	            {
					coin.Item2.QueueFree();
	            }
            }

            _cacheToDespawn.Clear();
        }

        HandleGoldMinedChunkingAndSpawn();
    }

    private void HandleGoldMinedChunkingAndSpawn()
    {
		if (_goldMinedQueue.Count == 0)
		{
			return;
		}

		// Non-authority peers discard their queue, because only the authority spawns coins and
		// broadcasts them.
		if (!NetworkComponent.HasAuthority())
		{
			_cachedChunks.Clear();
			_goldMinedQueue.Clear();
			return;
		}

		_cachedChunks.Clear();

		foreach (var pos in _goldMinedQueue)
		{
			Vector3I chunk = Vector3I.Zero;
			// FloorToInt, unlike a plain cast, sends negative coordinates to the lower bucket.
			chunk.X = Mathf.FloorToInt(pos.X / ChunkingSize);
			chunk.Y = Mathf.FloorToInt(pos.Y / ChunkingSize);
			chunk.Z = Mathf.FloorToInt(pos.Z / ChunkingSize);

			if (_cachedChunks.TryGetValue(chunk, out Vector4 existingChunk))
			{
				existingChunk.X += pos.X;
				existingChunk.Y += pos.Y;
				existingChunk.Z += pos.Z;
				existingChunk.W += 1;
				_cachedChunks[chunk] = existingChunk;
			}
			else
			{
				_cachedChunks[chunk] = new Vector4(pos.X, pos.Y, pos.Z, 1);
			}
			
		}

		foreach (var chunk in _cachedChunks)
		{
			// For example, 12 positions in one chunk give two coins from the 5G pool (12→7→2) and
			// then two regular coins.
			int amount = (int)chunk.Value.W;
			while (amount >= 5)
			{
				 // Each coin gets its own random offset of up to RandomSpawnRadius on every axis
				 // around the chunk average.
				 var averagePos = new Vector3(chunk.Value.X, chunk.Value.Y, chunk.Value.Z) / chunk.Value.W;
				 averagePos.X += (float)GD.RandRange(-RandomSpawnRadius, RandomSpawnRadius);
				 averagePos.Y += (float)GD.RandRange(-RandomSpawnRadius, RandomSpawnRadius);
				 averagePos.Z += (float)GD.RandRange(-RandomSpawnRadius, RandomSpawnRadius);
				 SpawnGold(averagePos, Vector3.Up, is5G: true, isExplosionSpawn: true);
				 amount -= 5;
			}
			for (int i = 0; i < amount; i++)
			{
				 var averagePos = new Vector3(chunk.Value.X, chunk.Value.Y, chunk.Value.Z) / chunk.Value.W;
				 averagePos.X += (float)GD.RandRange(-RandomSpawnRadius, RandomSpawnRadius);
				 averagePos.Y += (float)GD.RandRange(-RandomSpawnRadius, RandomSpawnRadius);
				 averagePos.Z += (float)GD.RandRange(-RandomSpawnRadius, RandomSpawnRadius);
				 SpawnGold(averagePos, Vector3.Up, isExplosionSpawn: true);
			}
		}
		
		_cachedChunks.Clear();
		
		_goldMinedQueue.Clear();
    }

    private void UpdateHud()
    {
        
        // Does nothing until the HUD and the game mode manager exist; OnStart and OnPostLevelLoad
        // call it again later.
        if (PlayerHudController.Instance.IsValid() && GameModeManager.Instance.IsValid())
        {
	        // In the hub, the HUD shows the persistent savegame balance instead of the run
	        // counter.
	        if (WorldEntity.Instance.IsValid() && WorldEntity.Instance.IsHub)
	        {
		        PlayerHudController.Instance.GoldCountLabel.Text = $"{SavegameManager.CurrentSavegame.CurrentGold}";
		        PlayerHudController.Instance.GoldCountControl.Visible = true;
		        return;
	        }
	        
	        bool visible = false;
	        //Show only in standard and progression modes
            var gameMode = GameModeManager.Instance.GetCurrentMode();
            if (gameMode.IsValid())
            {
	            visible = gameMode.ModeType == GameModeType.Default || gameMode.ModeType == GameModeType.Progression;
            }
            
            if (WorldEntity.Instance.IsValid() && WorldEntity.Instance.IsHub)
            {
	            visible = false;
            }

            if (visible)
            {
	            PlayerHudController.Instance.GoldCountLabel.Text = $"{_currentGoldCount.Value}";
            }
            
            PlayerHudController.Instance.GoldCountControl.Visible = visible;
        }
    }

    /// <summary>
    /// Spends the persistent savegame balance, not the run counter. Paying an amount exactly equal
    /// to the balance succeeds, and a failed attempt changes nothing.
    /// </summary>
    public bool TryConsumePrice(int gold)
    {
	    if (SavegameManager.CurrentSavegame.CurrentGold >= gold)
	    {
		    SavegameManager.CurrentSavegame.CurrentGold -= gold;
		    SavegameManager.Save();
		    UpdateHud();
		    return true;
	    }
	    return false;
    }
    
    /// <summary>
    /// Makes the same check as TryConsumePrice without spending anything.
    /// </summary>
    public bool CanConsumePrice(int gold)
    {
	    if (SavegameManager.CurrentSavegame.CurrentGold >= gold)
	    {
		    return true;
	    }
	    return false;
    }

    /// <summary>
    /// The position is only queued here; HandleGoldMinedChunkingAndSpawn turns it into coins on the
    /// next OnUpdate.
    /// </summary>
    private void OnGoldMined(Vector3 pos)
    {
        _goldMinedQueue.Add(pos);
    }

    private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        if (eventId == Constants.EventIdSpawnGoldCoin)
        {
		    // The payload order is (id, position, velocity, rotation, is5G, explosion), as built
		    // in SpawnGold, so the values are reordered to fit SpawnGoldCoin's parameters.
		    var data = eventData.GetEvent<NetworkEvent<ulong, Vector3, Vector3, Vector3, bool, bool>>();
		    SpawnGoldCoin(data.Value2, data.Value3, data.Value4, data.Value1, data.Value5, data.Value6);
		}
        
		if (eventId == Constants.EventIdCollectGoldCoin)
		{
			var data = eventData.GetEvent<NetworkEvent<ulong>>();
			CollectGoldCoin(data.Value);
		}

		if (eventId == Constants.EventIdApplyGold)
		{
			var data = eventData.GetEvent<NetworkEvent<int>>();
			// Same savegame update as SaveGoldValue, applied on the receiving peer without
			// broadcasting it again.
			SavegameManager.CurrentSavegame.CurrentGold += data.Value;
			SavegameManager.Save();
			GameEventBus.Instance.SendEvent(GameplayTags.Stats_Gameplay_Collected_Gold, new GameEvent<IEntity, int>(Player.LocalPlayer, data.Value));
		}

		
	}
    

    public void SpawnGoldFromPickaxeAt(Vector3 position, Vector3 normal)
    {
	    // The normal argument is not used; the coin is always launched upward.
	    SpawnGold(position, Vector3.Up);
    }
    
    public void SpawnGoldAt(Vector3 position, Vector3 normal, float force = 1f)
    {
	    SpawnGold(position, normal, force, isExplosionSpawn: true);
    }

    public void CollectGoldCoin(RigidBody3DCheapEntity coin)
    {
		if (!coin.IsValid())
		{
			return;
		}
	    // Broadcasts first and then removes the coin locally; the id overload ignores ids it
	    // doesn't know, so each peer removes the coin at most once.
	    NetworkComponent.SendEvent(Constants.EventIdCollectGoldCoin, new NetworkEvent<ulong>(coin.GoldCoinComponent.Id), NetworkMessageSendOption.Reliable);
	    CollectGoldCoin(coin.GoldCoinComponent.Id);
    }
    

    private void CollectGoldCoin(ulong id)
    {
		if (_goldCoins.TryGetValue(id, out RigidBody3DCheapEntity coin) && coin.IsValid())
		{
			// Every peer runs this, but only the authority adds the value, so the gold is counted
			// once.
			if (NetworkComponent.HasAuthority())
			{
				_currentGoldCount.Value += coin.GoldCoinComponent.Value;	
			}

			// The position is read before QueueFree, for the distance check below.
			var pos = coin.GlobalPosition;
			_goldCoins.Remove(coin.GoldCoinComponent.Id);
			coin.QueueFree();
			
			if (Player.LocalPlayer.IsValid())
			{
				if ((Player.LocalPlayer.CameraShakeComponent.GetCurrentCameraPosition() - pos).LengthSquared() >= DistanceToSpawnToPlayUISound * DistanceToSpawnToPlayUISound)
				{
					UIGoldDropSound.Play();
				}
			}
		}        
    }
    
    private void SpawnGold(Vector3 position, Vector3 normal, float force = 1f, bool is5G = false, bool isExplosionSpawn = false)
    {
        float v = (float)GD.RandRange(VelocityRange.X, VelocityRange.Y);

        // Adds a random jitter of up to ±1 on X and Z before normalizing; Up plus (0.5, 0, -0.5)
        // becomes a tilted unit vector, which is then scaled by speed and force.
        normal.X += (float)GD.RandRange(-100, 100) / 100f;
        normal.Z += (float)GD.RandRange(-100, 100) / 100f;
        normal = normal.Normalized();

        Vector3 velo = normal * v * force;
        // The random id identifies this coin on every peer.
        ulong id = (ulong)GD.RandRange(0 ,(double)ulong.MaxValue);
        var rot = Vector3.Zero;
        rot.X += GD.RandRange(0, 360);
        rot.Y += GD.RandRange(0, 360);
        rot.Z += GD.RandRange(0, 360);

        
        // Spawns locally with the same values that are broadcast, so all peers see the same
        // position, velocity and rotation.
        SpawnGoldCoin(position, velo, rot, id, is5G, isExplosionSpawn);
        NetworkComponent.SendEvent(Constants.EventIdSpawnGoldCoin, new NetworkEvent<ulong, Vector3, Vector3, Vector3, bool, bool>(id, position, velo, rot, is5G, isExplosionSpawn), NetworkMessageSendOption.Reliable);
    }

    private void SpawnGoldCoin(Vector3 position, Vector3 velocity, Vector3 rotation, ulong id, bool is5G = false, bool isExplosionSpawn = false)
    {
		// A spawn event for an id that is already alive is ignored.
		if (_goldCoins.TryGetValue(id, out RigidBody3DCheapEntity coin) && coin.IsValid())
		{
			return;
		}
		
        // With no active world root, no coin is spawned or tracked.
        if (LevelManager.GetActiveWorldRoot(out Node3D root))
        {
	        RigidBody3D node = null;
	        if (is5G)
	        {
		        node = _pool5G.Get(root);
	        }
	        else
	        {
				node = _pool.Get(root);
	        }

			
            node.GlobalPosition = position;
            node.LinearVelocity = velocity;
            node.RotationDegrees = rotation;
            ((IEntity)node).GoldCoinComponent.Id = id;
            _goldCoins[id] = (RigidBody3DCheapEntity)node;
			
			// Explosion spawns play their own sound instead of the regular drop sound.
			if (isExplosionSpawn)
			{
				GoldDropExplosionSound.Play(position);				
				return;
			}
			
            GoldDropSound.Play(position);
		}
    }

    public override void _Notification(int what)
	{
		// Forwards every engine notification to ProcessNotification.
		ProcessNotification(what);
	}
}
