/*
 * Keeps a player's item slots as networked node references, plus a networked selected-slot index,
 * and keeps them in step with the entity's interactable holder. Only the authority writes slots
 * and selection. The selected-slot change handler, the holder's pickup and drop events, and
 * per-frame polling then refresh which item is shown, the animation holding state, the button
 * prompts and OnInventoryChanged on each peer. Several operations switch the selection to a slot,
 * act on the holder's currently held item, and then restore the previous index. OnReady registers
 * the vars and hooks, OnStart re-picks items on non-authority peers and subscribes to network and
 * level events, and OnDestroy removes those subscriptions.
 */
using Godot;
using System;

[RequireComponent<NetworkComponent>,
GlobalClass, Icon("res://addons/privizo/editor/icons/component.svg")]
public partial class InventoryComponent : Node, IComponent, ILifecycleHandler
{
    /// <summary>
    /// Action names attached to the throw and use prompts that UpdateButtonPrompts adds for the
    /// held item.
    /// </summary>
    private static readonly StringName DropItemActionName = "drop_item";
    private static readonly StringName PrimaryActionName = "primary_action";

    /// <summary>
    /// -1 means nothing is selected (stashed); any other value is a slot index, and its change
    /// handler in OnReady drives visibility and hand-slot dropping.
    /// </summary>
    private NetworkVarInt _currentSelectedSlot = new(-1);
    public int CurrentSelectedSlot => _currentSelectedSlot.Value;

    /// <summary>
    /// GetInteractable and SetInteractable map indices 0 to 4 onto these five vars, while every
    /// loop here is bounded by _slotCount (4), so loops visit indices 0 to 3.
    /// </summary>
    private NetworkVarNode<Node3D> _interactableSlot0 = new(null);
    private NetworkVarNode<Node3D> _interactableSlot1 = new(null);
    private NetworkVarNode<Node3D> _interactableSlot2 = new(null);
    private NetworkVarNode<Node3D> _interactableSlot3 = new(null);
    private NetworkVarNode<Node3D> _interactableSlot4 = new(null);


    [Export] public Texture2D PlaceholderIcon;
    /// <summary>
    /// When false, _Input ignores all slot selection keys for this entity.
    /// </summary>
    [Export] public bool HandleInput = true;
    [Export] public bool DropInventoryOnDeath = true;

    [Export] public AudioClip SwitchItemSound;

    public int SlotCount { get => _slotCount; }

    /// <summary>
    /// A null predicate counts as true for every slot: ShouldClearSlot is read by ClearInventory
    /// and DropInventory, ShouldSetSlotInteractable by SetSlotInteractableEnabled, and
    /// CanSelectSlotAt by ScrollSelectedSlot.
    /// </summary>
    public Func<int, bool> ShouldClearSlot;
    public Func<int, bool> ShouldSetSlotInteractable;
    public Func<int, bool> CanSelectSlotAt;

    /// <summary>
    /// Raised from many paths, often several times for one change; SetSlotInteractableEnabled alone
    /// raises it once per slot.
    /// </summary>
    public Action OnInventoryChanged;

    private int _slotCount = 4;
    /// <summary>
    /// Slot 3 holds heavy objects: scrolling skips it, and leaving it drops whatever it holds.
    /// </summary>
    private int _handSlotIndex = 3;

    /// <summary>
    /// Tracks whether each slot had a valid item in the previous frame.
    /// Used to detect item add/remove events and emit OnInventoryChanged.
    /// </summary>
    private bool[] _hadValidItem;

    public void OnReady()
    {
        // Initialize tracking array
        _hadValidItem = new bool[_slotCount];

        Entity.NetworkComponent.RegisterVar(_interactableSlot0, NetworkMessageSendOption.Reliable);
        Entity.NetworkComponent.RegisterVar(_interactableSlot1, NetworkMessageSendOption.Reliable);
        Entity.NetworkComponent.RegisterVar(_interactableSlot2, NetworkMessageSendOption.Reliable);
        Entity.NetworkComponent.RegisterVar(_interactableSlot3, NetworkMessageSendOption.Reliable);
        Entity.NetworkComponent.RegisterVar(_interactableSlot4, NetworkMessageSendOption.Reliable);
        Entity.NetworkComponent.RegisterVar(_currentSelectedSlot, NetworkMessageSendOption.Reliable);

        // Runs on every peer when the replicated index changes, but only the authority plays the
        // switch sound at the entity's position.
        _currentSelectedSlot.OnValueChanged += (newValue) =>
        {
            var n = GetEntity<Node3D>();
            if (Entity.NetworkComponent.HasAuthority())
            {
                SwitchItemSound.Play(n.GlobalPosition);
            }

            UpdateCurrentSelectedSlot();
            OnInventoryChanged?.Invoke();
        };


        // On the authority, whatever the holder now holds is written into the selected slot, or
        // the slot is cleared; with the selection at -1, SetInteractable matches no slot and
        // stores nothing.
        Entity.InteractableHolderComponent.OnHeldInteractableChanged += (interactableHolder, oldInteractable, newInteractable) =>
        {
            if (Entity.NetworkComponent.HasAuthority())
            {
                if (newInteractable.IsValid())
                {
                    SetInteractable(_currentSelectedSlot, newInteractable.GetEntity<Node3D>());
                }
                else
                {
                    SetInteractable(_currentSelectedSlot, null);
                }
                UpdateUI();
                UpdateButtonPrompts();
            }
            OnInventoryChanged?.Invoke();
        };
        Entity.InteractableHolderComponent.OnDroppedInteractable += (interactableHolder, interactable) =>
        {
            // A slot is cleared only when the dropped item has left this holder; GetSlotIndex
            // returning -1 means it was not in the inventory.
            if (Entity.NetworkComponent.HasAuthority() &&
                interactable.IsValid() &&
                interactable.CurrentInteractableHolder != interactableHolder)
            {
                var slotIndex = GetSlotIndex(interactable.GetEntity<Node3D>());
                if (slotIndex != -1)
                {
                    SetInteractable(slotIndex, null);
                    UpdateUI();
                    UpdateButtonPrompts();
                }
            }
            OnInventoryChanged?.Invoke();
        };
        // Picks where an incoming item will land before the pickup happens, trying the cases in
        // order and acting on the first that matches.
        Entity.InteractableHolderComponent.OnBeforePickupInteractable += (holder, interactable) =>
        {

            if (Entity.NetworkComponent.HasAuthority())
            {
                // Case one: an occupied hand slot is emptied first.
                if (_currentSelectedSlot.Value == _handSlotIndex && GetInteractable(_handSlotIndex).IsValid())
                {
                    //drop current before we pickup
                    Entity.InteractableHolderComponent.DropCurrentlyHeldInteractable();
                }
                else if (interactable.IsValid() && interactable.IsHeavyObject)
                {
                    // Case two: a heavy item forces the hand slot; the index change runs the
                    // change handler.
                    _currentSelectedSlot.Value = _handSlotIndex;
                }
                else if (GetInteractable(_currentSelectedSlot.Value).IsValid() || _currentSelectedSlot.Value == -1 ||
                         _currentSelectedSlot.Value == _handSlotIndex)
                {
                    // Case three: the selection is occupied, empty (-1) or the hand slot, so move
                    // to the first empty slot. For example, with slots 0 to 2 full and slot 3
                    // empty, SwitchToEmptySlotIfPossible selects slot 3.
                    SwitchToEmptySlotIfPossible();
                }
            }

        };
        

        Entity.DeathComponent.OnDeath += () =>
        {
            if (DropInventoryOnDeath)
            {
                DropInventory();
            }
        };

        // Applies the initial selection once, so item visibility and the held item match the
        // starting index.
        UpdateCurrentSelectedSlot();

        //only register it on this client
        GameEventBus.OnGameEventReceived += OnGameEventReceived;

        if (Entity.NetworkComponent.HasAuthority())
        {
            // Only the authoritative player drives the shared inventory UI, passed as Player.
            InventoryUIController.Instance.SetTargetPlayer(Entity as Player);
        }
    }

    private void UpdateButtonPrompts()
    {
        // Rebuilds the "INVENTORY" prompt group from scratch for the item in the selected slot;
        // with nothing selected, the group is just cleared.
        if (Entity.NetworkComponent.HasAuthority())
        {
            ButtonPrompBarController.Instance.ClearButtonPrompts("INVENTORY");
            var interactable = GetInteractable(_currentSelectedSlot.Value);
            if (interactable.IsValid())
            {
                var component = ((IEntity)interactable).InteractableComponent;
                if (component.IsValid())
                {
                    if (component.HoldingButtonPrompts != null)
                    {
                        foreach (var buttonPrompt in component.HoldingButtonPrompts)
                        {
                            ButtonPrompBarController.Instance.AddButtonPrompt(buttonPrompt, "INVENTORY");
                        }
                    }

                    if (component.HoldingPromptThrow)
                    {
                        ButtonPrompBarController.Instance.AddButtonPrompt(new()
                        {
                            Description = Localization.ThrowHoldText,
                            ActionName = DropItemActionName
                        }, "INVENTORY");
                    }
                    if (component.HoldingPromptUse)
                    {
                        ButtonPrompBarController.Instance.AddButtonPrompt(new()
                        {
                            Description = Localization.UseHoldText,
                            ActionName = PrimaryActionName
                        }, "INVENTORY");
                    }
                }
            }
        }
    }

    private void OnGameEventReceived(GameplayTag tag, IGameEvent eventData)
    {
        if (tag == GameplayTags.Game_Restart)
        {
            // Assumes a Game_Restart event carries a GameEvent<bool>; the inventory is cleared
            // only when that value is false.
            if (!((GameEvent<bool>)eventData).Value)        
            {
                ClearInventory();
            }
        }
    }

    /// <summary>
    /// Unlike DropInventory, this frees the items instead of dropping them.
    /// </summary>
    public void ClearInventory()
    {
        if (Entity.NetworkComponent.HasAuthority())
        {
            for (int i = 0; i < _slotCount; i++)
            {
                if (ShouldClearSlot == null || ShouldClearSlot(i))
                {
                    var currentSlot = _currentSelectedSlot.Value;
                    // The selection is pointed at slot i so the holder's currently held item
                    // refers to that slot, then restored before the slot is emptied.
                    _currentSelectedSlot.Value = i;
                    if (Entity.InteractableHolderComponent.CurrentlyHeldInteractable.IsValid())
                    {
                        Entity.InteractableHolderComponent.CurrentlyHeldInteractable.GetEntity<Node3D>().QueueFree();
                    }
                    _currentSelectedSlot.Value = currentSlot;
                    SetInteractable(i, null);
                }
            }
        }
        // Runs on every peer, even though only the authority changes slots.
        UpdateUI();
    }


    /// <summary>
    /// Counts occupied slots among indices 0 to 3, so the result is between 0 and 4.
    /// </summary>
    public int GetItemCountInInventory()
    {
        var count = 0;
        for (int i = 0; i < _slotCount; i++)
        {
            if (GetInteractable(i).IsValid())
            {
                count++;
            }
        }
        return count;
    }

    public void RequestDropInventory()
    {
        if (Entity.NetworkComponent.HasAuthority())
        {
            DropInventory();
        }
        else
        {
            // A non-authority peer asks the owner instead; OnNetworkEventReceived on the authority
            // turns this event into DropInventory.
            Entity.NetworkComponent.SendEvent<NetworkEvent>(Constants.EventIdDropInventory, new(), NetworkMessageSendOption.Reliable);
        }
    }
    

    public void DropInventory()
    {
        if (Entity.NetworkComponent.HasAuthority())
        {
            for (int i = 0; i < _slotCount; i++)
            {
                if (ShouldClearSlot == null || ShouldClearSlot(i))
                {
                    // DropSlot is called before the slot var is cleared because it works on the
                    // item the slot still references.
                    DropSlot(i);
                    SetInteractable(i, null);
                }
            }
        }
        UpdateUI();
    }

    public void RemoveInteractableFromInventory(InteractableComponent interactable)
    {
        if (Entity.NetworkComponent.HasAuthority())
        {
            for (int i = 0; i < _slotCount; i++)
            {
                // Compares node references, so every slot holding this interactable's entity is
                // dropped, not just the first.
                if (GetInteractable(i) == interactable.Entity)
                {
                    DropSlot(i);
                    SetInteractable(i, null);
                }
            }
        }
        UpdateUI();
    }

    



    /// <summary>
    /// Runs on non-authority peers for replicated items in unselected slots. Each item is picked up
    /// through the holder with the selection temporarily set to its slot, then the old index is put
    /// back.
    /// </summary>
    public void OnStart()
    {
        //pickup all items on load, so they also load in properly for clients
        if (!Entity.NetworkComponent.HasAuthority())
        {
            for (int i = 0; i < _slotCount; i++)
            {
                var node = GetInteractable(i);
                if (node.IsValid() && i != _currentSelectedSlot.Value)
                {
                    var oldSlot = _currentSelectedSlot.Value;
                    _currentSelectedSlot.Value = i;
                    var item = (IEntity)node;
                    Entity.InteractableHolderComponent.PickupInteractable(item.InteractableComponent);
                    _currentSelectedSlot.Value = oldSlot;
                }
            }
        }
        // Subscribed here rather than in OnReady; OnDestroy removes this subscription and the
        // level-load and game-event ones.
        Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;

        if (LevelManager.Instance.IsValid())
            LevelManager.Instance.OnPostLevelLoad += OnPostLevelLoad;

        UpdateSlotsVisibleAndEnabled();
        UpdateUI();
    }

    private void OnPostLevelLoad()
    {
        // Clears the inventory on the authority when a level finishes loading and the world is a
        // hub; this.IsValid guards against a component that is already gone.
        if (this.IsValid() && Entity.NetworkComponent.HasAuthority() 
            && WorldEntity.Instance.IsValid() && WorldEntity.Instance.IsHub)
        {
            ClearInventory();
        }
    }

    private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        if (eventId == Constants.EventIdDropInventory)
        {
            if (Entity.NetworkComponent.HasAuthority())
            {
                DropInventory();
            }
        }
        else if (eventId == Constants.EventIdDropInteractable)
        {
            // The payload is the path that DropSlot sent, resolved back to the dropped item's
            // InteractableComponent.
            var path = eventData.GetEvent<NetworkEvent<NetworkPath>>();
            var component = path.Value.GetNode<InteractableComponent>();
            if (component.IsValid())
            {
                var node = component.GetEntity<Node3D>();
                if (node.IsValid())
                {
                    // Undoes the hiding and disabling that SetSlotInteractableEnabled applies to
                    // items in unselected slots, so the dropped item shows up and can be used
                    // again.
                    node.Visible = true;
                }
                component.IsInteractable = true;
            }
        }
    }

    public void IterateItems(Action<int, Node3D> callback)
    {
        // Empty slots are skipped, and the callback gets the slot index with the node.
        for (int i = 0; i < _slotCount; i++)
        {
            var node = GetInteractable(i);
            if (node.IsValid())
            {
                callback(i, node);
            }
        }
    }

    public void OnDestroy()
    {
        GameEventBus.OnGameEventReceived -= OnGameEventReceived;
        if (LevelManager.Instance.IsValid())
            LevelManager.Instance.OnPostLevelLoad -= OnPostLevelLoad;

        Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
    }

    /// <summary>
    /// The slot vars have no change handler here, so replicated slot changes are caught by polling.
    /// For example, slot 2 filling turns its false flag into true and triggers one UI, prompt and
    /// change refresh.
    /// </summary>
    public void OnUpdate(double delta)
    {
        // Detect item add/remove by comparing current state to tracked state
        for (int i = 0; i < _slotCount; i++)
        {
            bool hasItem = GetInteractable(i).IsValid();
            if (hasItem != _hadValidItem[i])
            {
                _hadValidItem[i] = hasItem;
                UpdateUI();
                UpdateButtonPrompts();
                OnInventoryChanged?.Invoke();
            }
        }
    }

    public override void _Input(InputEvent @event)
    {
        base._Input(@event);
        // Input only steers the locally owned entity, and only while HandleInput is set.
        if (!Entity.NetworkComponent.HasAuthority() || !HandleInput)
            return;

        // A visible cursor means a menu has the mouse, so selection keys are ignored.
        if (InputManager.IsCursorVisible)
            return;

        if (!Entity.DeathComponent.IsDead())
        {
            if (@event.IsActionPressed(InputActions.ItemSelect1))
            {
                SetCurrentSelectedSlot(0);
            }
            if (@event.IsActionPressed(InputActions.ItemSelect2))
            {
                SetCurrentSelectedSlot(1);
            }
            if (@event.IsActionPressed(InputActions.ItemSelect3))
            {
                SetCurrentSelectedSlot(2);
            }
            // Polls the global Input state rather than the event. Passing -1 always ends with
            // nothing selected, since SetCurrentSelectedSlot writes -1 in both branches.
            if (Input.IsActionJustPressed(InputActions.ItemStash))
            {
                SetCurrentSelectedSlot(-1, false);
            }

            if (@event.IsActionPressed(InputActions.ItemSelectPrevious))
            {
                ScrollSelectedSlot(_currentSelectedSlot.Value, -1);
            }
            if (@event.IsActionPressed(InputActions.ItemSelectNext))
            {
                ScrollSelectedSlot(_currentSelectedSlot.Value, 1);
            }
        }
    }

    /// <summary>
    /// Steps through slots with wraparound and takes the first allowed slot that is not the hand
    /// slot, trying at most _slotCount candidates. With 4 slots, from 2 going +1, slot 3 is skipped
    /// and 0 is chosen; from -1 going -1, (-1 - 1 + 4) % 4 gives 2. If nothing qualifies, the
    /// selection stays unchanged.
    /// </summary>
    private void ScrollSelectedSlot(int current, int dir)
    {
        for (int i = 0; i < _slotCount; i++)
        {
            current = (current + dir + _slotCount) % _slotCount;
            if (CanSelectSlotAt == null || CanSelectSlotAt(current))
            {
                if (current != _handSlotIndex)
                {
                    SetCurrentSelectedSlot(current);
                    break;
                }
            }
        }
    }
    public void SetCurrentSelectedSlot(int slot, bool toggleOff = true)
    {
        // Choosing the slot that is already selected toggles it off to -1.
        if (_currentSelectedSlot.Value == slot)
        {
            _currentSelectedSlot.Value = -1;
        }
        else
        {
            _currentSelectedSlot.Value = slot;
        }
    }

    public void UpdateUI()
    {
        // Tells the animation component which node, if any, is held in the selected slot.
        Entity.PlayerAnimationComponent.SetHoldingItem(GetInteractable(_currentSelectedSlot));
    }

    /// <summary>
    /// Writes the index on the authority and applies it right away with UpdateCurrentSelectedSlot;
    /// the change handler also runs it.
    /// </summary>
    public void SelectSlot(int slot)
    {
        if (!Entity.NetworkComponent.HasAuthority())
            return;
        _currentSelectedSlot.Value = slot;
        UpdateCurrentSelectedSlot();
    }
    private void UpdateCurrentSelectedSlot()
    {
        //always drop hand item on change 
        if (_currentSelectedSlot.Value != _handSlotIndex && GetInteractable(_handSlotIndex).IsValid())
        {
            DropSlot(_handSlotIndex);
        }
        UpdateSlotsVisibleAndEnabled();
        UpdateUI();
    }


    /// <summary>
    /// Temporarily selects the slot so the holder drops that slot's item, then restores the
    /// selection.
    /// </summary>
    public void DropSlot(int slot)
    {
        var currentSlot = _currentSelectedSlot.Value;
        _currentSelectedSlot.Value = slot;
        var interactable = Entity.InteractableHolderComponent.CurrentlyHeldInteractable;
        // The drop event, carrying a path to the item, is sent only when the item's own entity has
        // authority; peers use it to show the item and make it interactable again.
        if (interactable.IsValid() && interactable.Entity.NetworkComponent.HasAuthority())
        {
            Entity.NetworkComponent.SendEvent<NetworkEvent<NetworkPath>>(Constants.EventIdDropInteractable,
            new(new(interactable, interactable.Entity.NetworkComponent)), NetworkMessageSendOption.Reliable);
        }


        Entity.InteractableHolderComponent.DropCurrentlyHeldInteractable();
        _currentSelectedSlot.Value = currentSlot;
    }


    private void UpdateSlotsVisibleAndEnabled()
    {
        try
        {
            for (int i = 0; i < _slotCount; i++)
            {
                // Only the selected slot's item stays visible and interactable; every other
                // occupied slot is hidden and disabled.
                SetSlotInteractableEnabled(i, i == _currentSelectedSlot.Value);
            }
            var holding = GetInteractable(_currentSelectedSlot.Value);
            // Points the holder at the selected slot's interactable, or at null when the slot is
            // empty or nothing is selected.
            Entity.InteractableHolderComponent.OverrideCurrentlyHeldInteractable(holding.IsValid() ? ((IEntity)holding).InteractableComponent : null);
            Entity.PlayerAnimationComponent.SetHoldingItem(holding);
        }
        catch
        {
        }
    }

    private void SetSlotInteractableEnabled(int slot, bool enabled)
    {
        if (GetInteractable(slot).IsValid())
        {
            var interactable = GetInteractable(slot);
            var entity = (IEntity)interactable;
            if (enabled)
            {
                interactable.Visible = true;
                // A shown item is interactable unless ShouldSetSlotInteractable rejects its slot.
                entity.InteractableComponent.IsInteractable = ShouldSetSlotInteractable == null || ShouldSetSlotInteractable(slot);
            }
            else
            {

                interactable.Visible = false;
                entity.InteractableComponent.IsInteractable = false;

            }
        }
        // Raised even when the slot is empty.
        OnInventoryChanged?.Invoke();
    }

    private void SwitchToEmptySlotIfPossible()
    {
        // Scans in index order and includes the hand slot; if every slot is full, the selection is
        // left unchanged.
        for (int i = 0; i < _slotCount; i++)
        {
            if (!GetInteractable(i).IsValid())
            {
                SelectSlot(i);
                break;
            }
        }
    }
    public Node3D GetInteractable(int slot)
    {
        if (slot == 0)
            return _interactableSlot0.Value;
        if (slot == 1)
            return _interactableSlot1.Value;
        if (slot == 2)
            return _interactableSlot2.Value;
        if (slot == 3)
            return _interactableSlot3.Value;
        if (slot == 4)
            return _interactableSlot4.Value;

        // Any index outside 0 to 4, including -1, reads as an empty slot.
        return null;
    }

    private void SetInteractable(int slot, Node3D interactable)
    {
        // Writes happen only on the authority; besides the node, each var gets the item's
        // NetworkComponent, or null when clearing.
        if (Entity.NetworkComponent.HasAuthority())
        {
            var isValid = interactable.IsValid();
            var entity = interactable as IEntity;
            if (slot == 0)
            {
                _interactableSlot0.Value = interactable;
                _interactableSlot0.ReferenceNetworkComponent = isValid ? entity.NetworkComponent : null;
            }
            if (slot == 1)
            {
                _interactableSlot1.Value = interactable;
                _interactableSlot1.ReferenceNetworkComponent = isValid ? entity.NetworkComponent : null;
            }
            if (slot == 2)
            {
                _interactableSlot2.Value = interactable;
                _interactableSlot2.ReferenceNetworkComponent = isValid ? entity.NetworkComponent : null;
            }
            if (slot == 3)
            {
                _interactableSlot3.Value = interactable;
                _interactableSlot3.ReferenceNetworkComponent = isValid ? entity.NetworkComponent : null;
            }
            if (slot == 4)
            {
                _interactableSlot4.Value = interactable;
                _interactableSlot4.ReferenceNetworkComponent = isValid ? entity.NetworkComponent : null;
            }
        }
        // Raised on every peer whether or not anything was written.
        OnInventoryChanged?.Invoke();
    }

    public int GetSlotIndex(Node3D interactable)
    {
        for (int i = 0; i < _slotCount; i++)
        {
            // Returns the first match; passing null matches the first empty slot, and -1 means no
            // slot matched.
            if (GetInteractable(i) == interactable)
                return i;
        }
        return -1;
    }

	public override void _Notification(int what)
	{
		// Forwards each Godot notification to ProcessNotification, which hands it to
		// LifecycleHelper.
		ProcessNotification(what);
	}

	#region Godot.ECS generated code
	IEntity __internalEntity;

	public IEntity Entity
	{
		// The backing field is passed by ref to EcsHelper.GetEntityRef, which resolves the owning
		// entity.
		get => EcsHelper.GetEntityRef(ref __internalEntity, this);
	}

	public T GetEntity<T>() where T : class
	{
		return EcsHelper.CastEntityTo<T>(Entity);
	}


	public ComponentType GetComponentType()
	{
		return ComponentType.InventoryComponent;
	}

	public void RegisterComponent()
	{
		EcsHelper.RegisterComponent(this);
	}
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	public LifecycleUpdateType GetUpdateType()
	{
		return LifecycleUpdateType.Update;
	}
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	public void ProcessNotification(int what)
	{
		LifecycleHelper.ProcessNotification(this, this, what);
	}
	#endregion
}
