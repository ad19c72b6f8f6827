/*
 * Revives a dead player at a stored checkpoint statue once its body has almost stopped. The
 * checkpoint is a networked reference registered in OnReady. SetCheckpointComponent, on the
 * authority, unmarks the previous statue, marks the new one and stores it. OnUpdate, also only on
 * the authority, schedules a delayed job when the player is dead, has a checkpoint and is slow
 * enough. The job triggers the statue's revive and clears the checkpoint. A Game_Restart event
 * cancels any pending job.
 */
using Godot;

[RequireComponent<NetworkComponent>]
[GlobalClass, Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class PlayerCheckpointComponent : Node, IComponent, ILifecycleHandler
{
    /// <summary>
    /// Compared in squared form, so the default 0.5 passes any speed up to 0.5 (squared 0.25).
    /// </summary>
    [Export] public float MinVelocity = 0.5f;
    [Export] public float Delay = 1f;
    public bool HasCheckpoint => _networkComponent.Value.IsValid();

    /// <summary>
    /// Starts empty; registering it in OnReady lets every peer read HasCheckpoint, while only the
    /// authority writes it.
    /// </summary>
    private NetworkVarNetworkComponent _networkComponent = new(null);
    public void OnReady()
    {
        Entity.NetworkComponent.RegisterVar(_networkComponent);
    }

    public void OnStart()
    {
        GameEventBus.OnGameEventReceived += OnGameEventReceived;
    }

    public void OnDestroy()
    {
        GameEventBus.OnGameEventReceived -= OnGameEventReceived;
    }
    private void OnGameEventReceived(GameplayTag tag, IGameEvent eventData)
    {
        if (tag == GameplayTags.Game_Restart && this.IsValid())
        {
            // A restart drops any pending revive and clears _isReviving so a new one can be
            // scheduled.
            Job.Cancel(ref _reviveJob);
            _isReviving = false;
        }
    }

    private JobHandle _reviveJob;
    /// <summary>
    /// Set while a revive job is waiting, so OnUpdate schedules only one job per wait.
    /// </summary>
    private bool _isReviving;
    public void OnUpdate(double delta)
    {
        if (Entity.NetworkComponent.HasAuthority() && !_isReviving && Entity.DeathComponent.IsDead() && HasCheckpoint)
        {
            // Squared lengths avoid a square root: velocity (0.3, 0.4, 0) gives 0.25, which is not
            // above 0.25, so it passes.
            if (GetEntity<RigidBody3D>().LinearVelocity.LengthSquared() <= MinVelocity * MinVelocity)
            {
                _isReviving = true;
                _reviveJob = WaitJob.Create(
                    (_) =>
                    {
                        _isReviving = false;
                        // Checked again because the checkpoint may have been cleared during the
                        // Delay.
                        if (HasCheckpoint)
                        {
                            _networkComponent.Value.Entity.CheckpointStatueComponent.TriggerRevive(Entity);
                            // Clearing after the revive makes each checkpoint good for one revive
                            // and unmarks its statue.
                            SetCheckpointComponent(null);
                        }
                    },
                    Delay);
            }
        }

    }
    /// <summary>
    /// Does nothing off the authority; a null or invalid cmp just clears the checkpoint.
    /// </summary>
    public void SetCheckpointComponent(CheckpointStatueComponent cmp)
    {
        if (Entity.NetworkComponent.HasAuthority())
        {
            //uncheckpoint old component
            if (_networkComponent.Value.IsValid())
            {
                // Runs before marking the new one, so passing the current statue unmarks and then
                // re-marks it.
                _networkComponent.Value.Entity.CheckpointStatueComponent.Unmark();
            }

            if (cmp.IsValid())
            {
                _networkComponent.Value = cmp.Entity.NetworkComponent;
                cmp.Mark();
            }
            else
            {
                _networkComponent.Value = null;
            }
        }
    }


    public override void _Notification(int what) => this.ProcessNotification(what);

    #region Implementation of IEntityComponent

    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
    private IEntity __internalEntity;

    public ComponentType GetComponentType()
    {
        return ComponentType.PlayerCheckpointComponent;
    }

    public void RegisterComponent()
    {
        EcsHelper.RegisterComponent<PlayerCheckpointComponent>(this);
    }
    #endregion

    #region Implementation of ILifecycleHandler


    public LifecycleUpdateType GetUpdateType()
    {
        return LifecycleUpdateType.Update;
    }


    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);

    #endregion
}
