/*
 * Plays a networked teleport effect: the authority side writes two synced values, an on/off flag
 * and a progress value, and each peer's change handlers drive the particles and sound from them. A
 * peer without authority forwards the duration to the authority side as a reliable event. The
 * wormhole animation is scheduled to start shortly before the duration ends.
 */
using Godot;

/// <summary>
/// 玩家传送特效组件
/// </summary>
[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class PlayerTeleportEffectComponent : Node3D, IComponent
{
	/// <summary>
	/// 特效声音
	/// </summary>
	[Export] public AudioStreamPlayer3D AudioPlayer;
	/// <summary>
	/// 特效粒子
	/// </summary>
	[Export] public GpuParticles3D Particles;
	[Export] public Vector2 ParticleSpeedScale = new Vector2(0.8f, 2.0f);
	[Export] public Curve EffectCurve;
	/// <summary>
	/// 传送门出现动画提前时间
	/// </summary>
	[Export] public float WormHoleAnimationPreloadTime = 0.5f;
	/// <summary>
	/// Only this job is cancelled in OnDestroy; the wormhole wait job isn't kept.
	/// </summary>
	private JobHandle _spawnJob;
	private NetworkVarBool _effectActive = new NetworkVarBool(false);
	private NetworkVarFloat _effectSpeedScale = new NetworkVarFloat();

	private IEntity __internalEntity;

	public void OnReady()
	{
		Entity.NetworkComponent.RegisterVar(_effectActive);
		Entity.NetworkComponent.RegisterVar(_effectSpeedScale);

		_effectActive.OnValueChanged += b =>
		{
			Particles.Emitting = b;
			AudioPlayer.Playing = b;
		};
		_effectSpeedScale.OnValueChanged += f =>
		{
			// Maps the curve sample into the ParticleSpeedScale range: with 0.8 and 2.0, a sample
			// of 0.5 gives 1.4.
			Particles.SpeedScale = Mathf.Lerp(ParticleSpeedScale.X, ParticleSpeedScale.Y, EffectCurve.Sample(f));
			Particles.AmountRatio = EffectCurve.Sample(f);
		};
	}

	public void OnStart()
	{
		Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
	}

	public void OnDestroy()
	{
		Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
		Job.Cancel(ref _spawnJob);
	}

	private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
	{
		// Only the authority side replays the request, matching the branch of PlayEffect that
		// writes the synced values.
		if (eventId == Constants.EventIdRequestStartTeleportEffect && Entity.NetworkComponent.HasAuthority())
		{
			var data = eventData.GetEvent<NetworkEvent<float>>();
			PlayEffect(data.Value);
		}
	}

	/// <summary>
	/// 开始播放特效
	/// </summary>
	public void PlayEffect(float duration)
	{
		//先触发等待任务，到达时间时提前触发一个传送特效
		WaitJob.Create(j =>
		{
			// The wait isn't cancelled, so the node may be gone by now; a duration of 3 with the
			// default 0.5 preload fires after 2.5.
			if (this.IsValid())
			{
				var owner = GetEntity<Player>();
				ExplosionManager.Instance.PlayWormholeAnimation(owner.GlobalPosition + owner.PlayerHeight * Vector3.Up * 0.5f);
			}
		}, duration - WormHoleAnimationPreloadTime);
		//对于非拥有方，要把这个需求通知到拥有方
		if (!Entity.NetworkComponent.HasAuthority())
		{
			Entity.NetworkComponent.SendEvent(Constants.EventIdRequestStartTeleportEffect,
				new NetworkEvent<float>(duration), NetworkMessageSendOption.Reliable);
		}
		else
		{
			// Both end callbacks below restore these same idle values.
			_effectSpeedScale.Value = ParticleSpeedScale.X;
			_effectActive.Value = true;
			//通过一个插值任务逐步更新特效进度
			_spawnJob = LerpJob.Create(
				(j, progress) => { _effectSpeedScale.Value = progress; },
				j =>
				{
					_effectSpeedScale.Value = ParticleSpeedScale.X;
					_effectActive.Value = false;
				}, duration, j =>
				{
					_effectSpeedScale.Value = ParticleSpeedScale.X;
					_effectActive.Value = false;
				});
		}
	}
}
