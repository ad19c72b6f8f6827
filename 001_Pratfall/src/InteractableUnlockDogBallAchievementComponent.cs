/*
 * Sends the TagToUnlock event when the interactable is dropped with its third drop argument true
 * while the yarn ball entity exists and is dead. TriggerUnlock sends the same event with no
 * checks.
 */
using Godot;

[RequireComponent<NetworkComponent>]
public partial class InteractableUnlockDogBallAchievementComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public InteractableComponent Interactable;
    [Export] public GameplayTag TagToUnlock;

    public void OnStart()
    {
        Interactable.OnDropped += (component, holderComponent, arg3) =>
        {
            // Each check must pass; otherwise nothing is sent.
            if (this.IsValid() && arg3 && YarnBallEntity.Instance.IsValid() && YarnBallEntity.Instance.DeathComponent.IsValid() && YarnBallEntity.Instance.DeathComponent.IsDead())
            {
                GameEventBus.Instance.SendEvent(TagToUnlock, new GameEvent());
            }
        };
    }

    public void TriggerUnlock()
    {
        GameEventBus.Instance.SendEvent(TagToUnlock, new GameEvent());
    }

    //Notifications
    public override void _Notification(int what) => this.ProcessNotification(what);
}
