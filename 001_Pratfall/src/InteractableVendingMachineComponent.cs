using System.Collections.Generic;
using Godot;

[RequireComponent<NetworkComponent>]
[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class InteractableVendingMachineComponent : Node3D, IComponent
{
    [Export] public InteractableComponent Interactable;
    [Export] public int Price = 100;
    [Export] public AnimationPlayer AnimationPlayer;
    [Export] public StringName PullNoMoneyAnimation;
    [Export] public StringName PullPriceAnimation;
    [Export] public StringName PullCosmeticAnimation;

    /// <summary>
    /// Set on the authority from the answer to a request until the next pull animation reaches it,
    /// so the machine serves one pull at a time.
    /// </summary>
    private bool _isPulling;

    public void OnStart()
    {
        Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;

        // The gold and the cosmetics are in the user's own savegame, so the pull runs on the user's
        // machine once the machine's authority has answered its request. Without the gold the
        // machine only plays PullNoMoney and no request is sent.
        Interactable.OnLocalInteraction += (component, interactableComponent) =>
        {
            if (!GoldManager.Instance.CanConsumePrice(Price))
            {
                RequestAnimation(VendingMachineAnimation.PullNoMoney);
                return;
            }

            var playerId = Player.LocalPlayer.GetPlayerId();
            if (Entity.NetworkComponent.HasAuthority())
            {
                AnswerRequest(playerId);
            }
            else
            {
                Entity.NetworkComponent.SendEvent(Constants.EventIdRequestVendingMachine, new NetworkEvent<byte>(playerId), NetworkMessageSendOption.Reliable);
            }
        };
    }

    public void OnDestroy()
    {
        Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
    }

    private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        if (eventId == Constants.EventIdRequestVendingMachine && Entity.NetworkComponent.HasAuthority())
        {
            AnswerRequest(eventData.GetEvent<NetworkEvent<byte>>().Value);
        }

        // Answers go out to everyone, so only the requesting player pulls.
        if (eventId == Constants.EventIdAnswerVendingMachine && eventData.GetEvent<NetworkEvent<byte>>().Value == Player.LocalPlayer.GetPlayerId())
        {
            Pull();
        }

        if (eventId == Constants.EventIdVendingMachineAnimation)
        {
            PlayAnimation((VendingMachineAnimation)eventData.GetEvent<NetworkEvent<byte>>().Value);
        }
    }

    /// <summary>
    /// Runs on the authority. A request that comes while another pull is being served is dropped.
    /// </summary>
    private void AnswerRequest(byte playerId)
    {
        if (_isPulling)
        {
            return;
        }

        _isPulling = true;
        if (playerId == Player.LocalPlayer.GetPlayerId())
        {
            Pull();
        }
        else
        {
            Entity.NetworkComponent.SendEvent(Constants.EventIdAnswerVendingMachine, new NetworkEvent<byte>(playerId), NetworkMessageSendOption.Reliable);
        }
    }

    /// <summary>
    /// Pays the price and unlocks one locked vending machine cosmetic, picked at random, into the
    /// local savegame. With all of them already unlocked the price is still paid and PullPrice plays.
    /// </summary>
    private void Pull()
    {
        if (!GoldManager.Instance.TryConsumePrice(Price))
        {
            RequestAnimation(VendingMachineAnimation.PullNoMoney);
            return;
        }

        var savegame = SavegameManager.CurrentSavegame;
        savegame.HadFirstVendingMachineRoll = true;

        var lockedCosmetics = new List<CosmeticConfig>();
        var totalCosmetics = 0;
        foreach (var id in PersistentIds.GetAllPersistendIds())
        {
            if (id is not CosmeticConfig cosmeticConfig || !cosmeticConfig.IsVendingMachineCosmetic || !cosmeticConfig.IsVisible())
            {
                continue;
            }

            totalCosmetics++;
            if (!cosmeticConfig.IsLocallyUnlocked())
            {
                lockedCosmetics.Add(cosmeticConfig);
            }
        }

        if (lockedCosmetics.Count == 0)
        {
            SavegameManager.Save();
            RequestAnimation(VendingMachineAnimation.PullPrice);
            return;
        }

        var cosmetic = lockedCosmetics[GD.RandRange(0, lockedCosmetics.Count - 1)];
        savegame.UnlockedVendingMachineCosmetics.Add(cosmetic.PersistentId);
        // The cosmetic grid marks a vending machine cosmetic as new by its own id.
        savegame.NewlyUnlockedStats.Add(cosmetic.PersistentId);
        SavegameManager.Save();

        var unlocksLeft = lockedCosmetics.Count - 1;
        Analytics.Track("VendingMachineUnlock", new AnalyticsVendingMachineUnlock(cosmetic.PersistentId, unlocksLeft, totalCosmetics, totalCosmetics - unlocksLeft));

        RequestAnimation(VendingMachineAnimation.PullCosmetic);
    }

    /// <summary>
    /// Plays the animation here and sends it to the other peers, who play it on receipt.
    /// </summary>
    private void RequestAnimation(VendingMachineAnimation animation)
    {
        PlayAnimation(animation);
        Entity.NetworkComponent.SendEvent(Constants.EventIdVendingMachineAnimation, new NetworkEvent<byte>((byte)animation), NetworkMessageSendOption.Reliable);
    }

    private void PlayAnimation(VendingMachineAnimation animation)
    {
        _isPulling = false;

        switch (animation)
        {
            case VendingMachineAnimation.PullNoMoney:
                AnimationPlayer.Play(PullNoMoneyAnimation);
                break;
            case VendingMachineAnimation.PullPrice:
                AnimationPlayer.Play(PullPriceAnimation);
                break;
            case VendingMachineAnimation.PullCosmetic:
                AnimationPlayer.Play(PullCosmeticAnimation);
                break;
        }
    }
}
