/*
 * Runs a held laser gun whose shots bounce between surfaces, with the ammo count synced over the
 * network. Only the authority fires: its primary-action handler calls Shoot, which starts a chain
 * of ShootBeam calls. Each ray that hits something draws a line, schedules an explosion at the hit
 * point, and schedules the next reflected ray. The authority also sends a reliable event for each
 * line, and peers that receive it play the laser sound at the line's midpoint.
 */
using Godot;

[RequireComponent<NetworkComponent>]
public partial class InteractableLaserGunComponent : Node, IComponent, ILifecycleHandler
{
	// --- Exportáveis ---
	[Export] public InteractableComponent Interactable;
	/// <summary>
	/// Starting ammo, written to the synced counter only by the authority in OnStart.
	/// </summary>
	[Export] public int Ammo = 3;
	[Export] public Label3D AmmoLabel;
	[Export] public AudioClip ShootAudio;
	[Export] public AudioClip LaserAudio;
	[Export] public AudioClip EmptyAudio;
	[Export] public AudioClip HitAudio;
	[Export] public PackedScene LaserLineScene;
	[Export] public Node3D LaserBeamOrigin;
	[Export] public Node3D[] AmmoNodes;

	/// <summary>
	/// Number of rays per shot: ShootBeam is first called with this value and stops once it is
	/// counted below zero, so 3 gives at most 3 rays.
	/// </summary>
	[Export] public int Bounces = 3;
	[Export] public float BeamDelay = 0.2f;     // delay entre raios
	[Export] public float BeamLifetime = 0.3f;
	[Export] public float ExplosionDelay = 1f;
	[Export] public float ExplosionRadius = 2f;
	[Export] public float ExplosionDamage = 300f;
	[Export] public float InfiniteAmmoCooldown = 0.5f;

	// --- Network Variables ---
	readonly NetworkVarInt _currentAmmo = new NetworkVarInt();

	// --- Internal State ---
	double _lastShootTime = 0;

	// ======================
	// Lifecycle
	// ======================
	public void OnReady()
	{
		Entity.NetworkComponent.RegisterVar(_currentAmmo);
		// Runs on every peer whenever the synced ammo changes, keeping the label and ammo meshes
		// in step with it.
		_currentAmmo.OnValueChanged += (newValue) =>
		{
			AmmoLabel.Text = $"{newValue}";

			if (AmmoNodes != null)
				for (int i = 0; i < AmmoNodes.Length; i++)
					AmmoNodes[i].Visible = (i < newValue);
		};
	}

	public void OnStart()
	{
		Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;

		if (Entity.NetworkComponent.HasAuthority())
		{
			_currentAmmo.Value = Ammo;
		}

		Interactable.OnPrimaryAction += (component, interactableComponent) =>
		{
			var infiniteAmmo = CustomGameManager.GetGameSettings(CustomGameSettings.InfiniteAmmo, false);

			// The cooldown is in seconds, but tick time is in milliseconds, so 0.5 becomes 500 ms
			// between shots.
			if (infiniteAmmo && (Time.GetTicksMsec() - _lastShootTime) < InfiniteAmmoCooldown * 1000f)
				return;

			var rigidBody3D = GetEntity<RigidBody3D>();

			if (_currentAmmo.Value > 0)
			{
				ShootAudio.Play(rigidBody3D.GlobalPosition);

				if (Entity.NetworkComponent.HasAuthority())
				{
					// cada tiro → lança múltiplos raios em sequência
					if (Shoot())
					{
						_lastShootTime = Time.GetTicksMsec();

						// Ammo is spent only when the first ray hits something, because Shoot
						// returns false on a miss.
						if (!infiniteAmmo)
							_currentAmmo.Value--;
					}
				}
			}
			else
			{
				EmptyAudio.Play(rigidBody3D.GlobalPosition);
			}
		};
	}

	public void OnDestroy()
	{
		Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
	}

	void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
	{
		if (eventId == Constants.EventIdLaserBeamSpawn)
		{
			var achievementEvent = eventData.GetEvent<NetworkEvent<Vector3, Vector3>>();
			LaserAudio.Play((achievementEvent.Value1 + achievementEvent.Value2) / 2f);
		}
	}

	// ======================
	// Shooting
	// ======================
	bool Shoot()
	{
		if (!Interactable.IsValid() || !Interactable.CurrentInteractableHolder.IsValid())
			return false;

		var holder = Interactable.CurrentInteractableHolder.HoldTransform;

		if (!holder.IsValid())
			return false;

		// primeiro raio sempre vem do cano da arma
		return ShootBeam(holder.GlobalPosition, holder.GlobalBasis.Z, Bounces);
	}

	bool ShootBeam(Vector3 from, Vector3 dir, int beams)
	{
		// The top-level call passes Bounces unchanged, so only the first ray sees this as true.
		bool firstBeam = beams == Bounces;

		beams--;
		// The call made after the last ray ends the chain here.
		if (beams < 0)
			return true;

		var rigidBody = GetEntity<RigidBody3D>();

		// Each ray is cast at most 100 units along its direction.
		var to = from + dir * 100f;
		if (PhysicsHelper.RaycastGround(
			rigidBody.GetWorld3D().DirectSpaceState, from, to,
			out var hitPoint, out var hitNormal, out var _,
			collideEverything: false, collidePlayers: true))
		{
			// primeira posição do laser, segue a posição do cano
			if (firstBeam)
			{
				// The raycast starts at the holder, but the drawn line starts at the barrel so the
				// visible beam leaves the gun.
				from = LaserBeamOrigin.GlobalPosition;
			}
			SpawnLaserLine(from, hitPoint);
			HitAudio.Play(hitPoint);

			// explosões atrasadas (paralelas)
			WaitJob.Create(job =>
			{
				if (this.IsValid())
					ExplosionManager.Instance.SpawnExplosionInNetwork(hitPoint, ExplosionRadius, ExplosionDamage, 1f);
			}, ExplosionDelay);

			// próximo raio reflete na superfície atingida
			var newNormal = dir.Bounce(hitNormal);
			// The next ray starts at the hit point, travels along the reflected direction, and
			// carries the reduced count. The IsValid check stops the chain if the gun is freed
			// first.
			WaitJob.Create(job =>
			{
				if (this.IsValid())
					ShootBeam(hitPoint, newNormal, beams);
			}, BeamDelay);

			return true;
		}
		else
		{
			// A miss draws the full 100-unit line and fires no further rays.
			SpawnLaserLine(from, to);
		}

		return false;
	}

	void SpawnLaserLine(Vector3 from, Vector3 to)
	{
		if (Entity.NetworkComponent.HasAuthority())
		{
			Entity.NetworkComponent.SendEvent(Constants.EventIdLaserBeamSpawn, new NetworkEvent<Vector3, Vector3>(from, to), NetworkMessageSendOption.Reliable, "Constants.EventIdLaserBeamSpawn");
		}

		// Each line is a spawned prefab whose start and end points are set here and which is freed
		// after BeamLifetime seconds.
		var spawnResults = Network.ComponentManager.SpawnNetworkPrefab(LaserLineScene);
		var rootNode = spawnResults.RootNode as Node3D;
		var entity = spawnResults.RootNode as IEntity;
		entity.LineComponent.StartPosition.Value = from;
		entity.LineComponent.EndPosition.Value = to;

		LaserAudio.Play((from + to) / 2f);

		WaitJob.Create(job =>
		{
			if (rootNode.IsValid())
				rootNode.QueueFree();
		}, BeamLifetime);
	}
}
