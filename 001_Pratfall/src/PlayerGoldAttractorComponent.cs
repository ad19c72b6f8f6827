/*
 * Pulls gold coins that enter a trigger area toward a target node and collects them once they get
 * close enough. While the node is in the tree, the trigger's enter and exit events add and remove
 * coin bodies in a shared list. Each physics update walks that list: it drops invalid coins and
 * skips coins still inside their spawn delay. Each remaining coin is either collected with a sound
 * picked by its value, or has its gravity turned off and is pushed toward the target.
 */
using Godot;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class PlayerGoldAttractorComponent : Node3D, IComponent, ILifecycleHandler
{
    [Export]
    public Area3D Trigger;

    [Export]
    public Node3D AttractTarget;

    [Export]
    public double SpawnAttractDelay = 1f;

    [Export]
    public float AttractForce = 150f;

    [Export]
    public float CollectDistance = 0.5f;

    [Export]
    public AudioClip CollectSound;

    [Export]
    public AudioClip Collect5GSound;

    private IEntity __internalEntity;

    /// <summary>
    /// Holds only bodies whose GoldCoinComponent was valid when they entered or exited the trigger.
    /// </summary>
    private List<RigidBody3DCheapEntity> _coinsToAttract = new();

    public void OnEnterTree()
    {
        Trigger.BodyEntered += OnBodyEntered;
        Trigger.BodyExited += OnBodyExited;
    }

    public void OnExitTree()
    {
        Trigger.BodyEntered -= OnBodyEntered;
        Trigger.BodyExited -= OnBodyExited;
    }

    private void OnBodyEntered(Node3D body)
    {
        if (body is RigidBody3DCheapEntity entity && entity.GoldCoinComponent.IsValid())
        {
            _coinsToAttract.Add(entity);
        }
    }

    private void OnBodyExited(Node3D body)
    {
        if (body is RigidBody3DCheapEntity entity && entity.GoldCoinComponent.IsValid())
        {
            _coinsToAttract.Remove(entity);
        }
    }

    public void OnPhysicsUpdate(double delta)
    {
        var msecond = Time.GetTicksMsec();

        for(int i = 0; i < _coinsToAttract.Count; i++)
        {
            var coin = _coinsToAttract[i];
            if(!coin.IsValid())
            {
                // Decrementing i after RemoveAt keeps the loop on the element that shifted into
                // this index.
                _coinsToAttract.RemoveAt(i--);
                continue;
            }

            // SpawnTime is compared in milliseconds against a delay given in seconds; with a delay
            // of 1 and SpawnTime 5000, the coin is first pulled once the tick count passes 6000.
            if ((msecond - coin.GoldCoinComponent.SpawnTime > SpawnAttractDelay * 1000d))
            {
                var direction = AttractTarget.GlobalPosition - coin.GlobalPosition;
                var distance = direction.Length();
                if (distance < CollectDistance)
                {
                    // Coins worth more than 1 play the 5G clip; coins worth 1 or less play the
                    // normal one.
                    if(coin.GoldCoinComponent.Value > 1)
                    {
                        Collect5GSound.Play(AttractTarget.GlobalPosition, -1);
                    }
                    else
                    {
                        CollectSound.Play(AttractTarget.GlobalPosition, -1);
                    }

                    // The coin leaves the list before it is handed to GoldManager, so later
                    // updates never touch it again.
                    _coinsToAttract.RemoveAt(i--);
                    GoldManager.Instance.CollectGoldCoin(coin);
                    continue;
                }

                direction = direction.Normalized();
                // Gravity is cleared so only the pull moves the coin; nothing in this class sets
                // it back.
                coin.GravityScale = 0;
                // Since the direction is normalized, the force is always AttractForce in size,
                // whatever the distance.
                coin.ApplyCentralForce(direction * AttractForce);
            }
        }
    }

    public override void _Notification(int what) => ProcessNotification(what);

    #region Interface
    public IEntity Entity => this.GetEntityRef(ref __internalEntity);

    public T GetEntity<T>() where T : class => Entity.CastEntityTo<T>();

    public ComponentType GetComponentType() => ComponentType.PlayerGoldAttractorComponent;

    public void RegisterComponent() => this.RegisterComponent<PlayerGoldAttractorComponent>();

    #endregion

    #region Lifecycle

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.PhysicUpdate;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => this.ProcessNotification(this, what);

    #endregion
}
