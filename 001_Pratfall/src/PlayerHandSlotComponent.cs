/*
 * Shows at most one held item node and keeps the chosen slot index in sync over the network.
 * OnReady registers the index as a reliable networked int and hooks its change event.
 * SetCurrentSlot only writes the value, and the change handler then shows the matching slot and
 * sets the animation's holding flag.
 */
using Godot;
using System.Runtime.CompilerServices;

[RequireComponent<NetworkComponent>]
[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class PlayerHandSlotComponent : Node, IComponent, ILifecycleHandler
{
    [Export]
    public Node3D[] Slots;

    [Export]
    public int EmptySlot = -1;

    [Export]
    public int PickaxeSlot;

    [Export]
    public int HornSlot = 1;

    /// <summary>
    /// Starts at -1, which equals the default EmptySlot, so IsEmpty is true until a slot is chosen.
    /// </summary>
    private NetworkVarInt _currentSelectedSlot = new(-1);

    private IEntity __internalEntity;

    public bool IsEmpty => _currentSelectedSlot.Value == EmptySlot;

    public void OnReady()
    {
        Entity.NetworkComponent.RegisterVar(_currentSelectedSlot, NetworkMessageSendOption.Reliable);

        _currentSelectedSlot.OnValueChanged += i =>
        {
            InternalSetCurrentSlot(i);
        };
    }

    public void SetCurrentSlot(int slot)
    {
        _currentSelectedSlot.Value = slot;
    }

    private void InternalSetCurrentSlot(int slot)
    {
        // Only the slot whose index equals slot is shown; passing -1 or an out-of-range index
        // hides every slot.
        for (int i = 0; i < Slots.Length; i++)
        {
            if(Slots[i].IsValid())
                Slots[i].Visible = i == slot;
        }

        // Any value other than EmptySlot, including one with no matching slot, sets the holding
        // flag to true.
        Entity.PlayerAnimationComponent.SetHoldingPickaxeOrHorn(slot != EmptySlot);
    }


    public override void _Notification(int what) => ProcessNotification(what);

    #region Interface
    public IEntity Entity => this.GetEntityRef(ref __internalEntity);
    public T GetEntity<T>() where T : class => Entity.CastEntityTo<T>();
    public ComponentType GetComponentType() => ComponentType.PlayerHandSlotComponent;
    public void RegisterComponent() => this.RegisterComponent<PlayerHandSlotComponent>();

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => this.ProcessNotification(this, what);
    #endregion
}
