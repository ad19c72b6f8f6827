/*
 * Offers a yes/no rescue dialog when the local player interacts, and on a yes runs the win
 * sequence locally and broadcasts it so peers run it too. Any interaction also triggers the
 * dog-ball achievement unlock on qualifying items in every player's inventory. The win sequence
 * shows story panels, then after EndPanelDuration the authority shows game over and broadcasts
 * that as well. OnStart wires these handlers, and OnDestroy removes the network subscription.
 */
using System.ComponentModel;
using Godot;

[RequireComponent<NetworkComponent>]
[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class InteractableWinComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public InteractableComponent Interactable;
    /// <summary>
    /// Delay handed to WaitJob before the story panels are hidden and game over is shown.
    /// </summary>
    [Export] public float EndPanelDuration =  3f;
    [Export] public ResourceGroup StoryPanelsGroup;

    /// <summary>
    /// Lets the end sequence run once, whether it is triggered locally or by the network event.
    /// </summary>
    private bool _gameOverShown;
    /// <summary>
    /// True while the rescue dialog is open, so a game end from elsewhere can close it.
    /// </summary>
    private bool _isShowingPopup;
    
    public void OnStart()
    {
        Interactable.OnLocalInteraction += (component, interactableComponent) =>
        {
            DialogUIShowOptions options = new DialogUIShowOptions()
            {
                Title = Localization.DialogRescueDogPopupTitleText,
                Message = Localization.DialogRescueDogPopupText,
                OkButtonText = Localization.DialogYesText,
                CancelButtonText = Localization.DialogNoText
            };
            _isShowingPopup = true;
            DialogUIViewController.Instance.Show(options, (result) =>
            {
                // The dialog callback may run after this node is gone, so state is only touched
                // while it is still valid.
                if (this.IsValid())
                {
                    _isShowingPopup = false;
                    if (result)
                    {
                        TriggerGameEnd();
                        // The local call runs first, and peers reach TriggerGameEnd through
                        // OnNetworkEventReceived.
                        Entity.NetworkComponent.SendEvent(Constants.EventIdTriggerGameEnd, default(NetworkEvent));
                    }
                }
            });
        };
        Interactable.OnInteraction += (component, interactableComponent) =>
        {
            CheckForBallInInventories();
        };
        Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
    }

    private void CheckForBallInInventories()
    {
        if (!PlayerManager.Instance.IsValid())
        {
            return;
        }
        
        var players = PlayerManager.Instance.GetAllPlayer();
        foreach (var player in players)
        {
            if(!player.IsValid() || !player.InventoryComponent.IsValid())
            {
                continue;
            }

            var inventoryComponent = player.InventoryComponent;
            for (var i = 0; i < inventoryComponent.SlotCount; i++)
            {
                var item = inventoryComponent.GetInteractable(i) as IEntity;

                // Skips slots whose item fails the entity check or has no achievement component.
                if(!item.IsEntityValid() ||
                   !item.InteractableUnlockDogBallAchievementComponent.IsValid())
                {
                    continue;
                }
                item.InteractableUnlockDogBallAchievementComponent.TriggerUnlock();
            }
        }
    }
    
    public void OnDestroy()
    {
        Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
    }

    private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        if (eventId == Constants.EventIdGameOver)
        {
            ShowGameOver();
        }

        if (eventId == Constants.EventIdTriggerGameEnd)
        {
            TriggerGameEnd();
        }
    }
    
    private void TriggerGameEnd()
    {
        if (_gameOverShown)
        {
            return;
        }

        _gameOverShown = true;
        // Closes the open rescue dialog by cancelling it.
        if (_isShowingPopup)
        {
            DialogUIViewController.Instance.OnCancelButtonClicked();
        }
        
        GameEventBus.Instance.SendEvent(GameplayTags.Stats_Gameplay_Win, new GameEvent());
        GameModeManager.Instance.OnGameModeEnd(true);
        
        var storyPanels = StoryPanelsGroup.LoadAll<Texture2D>();
        StoryPanelUIController.Instance.ShowStoryPanels(storyPanels, false);
        
        WaitJob.Create((_) =>
        {
            StoryPanelUIController.Instance.Hide();
            // Only the authority shows game over here and broadcasts it; other peers show it when
            // EventIdGameOver arrives.
            if (Entity.NetworkComponent.HasAuthority())
            {
                ShowGameOver();
                Entity.NetworkComponent.SendEvent(Constants.EventIdGameOver, default(NetworkEvent));
            }
        }, EndPanelDuration, null);
    }
    
    private void ShowGameOver()
    {
        WorldEntity.Instance.GameHasEnded = true;
        GameEventBus.Instance.SendEvent(GameplayTags.Stats_Gameplay_Finish_Game, new GameEvent());
        GameOverUIController.Instance.Show(true);
    }

    /// <summary>
    /// Forwards every Godot notification to ProcessNotification.
    /// </summary>
    public override void _Notification(int what)
        => this.ProcessNotification(what);
}
