/*
 * Lets the locally controlled player pick the nearest usable interactable around them, highlight
 * it, show its HUD text and act on it. Supported actions are hold-to-interact, pressed or charged
 * primary actions, rotation and hold-to-throw drops. _Process drives all input, but only on the
 * peer whose entity has network authority and only while the cursor is hidden. Rotation runs
 * before UpdateLookAtInteractable, so it uses the previous frame's target, while interaction uses
 * the fresh one. Networked actions are broadcast by SendInteractionNetworkMessage and replayed by
 * OnNetworkEventReceived, and once-only interactions are settled by the level authority through a
 * request and answer exchange.
 */
using System;
using System.Collections.Generic;
using Godot;

[RequireComponent<PlayerAnimationComponent>]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class InteractionComponent : Node3D, IComponent
{
    /// <summary>
    /// Its overlapping areas are the candidates in GetInteractableInRay, and each area's direct
    /// parent must be an InteractableComponent to count.
    /// </summary>
    [Export]
    public Area3D InteractionArea;

    [Export]
    public InteractableHolderComponent InteractableHolder;

    /// <summary>
    /// Enabled only while an item is held, toggled by the held-item change handler in _Ready.
    /// </summary>
    [Export]
    public CollisionShape3D HoldingCollider;

    /// <summary>
    /// Its shape must be a CylinderShape3D, because UpdateInteractionAreaCollider casts it to set
    /// the radius per input source.
    /// </summary>
    [Export]
    public CollisionShape3D InteractionAreaCollider;

    /// <summary>
    /// Global switch: when false, IsInteractableUnobstructed returns true without running a physics
    /// query.
    /// </summary>
    [Export]
    public bool CheckForObstructions = true;

    /// <summary>
    /// Throw power is this rate times seconds held, capped at ThrowHeldMaxSeconds; with the
    /// defaults a 0.5 s hold gives 10 and a 3 s hold gives 20.
    /// </summary>
    [Export]
    public float ThrowPowerPerSecondHeld = 20.0f;

    [Export]
    public float ThrowHeldMaxSeconds = 1.0f;

    /// <summary>
    /// Releases shorter than this drop the item with zero power, and the throw bar only appears
    /// once the hold reaches it.
    /// </summary>
    [Export]
    public float ThrowHeldMinSeconds = 0.2f;

    [Export]
    public float GamepadInteractionRadius = 0.28f;

    [Export]
    public float MouseInteractionRadius = 0.112f;

    /// <summary>
    /// Optional veto on dropping the held item; null allows every drop.
    /// </summary>
    public Func<InteractableComponent, bool> CanDropInteractable;

    public bool IsEnabled { get; set; } = true;
    public InteractableComponent CurrentlyHeldInteractable => InteractableHolder.CurrentlyHeldInteractable;

    /// <summary>
    /// Target chosen by the latest look-at pass; it carries the highlight and receives interact and
    /// rotate input.
    /// </summary>
    private InteractableComponent _lastInteractable;
    /// <summary>
    /// Seconds Interact has been held on the current target; reset on release and whenever the
    /// target changes.
    /// </summary>
    private double _currentInteractionDuration;
    /// <summary>
    /// Set once an interaction fires so a held button cannot fire it again; cleared only when
    /// Interact is released.
    /// </summary>
    private bool _waitForInteractionActionUp;
    /// <summary>
    /// True only from a DropItem press seen while holding a droppable item until its release, so a
    /// press begun earlier never throws.
    /// </summary>
    private bool _isDroppingInput;
    private float _droppingInputHoldDuration;
    private float _primaryActionHoldDuration;
    /// <summary>
    /// Reused event buffer whose three values are overwritten on every send.
    /// </summary>
    private NetworkEvent<NetworkPath, int, byte> _interactionEvent;
    /// <summary>
    /// Reused list holding the overlapping areas sorted nearest first, cleared at the start of each
    /// search.
    /// </summary>
    private List<Area3D> _cachedInteractableOverlap = [];
    private readonly ButtonPromptOptions InteractButtonPrompt = new();

    private static readonly StringName IgnoreInteractCollisionName = new("ignore_interact_collision");
    private static readonly StringName InteractActionName = new("interact");

    /// <summary>
    /// Sent as the byte Value2 of the interaction event and cast back on receipt, so the numbers
    /// must match on every peer.
    /// </summary>
    public enum InteractionType : byte
    {
        Interaction = 0,
        PrimaryAction = 1,
        Rotation = 3,
        RequestInteraction = 4,
        AnswerInteractionRequest = 5
    }

    public override void _Ready()
    {
        base._Ready();
        // Runs on every held-item change; the resets at the end stop a new item from inheriting
        // charge or drop progress from the last one.
        InteractableHolder.OnHeldInteractableChanged +=
            (InteractableHolderComponent holder, InteractableComponent oldInteractable, InteractableComponent newInteractable) =>
            {
                // Plays on pickup, drop and swap alike, and not when both sides are invalid.
                if (newInteractable.IsValid() || oldInteractable.IsValid())
                {
                    Entity.PlayerAnimationComponent.PlayPickupOneShot();
                }

                Entity.PlayerAnimationComponent.SetHoldingItem(newInteractable.IsValid() ? newInteractable.GetEntity<Node3D>() : null);

                if (HoldingCollider.IsValid())
                    HoldingCollider.Disabled = !newInteractable.IsValid();

                _primaryActionHoldDuration = 0;
                _droppingInputHoldDuration = 0;
                _isDroppingInput = false;
            };

        // Only the owning peer touches the shared HUD singleton, so remote copies of this player
        // leave it alone.
        if (Entity.NetworkComponent.HasAuthority())
            PlayerHudController.Instance.ClearInteraction();

        // Applies the radius for whatever input source is current at startup.
        UpdateInteractionAreaCollider();
    }

    /// <summary>
    /// Subscriptions here are undone in _ExitTree, so a node removed from the tree stops receiving
    /// events.
    /// </summary>
    public override void _EnterTree()
    {
        base._EnterTree();
        Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
        InputManager.OnLastInputSourceChanged += OnLastInputSourceChanged;
    }

    private void OnLastInputSourceChanged(InputSource obj)
    {
        UpdateInteractionAreaCollider();
    }

    public override void _ExitTree()
    {
        base._ExitTree();
        Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
        InputManager.OnLastInputSourceChanged -= OnLastInputSourceChanged;
    }

    /// <summary>
    /// Value1 locates the target, Value2 carries the InteractionType and Value3 carries the
    /// requesting player id, which only request and answer use.
    /// </summary>
    private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        if (eventId != Constants.EventIdInteraction)
            return;

        NetworkEvent<NetworkPath, int, byte> evActualData = eventData.GetEvent<NetworkEvent<NetworkPath, int, byte>>();
        InteractableComponent target = evActualData.Value1.GetNode<InteractableComponent>();
        if (!target.IsValid())
            return;

        switch ((InteractionType)evActualData.Value2)
        {
            case InteractionType.Interaction:
                // Pickups get no interact animation here, matching StartInteractionInternal, where
                // they go through the holder instead.
                if (!target.CanBePickedUp)
                    Entity.PlayerAnimationComponent.PlayInteractOneShot();
                target.TriggerInteraction(this);
                break;
            case InteractionType.PrimaryAction:
                target.TriggerPrimaryAction(this);
                break;
            case InteractionType.RequestInteraction:
                // Setting HasTriggeredInteraction before answering makes the first request win;
                // later requests for the same target get no answer.
                if (!target.HasTriggeredInteraction && LevelManager.Instance.NetworkComponent.HasAuthority())
                {
                    target.HasTriggeredInteraction = true;
                    SendInteractionNetworkMessage(target, InteractionType.AnswerInteractionRequest, evActualData.Value3);
                }

                break;
            case InteractionType.AnswerInteractionRequest:
                // The answer reaches every peer, but only the requester acts; passing true skips
                // the once-only branch, so it goes straight to a normal Interaction broadcast.
                if (evActualData.Value3 == Player.LocalPlayer.GetPlayerId())
                    StartInteractionInternal(target, true);
                break;
        }
    }

    /// <summary>
    /// With the defaults the radius becomes 0.28 for a gamepad and 0.112 otherwise.
    /// </summary>
    private void UpdateInteractionAreaCollider()
    {
        (InteractionAreaCollider.Shape as CylinderShape3D).Radius = InputManager.IsInputSourceGamepad(InputManager.LastInputSource) ? GamepadInteractionRadius : MouseInteractionRadius;
    }

    public override void _Process(double delta)
    {
        base._Process(delta);

        // With the cursor visible nothing runs, so HUD bars keep whatever state the last processed
        // frame left.
        if (InputManager.IsCursorVisible)
            return;

        if (Entity.NetworkComponent.HasAuthority())
        {
            // Runs even when disabled so items marked UsableWhenDead keep working; the method
            // applies that check itself.
            HandlePrimaryAndSecondaryInputOnHeldInteractable(delta);
            if (IsEnabled)
            {
                HandleRotationInput(delta);
                UpdateLookAtInteractable();
                HandleInteractionInput(delta);
                HandleDropInteractableInput((float)delta);
            }
            else
            {
                // While disabled, the highlight and HUD are cleared and drop state reset, so
                // re-enabling starts from a clean state.
                if (_lastInteractable.IsValid())
                {
                    _lastInteractable.IsHighlighted = false;
                    _lastInteractable = null;
                }

                PlayerHudController.Instance.ThrowPowerProgressBar.Visible = false;
                PlayerHudController.Instance.InteractProgressBar.Visible = false;
                PlayerHudController.Instance.ClearInteraction();

                _droppingInputHoldDuration = 0;
                _isDroppingInput = false;
            }

            PlayerHudController.Instance.PrimaryActionProgressBar.Visible = (_primaryActionHoldDuration > 0);
        }
    }

    /// <summary>
    /// Worked example with the defaults: a 0.7 s hold shows the bar (0.7 ≥ 0.2) at (0.7 − 0.2) /
    /// 1.0 = 0.5 and throws with 20 × 0.7 = 14, times the item's ThrowPowerMultiplier.
    /// </summary>
    private void HandleDropInteractableInput(float delta)
    {
        if (InteractableHolder.IsHoldingItem && (CanDropInteractable == null || CanDropInteractable.Invoke(InteractableHolder.CurrentlyHeldInteractable)))
        {
            if (Input.IsActionJustPressed(InputActions.DropItem))
            {
                _isDroppingInput = true;
                _droppingInputHoldDuration = 0f;
            }

            if (_isDroppingInput && Input.IsActionPressed(InputActions.DropItem))
            {
                _droppingInputHoldDuration += delta;
            }

            if (_isDroppingInput && Input.IsActionJustReleased(InputActions.DropItem))
            {
                _isDroppingInput = false;

                float throwPower = ThrowPowerPerSecondHeld * Mathf.Min(ThrowHeldMaxSeconds, _droppingInputHoldDuration);
                throwPower *= InteractableHolder.CurrentlyHeldInteractable.ThrowPowerMultiplier;
                InteractableHolder.DropCurrentlyHeldInteractable(_droppingInputHoldDuration < ThrowHeldMinSeconds ? 0f : throwPower);
                _droppingInputHoldDuration = 0f;
            }
        }
        else
        {
            // Zeroing the hold here hides the throw bar when nothing droppable is held.
            _droppingInputHoldDuration = 0f;
        }

        PlayerHudController.Instance.ThrowPowerProgressBar.Visible = (_droppingInputHoldDuration >= ThrowHeldMinSeconds);
        PlayerHudController.Instance.ThrowPowerProgressBar.Value = (_droppingInputHoldDuration - ThrowHeldMinSeconds) / ThrowHeldMaxSeconds;
    }

    /// <summary>
    /// If the target cannot rotate but sits in a holder, the interactable on the holder's parent is
    /// rotated instead, when one exists.
    /// </summary>
    private void HandleRotationInput(double delta)
    {
        InteractableComponent targetInteractable = _lastInteractable;

        if (targetInteractable != null && Input.IsActionJustPressed(InputActions.Rotate))
        {
            if (!targetInteractable.IsRotatable && targetInteractable.CurrentInteractableHolder.IsValid())
            {
                InteractableComponent parentInteractable = targetInteractable.CurrentInteractableHolder.GetParent().GetChildOfType<InteractableComponent>();
                if (parentInteractable.IsValid())
                    targetInteractable = parentInteractable;
            }

            if (targetInteractable.IsRotatable)
            {
                // Rotation waits for the authority callback and runs only if authority was
                // actually granted; the network message goes out before the local trigger.
                targetInteractable.Entity.NetworkComponent.RequestAuthority((byte newId) =>
                {
                    if (targetInteractable.Entity.NetworkComponent.HasAuthority())
                    {
                        if (targetInteractable.IsNetworked)
                            SendInteractionNetworkMessage(targetInteractable, InteractionType.Rotation);

                        targetInteractable.TriggerRotation(this);
                    }
                });
            }
        }
    }

    /// <summary>
    /// The item's CanTriggerPrimaryAction veto is checked first, then the action is broadcast if
    /// networked, then applied locally.
    /// </summary>
    private void TriggerPrimaryAction()
    {
        if (CurrentlyHeldInteractable.CanTriggerPrimaryAction != null && !CurrentlyHeldInteractable.CanTriggerPrimaryAction.Invoke(this, CurrentlyHeldInteractable))
            return;

        if (CurrentlyHeldInteractable.IsNetworked)
            SendInteractionNetworkMessage(CurrentlyHeldInteractable, InteractionType.PrimaryAction);

        CurrentlyHeldInteractable.TriggerPrimaryAction(this);
    }

    /// <summary>
    /// Charged items accumulate delta while pressed or auto-firing. With a 1.0 s duration, a frame
    /// reaching 1.008 fires; looping items keep 0.008 and fire again about a second later, while
    /// others stay at or above 1.0, blocked by the &lt; check until release resets them.
    /// </summary>
    private void HandlePrimaryAndSecondaryInputOnHeldInteractable(double delta)
    {
        // When disabled, only items flagged UsableWhenDead keep processing.
        if (!IsEnabled && InteractableHolder.IsHoldingItem && !InteractableHolder.CurrentlyHeldInteractable.UsableWhenDead)
            return;

        if (InteractableHolder.IsHoldingItem)
        {
            if (InteractableHolder.CurrentlyHeldInteractable.PrimaryActionHoldDuration > 0)
            {
                if (Input.IsActionPressed(InputActions.PrimaryAction) || CurrentlyHeldInteractable.AutoPrimaryAction)
                {
                    if (CurrentlyHeldInteractable.CanTriggerPrimaryAction != null && !CurrentlyHeldInteractable.CanTriggerPrimaryAction.Invoke(this, CurrentlyHeldInteractable))
                    {
                        _primaryActionHoldDuration = 0;
                        return;
                    }

                    if (_primaryActionHoldDuration < CurrentlyHeldInteractable.PrimaryActionHoldDuration)
                    {
                        // Items flagged to trigger on start fire once on the first charging frame
                        // as well as at the end.
                        if (CurrentlyHeldInteractable.PrimaryActionDurationTriggerOnStart && _primaryActionHoldDuration == 0)
                            TriggerPrimaryAction();

                        _primaryActionHoldDuration += (float)delta;
                        PlayerHudController.Instance.PrimaryActionProgressBar.Value = _primaryActionHoldDuration / CurrentlyHeldInteractable.PrimaryActionHoldDuration;

                        if (_primaryActionHoldDuration >= CurrentlyHeldInteractable.PrimaryActionHoldDuration)
                        {
                            TriggerPrimaryAction();

                            if (CurrentlyHeldInteractable.PrimaryActionDurationLooping)
                                _primaryActionHoldDuration -= CurrentlyHeldInteractable.PrimaryActionHoldDuration;
                        }
                    }
                }
                else
                {
                    _primaryActionHoldDuration = 0;
                }
            }
            else if (Input.IsActionJustPressed(InputActions.PrimaryAction))
            {
                TriggerPrimaryAction();
            }
        }
        else
        {
            _primaryActionHoldDuration = 0;
        }
    }

    /// <summary>
    /// Fires on the first pressed frame when HoldDuration ≤ 0, otherwise on the frame that crosses
    /// it. With a HoldDuration of 0.5, a frame going from 0.49 to 0.506 fires.
    /// </summary>
    private void HandleInteractionInput(double delta)
    {
        if (_lastInteractable != null)
        {
            if (Input.IsActionPressed(InputActions.Interact))
            {
                if (!_waitForInteractionActionUp && _lastInteractable.CanInteractWith(this))
                {
                    double prevDuration = _currentInteractionDuration;
                    _currentInteractionDuration += delta;

                    bool triggerInteraction = _lastInteractable.HoldDuration <= 0;

                    if (prevDuration < _lastInteractable.HoldDuration && _currentInteractionDuration >=
                        _lastInteractable.HoldDuration)
                    {
                        triggerInteraction = true;
                    }

                    PlayerHudController.Instance.InteractProgressBar.Visible = (_lastInteractable.HoldDuration > 0);
                    PlayerHudController.Instance.InteractProgressBar.Value =
                        _currentInteractionDuration / _lastInteractable.HoldDuration;

                    if (triggerInteraction)
                    {
                        StartInteraction(_lastInteractable);
                        _waitForInteractionActionUp = true;
                    }
                }
                else
                {
                    // When blocked or not allowed to interact, the bar hides and the timer stays
                    // frozen.
                    PlayerHudController.Instance.InteractProgressBar.Visible = false;
                }
            }
            else
            {
                PlayerHudController.Instance.InteractProgressBar.Visible = false;
                _currentInteractionDuration = 0;
                _waitForInteractionActionUp = false;
            }
        }
        else
        {
            PlayerHudController.Instance.InteractProgressBar.Visible = false;
        }
    }

    /// <summary>
    /// Public refresh of the HUD text for the current target; does nothing without one.
    /// </summary>
    public void UpdateLookAtInteractableHud()
    {
        if (_lastInteractable.IsValid())
        {
            PlayerHudController.Instance.UpdateInteraction(_lastInteractable.GetInteractableName(),
                _lastInteractable.GetDetailInteractableText != null,
                _lastInteractable.GetDetailInteractableText?.Invoke(this, _lastInteractable));
        }
    }

    private void UpdateLookAtInteractable()
    {
        // The filter keeps the item in hand from being targeted.
        InteractableComponent interactable =
            GetInteractableInRay((interactable) => interactable != CurrentlyHeldInteractable);
        // HUD and highlight only change when the target changes. A custom LookAtButtonPrompt wins
        // over the generic pickup prompt, and zeroing the duration stops hold progress carrying
        // between targets.
        if (interactable != _lastInteractable)
        {
            if (_lastInteractable.IsValid())
            {
                _lastInteractable.IsHighlighted = false;
            }

            PlayerHudController.Instance.ClearInteraction();
            if (interactable != null)
            {
                PlayerHudController.Instance.UpdateInteraction(interactable.GetInteractableName(),
                    interactable.GetDetailInteractableText != null,
                    interactable.GetDetailInteractableText?.Invoke(this, interactable));
                if (interactable.LookAtButtonPrompt.IsValid())
                {
                    PlayerHudController.Instance.UpdateInteractionButtonPrompt(interactable.LookAtButtonPrompt);
                }
                else if (interactable.CanBePickedUp || interactable.ShowPickupInteractionAnyways)
                {
                    InteractButtonPrompt.Description = Localization.PickupText;
                    InteractButtonPrompt.ActionName = InteractActionName;
                    PlayerHudController.Instance.UpdateInteractionButtonPrompt(InteractButtonPrompt);
                }
            }

            if (interactable.IsValid())
                interactable.IsHighlighted = true;

            _lastInteractable = interactable;
            _currentInteractionDuration = 0;
        }
    }

    /// <summary>
    /// With RequestAuthorityOnInteraction set, the interaction runs only inside the callback and
    /// only if authority was granted.
    /// </summary>
    private void StartInteraction(InteractableComponent interactable)
    {
        if (interactable.RequestAuthorityOnInteraction)
        {
            interactable.Entity.NetworkComponent.RequestAuthority((byte newId) =>
            {
                if (interactable.Entity.NetworkComponent.HasAuthority())
                {
                    StartInteractionInternal(interactable, false);
                }
            });
        }
        else
        {
            StartInteractionInternal(interactable, false);
        }
    }

    private void StartInteractionInternal(InteractableComponent interactable, bool comesFromNetwork)
    {
        // Locally started once-only interactions are refused once triggered; a peer without level
        // authority sends a request instead and waits for the answer.
        if (!comesFromNetwork && interactable.IsNetworked && interactable.EnsureInteractionOnlyOnce)
        {
            if (interactable.HasTriggeredInteraction)
                return;

            if (!LevelManager.Instance.NetworkComponent.HasAuthority())
            {
                SendInteractionNetworkMessage(interactable, InteractionType.RequestInteraction, Player.LocalPlayer.GetPlayerId());
                return;
            }
        }

        // The broadcast precedes the local triggers. TriggerLocalInteraction is called only here,
        // not by the network handler, so it runs only on the acting peer.
        if (interactable.IsNetworked)
            SendInteractionNetworkMessage(interactable, InteractionType.Interaction);

        interactable.TriggerLocalInteraction(this);
        interactable.TriggerInteraction(this);

        if (interactable.CanBePickedUp)
            InteractableHolder.PickupInteractable(interactable);
        else
            Entity.PlayerAnimationComponent.PlayInteractOneShot();
    }

    /// <summary>
    /// Sorts the overlaps by squared distance from the entity, nearest first; areas at distances 2,
    /// 1 and 3 are visited as 1, 2, 3. The first one passing visibility, filter and obstruction
    /// checks wins.
    /// </summary>
    private InteractableComponent GetInteractableInRay(Func<InteractableComponent, bool> filter = null)
    {
        _cachedInteractableOverlap.Clear();
        Godot.Collections.Array<Area3D> interactableOverlap = InteractionArea.GetOverlappingAreas();
        _cachedInteractableOverlap.EnsureCapacity(interactableOverlap.Count);

        Vector3 plyPosition = GetEntity<Node3D>().GlobalPosition;

        // The i-- keeps the element shifted into slot i from being skipped after a removal.
        for (int i = 0; i < interactableOverlap.Count; i++)
        {
            if (!interactableOverlap[i].IsValid())
                interactableOverlap.RemoveAt(i--);
        }

        while (interactableOverlap.Count > 0)
        {
            float shortestDistSqrMatch = float.MaxValue;
            int shortestIndex = -1;
            for (int i = 0; i < interactableOverlap.Count; i++)
            {
                float distSqr = (interactableOverlap[i].GlobalPosition - plyPosition).LengthSquared();
                if (distSqr < shortestDistSqrMatch)
                {
                    shortestDistSqrMatch = distSqr;
                    shortestIndex = i;
                }
            }

            // If no distance beat float.MaxValue, the first entry is removed anyway so the while
            // loop always shrinks and ends.
            if (shortestIndex >= 0 && shortestIndex < interactableOverlap.Count)
            {
                _cachedInteractableOverlap.Add(interactableOverlap[shortestIndex]);
                interactableOverlap.RemoveAt(shortestIndex);
            }
            else
            {
                interactableOverlap.RemoveAt(0);
            }
        }

        foreach (Area3D overlappedArea in _cachedInteractableOverlap)
        {
            if (!overlappedArea.IsValid())
                continue;

            InteractableComponent interactable = overlappedArea.GetParentNode3D() as InteractableComponent;
            if (interactable != null)
            {
                if (!IsVisibleAsInteraction(interactable))
                    continue;

                if (filter == null || filter(interactable))
                {
                    if (IsInteractableUnobstructed(interactable, overlappedArea))
                        return interactable;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Also rejects any target whose subtree contains the held item's entity.
    /// </summary>
    private bool IsVisibleAsInteraction(InteractableComponent interactable)
    {
        if (!interactable.IsVisibleAsInteraction(this))
            return false;

        if (InteractableHolder.CurrentlyHeldInteractable.IsValid() && interactable.IsParentOf(InteractableHolder.CurrentlyHeldInteractable.GetEntity<Node3D>()))
            return false;

        return true;
    }

    /// <summary>
    /// Sweeps a 0.05 × 0.05 box as long as the camera-to-area distance, centred on their midpoint
    /// and turned to face the area. Any hit shape outside the ignore group blocks the target.
    /// </summary>
    private bool IsInteractableUnobstructed(InteractableComponent interactable, Area3D hitArea)
    {
        if (!CheckForObstructions)
            return true;

        if (!interactable.CheckForObstructions)
            return true;

        PhysicsDirectSpaceState3D spaceState = GetWorld3D().DirectSpaceState;

        Vector3 start = GetEntity<Player>().Camera.GlobalPosition;
        Vector3 end = hitArea.GlobalPosition;

        BoxShape3D shape = new BoxShape3D();
        shape.Size = new Vector3(0.05f, 0.05f, (end - start).Length());
        Transform3D transform3D = new Transform3D();
        transform3D.Origin = (start + end) / 2;
        Vector3 cross = Vector3.Up.Cross((end - transform3D.Origin).Normalized());
        // When the line is vertical, Up is parallel to it and cannot orient the box, so Forward
        // serves as the up vector.
        if (cross.IsZeroApprox())
            transform3D = transform3D.LookingAtSafe(end, Vector3.Forward);
        else
            transform3D = transform3D.LookingAtSafe(end, Vector3.Up);

        // 1 << 2 limits the query to the third physics layer, and at most 64 hits are returned.
        PhysicsShapeQueryParameters3D query = new PhysicsShapeQueryParameters3D()
        {
            Shape = shape,
            Transform = transform3D,
            CollisionMask = 1 << 2,
            CollideWithBodies = true,
            CollideWithAreas = true,

        };

        Godot.Collections.Array<Godot.Collections.Dictionary> hits = spaceState.IntersectShape(query, 64);
        foreach (Godot.Collections.Dictionary hit in hits)
        {
            Node hitColl = hit[Constants.ColliderKey].Obj as Node;
            if (hitColl != null)
            {
                CollisionShape3D hitCollShape = GetCollisionShape(hitColl, (long)hit[Constants.ShapeKey].Obj);

                if (hitCollShape != null && !hitCollShape.IsInGroup(IgnoreInteractCollisionName))
                    return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Maps the query's shape index to the index-th CollisionShape3D child, counting only those
    /// children; returns null when there are fewer.
    /// </summary>
    private CollisionShape3D GetCollisionShape(Node node, long index)
    {
        int currentShapeIndex = 0;
        foreach (Node child in node.GetChildren())
        {
            CollisionShape3D colShape = child as CollisionShape3D;

            if (colShape != null)
            {
                if (currentShapeIndex == index)
                    return colShape;

                currentShapeIndex++;
            }
        }

        return null;
    }

    /// <summary>
    /// originId defaults to 0 and matters only for request and answer events; every event is sent
    /// reliably from this player's network component.
    /// </summary>
    private void SendInteractionNetworkMessage(InteractableComponent interactable, InteractionType type, byte originId = 0)
    {
        _interactionEvent.Value1 = new NetworkPath(interactable, interactable.Entity.NetworkComponent);
        _interactionEvent.Value2 = (byte)type;
        _interactionEvent.Value3 = originId;
        Network.EventManager.SendEvent(this.Entity.NetworkComponent, Constants.EventIdInteraction, _interactionEvent, NetworkMessageSendOption.Reliable);
    }
}
