/*
 * Counts on the authority how many whole seconds a battery has run, in a replicated counter. When
 * the counter reaches Duration, each peer hides the listed nodes and plays the turn-off sound. If
 * Toggleable, the primary action flips a replicated on flag, and its handler shows or hides those
 * nodes and plays a toggle sound. Counting happens only while the entity is visible and the
 * battery is on, or at any time when it is not toggleable.
 */
using Godot;
using Pratfall;

[RequireComponent<NetworkComponent>]
[GlobalClass, Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class InteractableBatteryComponent : Node, IComponent
{
    [Export] public InteractableComponent Interactable;

    [Export] public int Duration = 60;

    [Export] public bool Toggleable;

    [Export] public Node3D[] NodesToDisable;
    
    [Export] public AudioClip TurnOffSound;
    [Export] public AudioClip ToggleSound;
    
    /// <summary>
    /// Holds the fraction of a second not yet added to the counter.
    /// </summary>
    private float _localTime = 0;
    
    private NetworkVarInt _currentDuration = new NetworkVarInt(0);
    private NetworkVarBool _isOn = new NetworkVarBool(false);
    
    /// <summary>
    /// A local guard that keeps TurnOff to a single run per instance.
    /// </summary>
    private bool _wasTurnedOff;

    #region LifecycleMethods

    public void OnReady()
    {
        // NETWORKING
        Entity.NetworkComponent.RegisterVar(_currentDuration, NetworkMessageSendOption.Reliable);
        Entity.NetworkComponent.RegisterVar(_isOn, NetworkMessageSendOption.Reliable);
        _isOn.OnValueChanged += (bool b) =>
        {
            foreach (var node3D in NodesToDisable)
            {
                node3D.Visible = b;
            }
            
            var node3D1 = GetEntity<Node3D>();
            ToggleSound.Play(node3D1.GlobalPosition);
        };
        _currentDuration.OnValueChanged += (int i) =>
        {
            if (!_wasTurnedOff)
            {
                // With Duration 60, the change to 60 triggers the turn-off.
                if (i >= Duration)
                {
                    _wasTurnedOff = true;
                    TurnOff();
                }
            }

        };
    }

    public void OnStart()
    {
        // Setup interactable
        if (Toggleable)
        {
            Interactable.OnPrimaryAction += (component, interactableComponent) =>
            {
                // Once the counter reaches Duration, presses no longer toggle.
                if (Entity.NetworkComponent.HasAuthority() && _currentDuration.Value < Duration)
                {
                    _isOn.Value = !_isOn.Value;
                }
            };    
        }
    }

    private void TurnOff()
    {
        foreach (var node3D in NodesToDisable)
        {
            node3D.Visible = false;
        }

        var node3D1 = GetEntity<Node3D>();
        TurnOffSound.Play(node3D1.GlobalPosition);
    }
    
    public void OnUpdate(double delta)
    {
        if (!Entity.NetworkComponent.HasAuthority()) return;
        var node3D = GetEntity<Node3D>();
        if (node3D.Visible)
        {
            if (!Toggleable || _isOn.Value)
            {
                if (_currentDuration.Value < Duration)
                {
                    _localTime += (float)delta;
                    // Example: 0.99 plus a delta of 0.02 gives 1.01, the counter goes up by 1, and
                    // 0.01 carries over. The counter rises by at most one per frame.
                    if (_localTime >= 1)
                    {
                        _localTime -= 1;
                        _currentDuration.Value += 1;
                    }
                }
            }
        }
    }
    
    #endregion
    
    #region EntityMethods
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.Update;
    
    #endregion
}
