/*
 * Drives random worm attacks and fake earthquakes in the cave. On the peer with network authority,
 * a countdown periodically rolls one of two outcomes using a random stream seeded from the world
 * seed. A worm event spawns one to a few worm entities near a random eligible player, one after
 * another. A miss starts a fake quake whose shake source sweeps past a player. The quake flag and
 * position are network variables: their change handlers move and start or stop the 3D quake sound,
 * and every peer with a local player shakes its camera toward that position and spawns
 * biome-coloured dust near it.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Godot;

[GlobalClass]
[ScriptPath("res://scripts/gameplay/components/WormSpawnComponent.cs")]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class WormSpawnComponent : Node3D, IComponent
{
	[Export]
	public PackedScene WormScene;

	[Export] public bool Spawn = true;
	[Export] public float SpawnRadius = 50.0f;
	/// <summary>
	/// Seconds between checks, drawn uniformly from X to Y and scaled by the frequency setting;
	/// OnUpdate subtracts delta from the countdown each frame.
	/// </summary>
	[Export] public Vector2 SpawnCheckInterval = new Vector2(180.0f, 480.0f);
	/// <summary>
	/// Percent chance that a check becomes a worm event; RollWormCheck multiplies it by 10 and
	/// compares it with a draw from 0 to 1000, so 30 means a draw below 300.
	/// </summary>
	[Export] public float WormSpawnChance = 30.0f;
	/// <summary>
	/// Extra seconds, 900 by default, added on top of a normal interval after a worm event is
	/// rolled.
	/// </summary>
	[Export] public float WormCooldown = 15.0f * 60.0f;
	/// <summary>
	/// Extra seconds, 1800 by default, added to the next check when MarkWormDead is called.
	/// </summary>
	[Export] public float WormDeathDelay = 30.0f * 60.0f;
	/// <summary>
	/// Number of worms per event; both ends are truncated to int and Y is raised by one before
	/// drawing, so the default draws Next(1, 4).
	/// </summary>
	[Export] public Vector2 WormAppearRange = new Vector2(1.0f, 3.0f);
	/// <summary>
	/// Seconds between worms of one event, truncated to whole numbers when drawn.
	/// </summary>
	[Export] public Vector2 WormAppearInterval = new Vector2(20.0f, 60.0f);

	[Export]
	public float WormSpawnAwayRadius = 10.0f;

	[Export] public Vector2 EarthquakeDuration = new Vector2(20.0f, 30.0f);
	/// <summary>
	/// Percent chance that a fake quake's path is moved down by 30 * (1 - intensity), with
	/// intensity drawn from LowerIntensityRange: 0.1 gives 27 units and 0.4 gives 18.
	/// </summary>
	[Export] public float FakeShakeLowerIntensityChance = 75.0f;
	[Export] public Vector2 LowerIntensityRange = new Vector2(0.1f, 0.4f);

	[Export] public DynamicParticleSystem ParticleSystem;
	[Export] public float ParticleSpawnDistance = 20.0f;
	[Export] public float ParticleSpawnRadius = 3.0f;
	[Export] public float ParticleSpawnInterval = 0.5f;
	[Export] public float ParticleAmountBase = 10.0f;
	/// <summary>
	/// Particles per burst are ParticleAmountBase + distance * this; at 5 units that is 9.5,
	/// truncated to 9, and at 19 units 8.1 becomes 8.
	/// </summary>
	[Export] public float ParticleAmountByDistance = -0.1f;

	[Export] public AudioStreamPlayer3D QuakeSoundPlayer;

	private StaticBody3DEntity _worm;
	/// <summary>
	/// Countdown in seconds to the next roll; only the authority decrements it.
	/// </summary>
	private float _timeUntilNextCheck = -1.0f;
	/// <summary>
	/// Seeded in OnStart; gameplay draws go through it in order, and PrintHowLongToWorm replays
	/// that order.
	/// </summary>
	private Pcg32 _random;
	/// <summary>
	/// Worms still to spawn in the current event; it drops only when a spawn position was found.
	/// </summary>
	private int _wormAppearCount;
	private float _wormAppearDelay;
	private float particleSpawnTime;
	/// <summary>
	/// Set on each spawn so that the first frame without a valid worm clears the quake flag once.
	/// </summary>
	private bool _wormWasValid;
	private int _wormCounter;
	private NetworkVarBool _isEarthquakeTriggered = new NetworkVarBool(false);
	private NetworkVarVector3 _quakePosition = new NetworkVarVector3();

	private CustomGameSettingsOffLowDefaultHigh _wormFrequency;

	public bool IsQuakeRunning => _isEarthquakeTriggered;

	public StaticBody3DEntity WormEntity => _worm;

	public void OnReady()
	{
		_wormFrequency =
			CustomGameManager.GetGameSettings<CustomGameSettingsOffLowDefaultHigh>(
				CustomGameSettings.WormSpawnFrequency, CustomGameSettingsOffLowDefaultHigh.Default);
		Entity.NetworkComponent.RegisterVar(_isEarthquakeTriggered);
		Entity.NetworkComponent.RegisterVar(_quakePosition);
		// The sound follows the replicated quake position on every peer.
		_quakePosition.OnValueChanged += delegate(Vector3 pos) { QuakeSoundPlayer.GlobalPosition = pos; };
		_isEarthquakeTriggered.OnValueChanged += delegate(bool b)
		{
			if (b)
			{
				if (!QuakeSoundPlayer.IsPlaying())
				{
					QuakeSoundPlayer.Play();
				}
			}
			else
			{
				if (QuakeSoundPlayer.IsPlaying())
				{
					QuakeSoundPlayer.Stop();
				}
			}

			// Only stops the shake; OnUpdate restarts it every frame while the flag is set.
			if (!b && Player.LocalPlayer.IsValid())
			{
				Player.LocalPlayer.CameraShakeComponent.StopShake();
			}
		};
	}

	public void OnStart()
	{
		// OnStart relies on OnReady having read _wormFrequency, since
		// GetRandomNextSpawnCheckInterval uses it; the same world seed yields the same draws as
		// long as they happen in the same order.
		_random = new Pcg32((ulong) ProceduralCaveComponent.Instance.WorldSeed);
		_timeUntilNextCheck = GetRandomNextSpawnCheckInterval();
	}

	[DebugAction("Worm")]
	void PrintCurrentSeedHowLongToWorm()
	{
		PrintHowLongToWorm((ulong) ProceduralCaveComponent.Instance.WorldSeed);
	}

	[DebugAction("Worm")]
	void PrintRandomSeedHowLongToWorm()
	{
		PrintHowLongToWorm((ulong) GD.RandRange(-10000, 10000));
	}

	public void MarkWormDead()
	{
		_wormAppearCount = 0;
		// Drops pending appearances and pushes the next roll out by WormDeathDelay plus a fresh
		// interval, 1800 + 180..480 seconds with defaults.
		_timeUntilNextCheck = WormDeathDelay + GetRandomNextSpawnCheckInterval();
	}

	/// <summary>
	/// Replays RollWormCheck on a fresh Pcg32, counting failed checks in wormCheckCount until a
	/// worm roll succeeds. Each failed iteration consumes draws in the live order: interval, quake
	/// duration, three direction components, the fake-shake roll with its optional intensity, then
	/// the player index.
	/// </summary>
	void PrintHowLongToWorm(ulong seed)
	{
		var random = new Pcg32(seed);

		var timeUntilNextCheck = random.Next(SpawnCheckInterval.X, SpawnCheckInterval.Y);
		var wormCheckCount = 0;
		while (true)
		{
			var willSpawnWorm = random.Next(0, 100) < GetWormChance();
			if (willSpawnWorm)
			{
				break;
			}

			wormCheckCount++;
			random.Next(SpawnCheckInterval.X, SpawnCheckInterval.Y);
			timeUntilNextCheck += timeUntilNextCheck;
			random.Next(EarthquakeDuration.X, EarthquakeDuration.Y);
			{
				// Calculate Quake Direction
				var dir = Vector3.Zero;
				dir.X = random.Next(-1.0f, 1.0f);
				dir.Y = random.Next(-0.2f, 0.2f);
				dir.Z = random.Next(-1.0f, 1.0f);
				dir = dir.Normalized();
			}

			{
				// Fake Shake
				var offsetPosition = Vector3.Zero;
				if (random.Next(0, 100) < FakeShakeLowerIntensityChance)
				{
					// Make the Position look lower than it actually is 
					var intensity = random.Next(LowerIntensityRange.X, LowerIntensityRange.Y);
					var fakeDepth = Vector3.Down * 30.0f;
					offsetPosition = fakeDepth * (1.0f - intensity);
				}
			}

			{
				// GetRandomPlayer
				var players = PlayerManager.Instance.GetAllPlayer();
				random.Next(0, players.Count);
			}
		}

		{
			random.Next(SpawnCheckInterval.X, SpawnCheckInterval.Y); // This is just to "skip" the next call to calculate the interval
		}

		// After a successful roll, draws the worm count and then one interval and one player index
		// per worm, as the spawn loop in OnUpdate does.
		var amount = random.Next((int) WormAppearRange.X, (int) WormAppearRange.Y + 1);
		for (; amount > 0; amount--)
		{
			random.Next((int) WormAppearInterval.X, (int) WormAppearInterval.Y);
			var players = PlayerManager.Instance.GetAllPlayer();
			random.Next(0, players.Count);
		}
	}

	public void OnDestroy()
	{
		// Stops any shake that OnUpdate kept alive through per-frame Shake calls.
		if (Player.LocalPlayer.IsValid())
		{
			Player.LocalPlayer.CameraShakeComponent.StopShake();
		}
	}

	public void OnUpdate(double delta)
	{
		if (WorldEntity.Instance.IsValid() && WorldEntity.Instance.IsHub) // Dont spawn in HUb
		{
			return;
		}

		if (Player.LocalPlayer.IsValid() == false)
		{
			return;
		}

		// Off disables both worms and quakes on this peer, including shaking from replicated
		// quakes.
		if (_wormFrequency == CustomGameSettingsOffLowDefaultHigh.Off)
		{
			return;
		}

		// Only the authority advances the timer and spawns; while all players are paused, the
		// countdown and pending appearances freeze.
		if (Entity.NetworkComponent.HasAuthority() && !PlayerManager.Instance.AreAllPlayersPaused)
		{
			_timeUntilNextCheck -= (float) delta;
			if (_timeUntilNextCheck < 0.0f)
			{
				RollWormCheck();
			}

			if (_worm.IsValid() == false)
			{
				// The worm was freed or its spawn failed, so the quake started in SpawnWorm is
				// cleared once.
				if (_wormWasValid)
				{
					_wormWasValid = false;
					if (_isEarthquakeTriggered)
					{
						_isEarthquakeTriggered.Value = false;
					}
				}

				if (_wormAppearCount > 0)
				{
					_wormAppearDelay -= (float) delta;
					if (_wormAppearDelay < 0.0f)
					{
						// The next delay is drawn before the position search, so a failed search
						// retries after a full interval without decrementing the count.
						_wormAppearDelay = _random.Next((int) WormAppearInterval.X, (int) WormAppearInterval.Y);
						var res = GetRandomPositionAroundPlayers(out var pos, out var player);
						if (res)
						{
							SpawnWorm(pos, player);
							_wormAppearCount--;
						}
					}
				}
			}
			else
			{
				// While a worm lives, the shake source is the point on the worm closest to the
				// authority's own camera.
				_quakePosition.Value =
					_worm.WormMovementComponent.GetClosestPointOnWorm(Player.LocalPlayer.CameraShakeComponent
						.GetCurrentCameraPosition());
			}
		}

		// Runs on every peer, driven by the replicated flag and position.
		if (_isEarthquakeTriggered && Player.LocalPlayer.IsValid())
		{
			particleSpawnTime += (float) delta;
			var quakePos = _quakePosition;
			Player.LocalPlayer.CameraShakeComponent.Shake(quakePos);

			if (particleSpawnTime >= ParticleSpawnInterval)
			{
				// Subtracting instead of zeroing keeps leftover time, so bursts stay on the
				// interval grid even when frames overshoot.
				particleSpawnTime -= ParticleSpawnInterval;
				var distance =
					Player.LocalPlayer.CameraShakeComponent.GetCurrentCameraPosition().DistanceTo(quakePos);
				if (distance < ParticleSpawnDistance)
				{
					var playerCameraPos = Player.LocalPlayer.CameraShakeComponent.GetCurrentCameraPosition();

					// Offsets come from Godot's global RNG, not _random, so particles don't shift
					// the seeded sequence.
					playerCameraPos.X += (float) GD.RandRange(-ParticleSpawnRadius, ParticleSpawnRadius);
					playerCameraPos.Y += (float) GD.RandRange(-ParticleSpawnRadius, ParticleSpawnRadius);
					playerCameraPos.Z += (float) GD.RandRange(-ParticleSpawnRadius, ParticleSpawnRadius);

					var parts = ParticleAmountBase + distance * ParticleAmountByDistance;
					var parts2 = (int) parts;
					if (parts2 > 0)
					{
						ParticleSystem.NumParticles = parts2;
						SpawnRandomParticle(playerCameraPos);
					}
				}
			}
		}
	}

	private void RollWormCheck()
	{
		// A hit schedules the next check after the cooldown and queues the appearances; a miss
		// schedules a plain interval and runs a fake quake instead.
		var willSpawnWorm = _random.Next(0, 1000) < GetWormChance() * 10.0f;
		if (willSpawnWorm)
		{
			_timeUntilNextCheck = WormCooldown + GetRandomNextSpawnCheckInterval();
			_wormAppearCount = _random.Next((int) WormAppearRange.X, (int) WormAppearRange.Y + 1);
			_wormAppearDelay = 0.0f; // spawn immediately
		}
		else
		{
			_timeUntilNextCheck = GetRandomNextSpawnCheckInterval();
			TriggerRandomEarthquake();
		}
	}

	private float GetRandomNextSpawnCheckInterval()
	{
		var interval = SpawnCheckInterval;
		// Both ends of the range are scaled; with a multiplier of 2 the default 180..480 becomes
		// 360..960 seconds. Default and Off leave it unchanged.
		if (_wormFrequency == CustomGameSettingsOffLowDefaultHigh.Low)
		{
			interval *= CustomGameManager.WormFrequencySpawnIntervalLowMultiplier;
		}

		if (_wormFrequency == CustomGameSettingsOffLowDefaultHigh.High)
		{
			interval *= CustomGameManager.WormFrequencySpawnIntervalHighMultiplier;
		}

		return _random.Next(interval.X, interval.Y);
	}

	private float GetWormChance()
	{
		// Percent value scaled by the Low or High multiplier; Default and Off use WormSpawnChance
		// as is.
		var chance = WormSpawnChance;
		if (_wormFrequency == CustomGameSettingsOffLowDefaultHigh.Low)
		{
			chance *= CustomGameManager.WormFrequencyChanceLowMultiplier;
		}

		if (_wormFrequency == CustomGameSettingsOffLowDefaultHigh.High)
		{
			chance *= CustomGameManager.WormFrequencyChanceHighMultiplier;
		}

		return chance;
	}

	[DebugAction("Worm")]
	void TriggerRandomEarthquake()
	{
		// Drawn before the authority check, so every call consumes this draw on any peer.
		var duration = _random.Next(EarthquakeDuration.X, EarthquakeDuration.Y);

		if (Entity.NetworkComponent.HasAuthority())
		{
			// Calculate Quake Direction
			var dir = Vector3.Zero;
			// Y is kept within ±0.2 before normalising, so the sweep runs mostly horizontally.
			dir.X = _random.Next(-1.0f, 1.0f);
			dir.Y = _random.Next(-0.2f, 0.2f);
			dir.Z = _random.Next(-1.0f, 1.0f);
			dir = dir.Normalized();

			var offsetPosition = Vector3.Zero;
			if (_random.Next(0, 100) < FakeShakeLowerIntensityChance)
			{
				// Make the Position look lower than it actually is 
				var intensity = _random.Next(LowerIntensityRange.X, LowerIntensityRange.Y);
				var fakeDepth = Vector3.Down * 30.0f;
				offsetPosition = fakeDepth * (1.0f - intensity);
			}

			var quakeLength = 40.0f;
			// Origin and target sit 40 units on either side of the player along dir, so the source
			// crosses 80 units over the quake's duration.
			var quakeOrigin = (-dir) * quakeLength + offsetPosition;
			var quakeTarget = (dir) * quakeLength + offsetPosition;

			var randomPlayer = GetRandomPlayer();
			if (randomPlayer.IsValid() == false)
			{
				// GetRandomPlayer skips dead players and players in biomes that forbid worms; the
				// local player is the fallback.
				randomPlayer = Player.LocalPlayer;
			}

			if (randomPlayer.IsValid())
			{
				_isEarthquakeTriggered.Value = true;
				var originalPlayerPos = randomPlayer.GlobalPosition;
				// p is the lerp weight from origin to target; the path follows the player's
				// current position, or the start position once that player is gone. The finish
				// callback clears the flag.
				LerpJob.Create((j, p) =>
				{
					// The job can outlive this component; updates stop once it is no longer valid.
					if (this.IsValid() == false)
					{
						return;
					}

					var offset = quakeOrigin.Lerp(quakeTarget, p);
					if (randomPlayer.IsValid())
					{
						offset += randomPlayer.GlobalPosition;
					}
					else
					{
						offset += originalPlayerPos;
					}

					_quakePosition.Value = offset;
				}, j => { _isEarthquakeTriggered.Value = false; }, duration);
			}
		}
	}

	void SpawnRandomParticle(Vector3 pos)
	{
		var material = GetBiomeMaterialAt(pos);
		DynamicParticleManager.Instance.SpawnParticleSystem(ParticleSystem, pos, material.ParticleColor);
	}

	private MaterialConfig GetBiomeMaterialAt(Vector3 pos)
	{
		// Rounds pos to a voxel coordinate to find the biome for its depth.
		var depthIndex = ProceduralCaveComponent.Instance.GetIndexForDepthPosition(pos.RoundToVector3I());
		var foundMapping = ProceduralCaveComponent.Instance.GetBiomeMappingForDepthIndex(depthIndex);
		if (foundMapping.IsValid())
		{
			return foundMapping.Biome.DefaultBiomeMaterial;
		}

		// Fallback for currently deeper 
		return ProceduralCaveComponent.Instance.GetMaterialForId(0);
	}

	[DebugAction("Worm")]
	public void TriggerWorm()
	{
		// Spawns a single worm; the appearance count and timer are left alone.
		if (!_worm.IsValid())
		{
			var res = GetRandomPositionAroundPlayers(out var pos, out var player);
			if (res)
			{
				SpawnWorm(pos, player);
			}
		}
	}

	[DebugAction("Worm")]
	void SkipToNextCheck()
	{
		if (_wormAppearCount > 0)
		{
			_wormAppearDelay = 0.0f;
		}
		else
		{
			// The check is < 0, so zero fires on the next frame after delta is subtracted.
			_timeUntilNextCheck = 0.0f;
		}
	}

	[DebugAction("Worm")]
	void KillWorm()
	{
		if (_worm.IsValid())
		{
			// Freeing the worm makes OnUpdate clear the quake flag on the next authority frame.
			_worm.QueueFree();
		}
	}

	void SpawnWorm(Vector3 pos, Player target)
	{
		// Both flags are set before spawning, so if the prefab root is not a valid
		// StaticBody3DEntity, the next frame clears the quake again.
		_isEarthquakeTriggered.Value = true;
		_wormWasValid = true;
		_worm = Network.ComponentManager.SpawnNetworkPrefab(WormScene).RootNode as StaticBody3DEntity;
		if (_worm.IsValid())
		{
			_worm.GlobalPosition = pos;
			(_worm.WormMovementComponent).Target = target;
			// SpawnId counts spawns on this component from 0.
			_worm.WormMovementComponent.SpawnId.Value = _wormCounter++;
		}
	}

	bool GetRandomPositionAroundPlayers(out Vector3 pos, out Player player)
	{
		pos = Vector3.Zero;
		player = GetRandomPlayer();
		if (player == null)
		{
			return false;
		}

		// pos is still zero here, so the seed is the position seed of the origin.
		var seed = ProceduralCaveComponent.Instance.GetPositionSeed(pos.RoundToVector3I());
		var random = new Pcg32(seed);

		// Each of up to 30 tries rotates (SpawnRadius, 0, 0) by random Euler angles around the
		// player. A point passes if its voxel density is negative, no player is within
		// WormSpawnAwayRadius and its biome allows worms. After 30 misses pos keeps the last
		// candidate but false is returned.
		for (var i = 0; i < 30; i++)
		{
			pos = player.GlobalPosition;
			pos = pos + Basis.FromEuler(new Vector3(random.Next(0, 360), random.Next(0, 360), random.Next(0, 360))) *
				new Vector3(SpawnRadius, 0.0f, 0.0f);
			var voxelInfoPos = ProceduralCaveComponent.Instance.VoxelField.GetVoxelAtWorldPosition(pos);
			if (voxelInfoPos.density < 0.0f && !IsPositionCloseToPlayer(pos, WormSpawnAwayRadius) &&
			    IsPositionAllowedToSpawnWorm(pos))
			{
				return true;
			}
		}

		return false;
	}

	bool IsPositionAllowedToSpawnWorm(Vector3 pos)
	{
		var depthIndex = ProceduralCaveComponent.Instance.GetIndexForDepthPosition(pos.RoundToVector3I());
		var foundMapping = ProceduralCaveComponent.Instance.GetBiomeMappingForDepthIndex(depthIndex);
		// Depths with no biome mapping never allow a worm.
		if (foundMapping.IsValid() && foundMapping.Biome.AllowWormSpawn)
		{
			return true;
		}

		return false;
	}

	bool IsPositionCloseToPlayer(Vector3 pos, float radius)
	{
		var players = PlayerManager.Instance.GetAllPlayer();
		foreach (var player in players)
		{
			if (player.IsValid())
			{
				if (player.GlobalPosition.DistanceTo(pos) < radius)
				{
					return true;
				}
			}
		}

		return false;
	}

	Player GetRandomPlayer()
	{
		var players = PlayerManager.Instance.GetAllPlayer();
		// Scans from a random start index and wraps around, returning the first living player in a
		// worm-allowed biome; with no players the loop is skipped and null is returned.
		var start = _random.Next(0, players.Count);
		for (var i = 0; i < players.Count; i++)
		{
			var player = players[(i + start) % players.Count];
			if (player.IsValid() && !player.DeathComponent.IsDead() && IsPositionAllowedToSpawnWorm(player.GlobalPosition))
			{
				return player;
			}
		}

		return null;
	}

	public override void _Notification(int what)
	{
		this.ProcessNotification(what);
	}
}
