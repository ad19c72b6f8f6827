/*
 * Moves a worm entity: the authority peer steers the head toward a target, integrates velocity and
 * records timed pose samples, and every peer replays that history so each body segment follows the
 * head's path with a delay. Position, velocity, clock, ending flag and spawn id are network
 * variables; other peers take position straight from the synced value. OnReady must register them
 * before OnStart builds segments and seeded gold clumps, and OnPhysicsUpdate then runs flashing,
 * movement, digging and particles each tick. Segment areas hurt and knock back players, and the
 * authority frees the worm once the tail has replayed the whole path after ending.
 */
using Godot;
using System;
using System.Collections.Generic;
using static Constants;


[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class WormMovementComponent : Node, IComponent, ILifecycleHandler
{
	[Export]
	public float Speed = 5f; // Bewegungsgeschwindigkeit
	[Export]
	public Vector3 Gravity = new Vector3(0, -0.98100007f, 0); // Manuelle Gravitation
	[Export]
	public float DigDistance = 1f;
	[Export]
	public float DigRadius = 1.5f;
	[Export]
	public float RecordingInterval = 0.3f; // Wie oft die Historie gespeichert wird (in Sekunden)
	[Export]
	public float LifeTimeAfterTargetReached = 10f;

	[Export]
	public int SegmentAmount = 20; // Anzahl der Segmente
	[Export]
	public PackedScene SegmentScene;
	[Export]
	public PackedScene HeadSegmentScene;
	[Export]
	public PackedScene TaildSegmentScene;

	[Export]
	public DynamicParticleSystem ParticleSystem;
	[Export]
	public float ParticleSpawnInterval = 0.5f;
	[Export]
	public int BuryParticleAmount = 5;
	[Export]
	public int DigParticleAmount = 20;
	[Export]
	public float DigSegmentsParticleChance = 3;
	[Export]
	public float DigParticleDistanceToPlayer = 20f;

	[Export]
	public ushort Damage = 500;
	[Export]
	public float KnockbackForce = 10f;
	[Export]
	public float HomingDistance = 5f;
	[Export]
	public float HomingAccuracy = 2f;

	[Export]
	public AudioStreamPlayer3D WormSoundPlayer;
	
	[Export]
	public float HitFlashDuration = 0.2f;
	[Export]
	public AudioClip DamageSound;
	[Export]
	public float HitMovementStoppedDuration = 2f;

	[Export]
	public PackedScene GoldClumpScene;
	[Export]
	public int GoldClumpChancePerSegment = 20;
	[Export]
	public float ClumpSpawnRadius = 1.5f;

	public Node3D Target;

	// Die Segmente und ihre Positionen
	private List<Node3D> _segments = new();
	private List<CollisionShape3D> _segmentColliders = new();
	private List<Area3D> _segmentAreas = new();
	/// <summary>
	/// Samples are appended only while not ending and once at least RecordingInterval of the shared
	/// clock has passed since the newest one; OnStart seeds the first at the start position.
	/// </summary>
	private List<(Vector3 pos, Basis rot, float time)> _segmentHistory = new(); // Historie der Positionen
	/// <summary>
	/// Per segment: its own elapsed clock and the history index it sits after. Segment i only
	/// starts its clock once history holds at least i + 2 samples, so later segments trail further
	/// behind the head.
	/// </summary>
	private List<(double time, int historyPointIndex)> _segmentTimes = new();
	private List<ShaderMaterial> _materials = new();

	private NetworkVarVector3 _currentPosition = new();

	private Vector3 _lastDigPosition;
	private Vector3 _lastPosition;
	private float _particleSpawnTime;
	private bool _isHoming = true;

	private Vector3 _startPosition;
	private NetworkVarVector3 _velocity = new();
	private double _timeTargetReached;
	private NetworkVarBool _isEnding = new();
	private NetworkVarFloat _currentTime = new();
	public NetworkVarInt SpawnId = new();
	/// <summary>
	/// Tick time in milliseconds of the last explosion hit; -100 means no flash is active.
	/// </summary>
	private double _lastHitTime = -100;
	private List<StaticBody3DEntity> _clumps = new();
	


	private static StringName HitFlashMixShaderParam = new StringName("hit_flash_mix");

	/// <summary>
	/// Remote changes to the position are written directly onto the entity, so only the authority
	/// integrates movement.
	/// </summary>
	public void OnReady()
	{
		Entity.NetworkComponent.RegisterVar(_currentPosition, NetworkMessageSendOption.Reliable);
		Entity.NetworkComponent.RegisterVar(_isEnding, NetworkMessageSendOption.Reliable);
		Entity.NetworkComponent.RegisterVar(_velocity, NetworkMessageSendOption.Reliable);
		Entity.NetworkComponent.RegisterVar(_currentTime, NetworkMessageSendOption.Reliable);
		Entity.NetworkComponent.RegisterVar(SpawnId, NetworkMessageSendOption.Reliable);

		_currentPosition.OnRemoteValueChanged += vector3 => this.GetEntity<Node3D>().GlobalPosition = vector3;
	}

	public void OnStart()
	{
		var parent = this.GetEntity<Node3D>();
		_lastDigPosition = parent.GlobalPosition;
		_lastPosition = parent.GlobalPosition;

		_startPosition = parent.GlobalPosition;
		_isHoming = true;

		// Only the authority seeds velocity, aimed at Target at Speed, so Target must be set
		// before OnStart there.
		if (Entity.NetworkComponent.HasAuthority())
			_velocity.Value = (Target.GlobalPosition - parent.GlobalPosition).Normalized() * Speed;
		
		Entity.ExplosionReceiverComponent.OnHitByNonRandomExplosion += () =>
		{
			// The damage sound plays only if more than 10000 ms have passed since the previous
			// hit; stamping _lastHitTime also starts the hit flash.
			if (Time.GetTicksMsec() - _lastHitTime > 10000)
				DamageSound.Play(this.GetEntity<Node3D>().GlobalPosition);
			
			WorldEntity.Instance.WormSpawnComponent.MarkWormDead();
			_lastHitTime = Time.GetTicksMsec();
		};

		// Gold clumps are rolled only in Default or Progression mode, and only when a mode manager
		// exists.
		bool modeCheck = false;
		if(GodotExtensions.IsValid(GameModeManager.Instance))
		{
			GameModeType gameMode = GameModeManager.Instance.GetCurrentModeType();
			if(gameMode == GameModeType.Default || gameMode == GameModeType.Progression)
				modeCheck = true;
		}
		
		// Seeded from world seed plus SpawnId, so peers with the same values roll the same clumps
		// in the same order, which keeps clump indices matching for the death event.
		Pcg32 pcg = new((ulong)(ProceduralCaveComponent.Instance.WorldSeed + SpawnId.Value));
		
		for (int i = 0; i < SegmentAmount; i++)
		{
			// Index 0 gets the head scene and the last index the tail scene; with one segment the
			// tail wins.
			PackedScene scene = SegmentScene;
			if (i == 0)
				scene = HeadSegmentScene;

			if (i == SegmentAmount - 1)
				scene = TaildSegmentScene;

			var segment = (Node3D)scene.Instantiate();
			_segments.Add(segment);
			parent.AddChild(segment); // Segment als Kind von Worm setzen
			var segmentCollider = segment.GetChildOfType<CollisionShape3D>();
			_segmentColliders.Add(segmentCollider);
			// Collider and area are moved onto the worm root, so UpdateWormPosition sets their
			// transforms separately each tick alongside the segment.
			segmentCollider.Reparent(parent);
			var segmentArea = segment.GetChildOfType<Area3D>();
			segmentArea.BodyEntered += OnAreaEntered;
			_segmentAreas.Add(segmentArea);
			segmentArea.Reparent(parent);
			// Overlay materials are collected for the hit flash shader parameter.
			segment.IterateChildrenRecursively<MeshInstance3D>(_ => true, child => _materials.Add(child.GetMaterialOverlay() as ShaderMaterial));

			_segmentTimes.Add((0,0));

			// The roll yields tenths, treating the chance as a percent: a roll of 153 gives 15.3,
			// below 20, so this segment gets a clump.
			if (modeCheck && pcg.Next(0, 1000) / 10f < GoldClumpChancePerSegment)
			{
				var goldClump = (Node3D)GoldClumpScene.Instantiate();
				var segmentAngle = Mathf.DegToRad(pcg.Next(-90, 90));
				var rotationBasis = Basis.FromEuler(new Vector3(0, 0, segmentAngle));
				// The up offset is turned about the Z axis by up to 90 degrees either way, placing
				// the clump on the upper half ring around the segment, facing outward.
				goldClump.Position = Vector3.Up * ClumpSpawnRadius * rotationBasis;
				goldClump.Basis = PhysicsHelperExtension.LookingAtSafe(default(Basis), Vector3.Zero, Vector3.Forward, goldClump.Position.Normalized());
				segment.AddChild(goldClump);
				
				var clump = goldClump as StaticBody3DEntity;
				var index = _clumps.Count;
				_clumps.Add(clump);
				// The death broadcasts the clump's index so other peers free their copy in
				// OnNetworkEventReceived.
				clump.DeathComponent.OnDeath += () =>
				{
					if (clump.IsEntityValid())
						Entity.NetworkComponent.SendEvent(Constants.EventIdNotifyWormClumpDeath, new NetworkEvent<int>(index), NetworkMessageSendOption.Reliable, "Constants.EventIdNotifyWormClumpDeath");
				};
			}
		}

		_segmentHistory.Insert(0, (_startPosition, PhysicsHelperExtension.LookingAtSafe(default(Basis), Vector3.Zero, _velocity.Value, Vector3.Up), _currentTime.Value));
		
		Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
	}

	private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
	{
		if (eventId == Constants.EventIdNotifyWormClumpDeath)
		{
			var clumpEvent = eventData.GetEvent<NetworkEvent<int>>();
			var clumpIndex = clumpEvent.Value;
			// Indices outside the clump list are ignored.
			if (clumpIndex < 0 || clumpIndex >= _clumps.Count)
				return;
			if (_clumps[clumpIndex].IsEntityValid())
				_clumps[clumpIndex].QueueFree();
		}
	}

	public void OnDestroy()
	{
		Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
	}

	private void OnAreaEntered(Node3D obj)
	{
		// Only the locally owned player is hit, so each peer applies damage and impulse to its own
		// player.
		if (obj is Player player  && player.NetworkComponent.HasAuthority())
		{
			player.HitPointsComponent.TakeDamage(Damage);

			// Knockback is horizontal away from the nearest segment, then tilted upward: (1,0,0)
			// becomes (1,0.5,0), normalized to about (0.89,0.45,0), times KnockbackForce. A player
			// straight above a segment gets a zero horizontal part and is pushed straight up.
			var direction = player.GlobalPosition - GetClosestPointOnWorm(player.GlobalPosition);
			direction.Y = 0;
			direction = direction.Normalized();
			direction.Y = 0.5f;
			direction = direction.Normalized();

			var force = direction * KnockbackForce;
			
			player.ApplyCentralImpulseSafe(force * player.Mass);
		}
	}

	public void OnPhysicsUpdate(double delta)
	{
		// The authority advances the shared clock; other peers receive it through the network
		// variable.
		if(Entity.NetworkComponent.HasAuthority())
			_currentTime.Value += (float)delta;

		if (Time.GetTicksMsec() - _lastHitTime < HitFlashDuration * 1000)
		{
			// Berechne den Flash-Mix-Wert (fällt von 1 auf 0 zurück)
			var flashMix = (float)(Time.GetTicksMsec() - _lastHitTime) / 1000 / HitFlashDuration;
			flashMix = 1 - Mathf.Clamp(flashMix, 0, 1);
		
			// Wende den Flash-Effekt auf alle Materials an
			foreach (var material in _materials)
				material.SetShaderParameter(HitFlashMixShaderParam, flashMix);
		}
		else if(!Mathf.IsEqualApprox(_lastHitTime, -100))
		{
			// After the flash ends the sentinel is restored, so the shader is reset to 0 only
			// once.
			_lastHitTime = -100;
			foreach (var material in _materials)
				material.SetShaderParameter(HitFlashMixShaderParam, 0);
		}
		
		UpdateWormPosition(delta);

		if (Player.LocalPlayer.IsValid())
		{
			var parent = this.GetEntity<Node3D>();
			
			_particleSpawnTime += (float)delta;
			if (_particleSpawnTime >= ParticleSpawnInterval)
			{
				_particleSpawnTime -= ParticleSpawnInterval;

				// While the tail still sits at the first history sample, bury particles appear at
				// the entry hole; while ending, at the head.
				if (_segmentTimes[^1].historyPointIndex == 0)
				{
					ParticleSystem.NumParticles = BuryParticleAmount;
					SpawnRandomParticle(_startPosition);
				}
				
				if (_isEnding)
				{
					ParticleSystem.NumParticles = BuryParticleAmount;
					SpawnRandomParticle(parent.GlobalPosition);
				}
			}
		}
	}

	/// <summary>
	/// Picks the segment centre nearest by squared distance, falling back to the entity position
	/// when there are no segments.
	/// </summary>
	public Vector3 GetClosestPointOnWorm(Vector3 pos)
	{
		Node3D sc = null;
		var closesDistance = float.MaxValue;
		for (var i = 0; i < _segments.Count; i++)
		{
			var seg = _segments[i];
			var dist = seg.GlobalPosition.DistanceSquaredTo(pos);
			if (dist < closesDistance)
			{
				closesDistance = dist;
				sc = seg;
			}
		}

		return sc == null ? this.GetEntity<Node3D>().GlobalPosition : sc.GlobalPosition;
	}

	private void UpdateWormPosition(double delta)
	{
		var parent = this.GetEntity<Node3D>();
		
		if (Entity.NetworkComponent.HasAuthority() && !_isEnding)
		{
			// Target priority: the most recently registered thumper overrides Target, which
			// overrides the origin.
			var target = Vector3.Zero;
			if (Target.IsValid())
				target = Target.GlobalPosition;
			
			var nodes = NodeInstanceRegistry.Instance.GetInstancesDict();
			InteractableThumperComponent iThumper = null;
			if (nodes.TryGetValue(typeof(InteractableThumperComponent), out var thumpers) && thumpers.Count > 0)
			{
				iThumper = thumpers[^1] as InteractableThumperComponent;
				if(iThumper.IsValid())
					target = iThumper.GetEntity<Node3D>().GlobalPosition;
			}

			// Losing Target ends homing and starts the post-target lifetime.
			if (_isHoming && !Target.IsValid())
			{
				_isHoming = false;
				_timeTargetReached = _currentTime;
			}

			if (_isHoming)
			{
				if (target.DistanceTo(parent.GlobalPosition) > HomingDistance)
				{
					var dir = target - parent.GlobalPosition;
					var targetVelocity = dir.Normalized() * Speed;
					// The velocity eases toward the target direction; with HomingAccuracy 2 at 60
					// ticks per second each tick moves about 3% of the way.
					_velocity.Value = _velocity.Value.Lerp(targetVelocity, HomingAccuracy * (float)delta);
				}
				else
				{
					_isHoming = false;
					_timeTargetReached = _currentTime;
					
					if (iThumper.IsValid())
						iThumper.WormReached();
				}
			}
			
			// Gravity only acts once homing has ended, and the Speed cap applies in both phases.
			if (!_isHoming)
				_velocity.Value += Gravity * (float)delta;

			if (_velocity.Value.Length() > Speed)
				_velocity.Value = _velocity.Value.Normalized() * Speed;

			parent.GlobalPosition += _velocity.Value * (float)delta;
			_currentPosition.Value = parent.GlobalPosition;
		}

		var newPos = parent.GlobalPosition;
		// Runs on every peer from the synced velocity; looking at the point behind the worm keeps
		// the basis aligned with travel.
		parent.LookAtSafe(parent.GlobalPosition - _velocity, Vector3.Up);

		if (!_isEnding)
		{
			var timeSnapshot = _currentTime;
			if ((timeSnapshot - _segmentHistory[^1].time) >= RecordingInterval)
			{
				_segmentHistory.Add((newPos, parent.GlobalBasis, _currentTime)); // Position, Rotation und Zeit speichern
				_lastPosition = newPos;
			}
		}

		for (int i = 0; i < _segments.Count; i++)
		{
			var segment = _segments[i];
			var segmentCollider = _segmentColliders[i];
			var segmentArea = _segmentAreas[i];

			// A segment waits at the start until enough history exists for it to interpolate.
			if (_segmentHistory.Count <= i + 1)
			{
				segment.GlobalPosition = _startPosition;
				segmentCollider.GlobalPosition = _startPosition;
				segmentArea.GlobalPosition = _startPosition;
			}
			else
			{
				var segmentTimeData = _segmentTimes[i];
				var historyIndex = segmentTimeData.historyPointIndex;

				_segmentTimes[i] = (segmentTimeData.time + delta, segmentTimeData.historyPointIndex);

				// The index advances at most one sample per tick, once the segment's clock passes
				// the next sample's time.
				if (historyIndex < _segmentHistory.Count - 2 && _segmentTimes[i].time > _segmentHistory[historyIndex + 1].time)
				{
					historyIndex++;
					_segmentTimes[i] = (_segmentTimes[i].time, historyIndex);
				}
				
				// Clamped so historyIndex + 1 stays valid.
				if(historyIndex >= _segmentHistory.Count - 1)
					historyIndex = _segmentHistory.Count - 2;
				
				var nextTime = _segmentHistory[historyIndex + 1].time;
				var lastTime = _segmentHistory[historyIndex].time;
				
				var rotA = _segmentHistory[historyIndex + 1].rot.Orthonormalized();
				var rotB = _segmentHistory[historyIndex].rot.Orthonormalized();

				var posA = _segmentHistory[historyIndex + 1].pos;
				var posB = _segmentHistory[historyIndex].pos;
				
				// Factor 1 is the older sample and 0 the newer: older at 0.3, newer at 0.6 and
				// clock 0.4 give (0.4-0.6)/(0.3-0.6) = 0.67, a third of the way along.
				var factor = (float)(_segmentTimes[i].time - nextTime) / (float)(lastTime - nextTime);
				factor = Mathf.Clamp(factor, 0, 1);
				var interpolatedPos = posA.Lerp(posB, factor);
				segment.GlobalPosition = interpolatedPos;
				segmentCollider.GlobalPosition = interpolatedPos;
				segmentArea.GlobalPosition = interpolatedPos;
				
				var basis = rotA.Slerp(rotB, factor).Orthonormalized();
				// Non-finite bases are skipped, leaving the previous rotation.
				if(basis.IsFinite())
					segment.GlobalBasis = basis;
				
				segmentCollider.GlobalRotation = segment.GlobalRotation;
				segmentArea.GlobalRotation = segment.GlobalRotation;
			}
		}

		if (Player.LocalPlayer.IsValid())
		{
			// Sound plays from the worm point nearest the local camera.
			WormSoundPlayer.GlobalPosition = GetClosestPointOnWorm(Player.LocalPlayer.CameraShakeComponent.GetCurrentCameraPosition());
		}

		if (Entity.NetworkComponent.HasAuthority() && !_isHoming)
		{
			// After LifeTimeAfterTargetReached the worm ends when the voxel ahead has negative
			// density, or unconditionally after three times that, e.g. 30 s for 10.
			if (!_isEnding && _currentTime - _timeTargetReached > LifeTimeAfterTargetReached)
			{
				var voxel = ProceduralCaveComponent.Instance.VoxelField.GetVoxelAtWorldPosition(parent.GlobalPosition + _velocity.Value.Normalized() * DigRadius * 1.5f);
				if (voxel.density < 0 || _currentTime - _timeTargetReached > LifeTimeAfterTargetReached * 3)
					_isEnding.Value = true;
			}
			
			// History stops growing while ending, so this fires once the tail's clock passes the
			// last sample, meaning the body has followed the head all the way.
			if(_segmentTimes[^1].time > _segmentHistory[^1].time)
			{
				parent.QueueFree();
				return;
			}
		}
		
		// Digging happens each time the head moves more than DigDistance; particles appear only
		// near the local player.
		if (newPos.DistanceSquaredTo(_lastDigPosition) > DigDistance * DigDistance)
		{
			if (Player.LocalPlayer.IsValid())
			{
				if (Player.LocalPlayer.GlobalPosition.DistanceTo(newPos) < DigParticleDistanceToPlayer)
				{
					var voxel = ProceduralCaveComponent.Instance.VoxelField.GetVoxelAtWorldPosition(newPos);

					if (voxel.density < 0)
					{
						ParticleSystem.NumParticles = DigParticleAmount;
						SpawnRandomParticle(newPos);
					}

					for (int i = 0; i < _segments.Count; i++)
					{
						// Each segment independently rolls DigSegmentsParticleChance out of 100
						// for extra particles.
						if (GD.RandRange(0, 100) < DigSegmentsParticleChance)
						{
							ParticleSystem.NumParticles = DigParticleAmount;
							SpawnRandomParticle(_segments[i].GlobalPosition);
						}
					}
				}
			}

			// Every peer carves the tunnel itself from the synced head position, clearing
			// instanced meshes one unit beyond the dig radius.
			ProceduralCaveComponent.Instance.VoxelField.AddSphere(newPos, DigRadius, null, true);
			ProceduralCaveComponent.Instance.VoxelField.ClearInstancedMeshesAtPosition(newPos, DigRadius + 1);
			_lastDigPosition = newPos;
		}
	}

	private void SpawnRandomParticle(Vector3 pos)
	{
		var biome = GetBiomeMaterialAt(pos);

		DynamicParticleManager.Instance.SpawnParticleSystem(ParticleSystem, pos, biome.ParticleColor);
	}

	private MaterialConfig GetBiomeMaterialAt(Vector3 pos)
	{
		// The particle colour comes from the biome for this depth, falling back to material id 0
		// when no biome mapping is valid.
		var depthIndex = ProceduralCaveComponent.Instance.GetIndexForDepthPosition(pos.RoundToVector3I());
		var biomeMappingResource = ProceduralCaveComponent.Instance.GetBiomeMappingForDepthIndex(depthIndex);
		if (biomeMappingResource.IsValid())
			return biomeMappingResource.Biome.DefaultBiomeMaterial;
		else
			return ProceduralCaveComponent.Instance.GetMaterialForId(0);
	}
}
