/*
 * Keeps track of which configured game mode is selected, shares the index through a networked byte
 * variable, and runs the mode's start and end hooks around a run. Peers without authority send a
 * reliable event, and the authority writes the event's value into the variable. Each change of the
 * variable raises the static OnGameModeChanged. An active flag lets start and end fire only once
 * per run, and ending a run updates the savegame counters and saves.
 */
using Godot;

[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/entity.svg")]
public partial class GameModeManager : Node, IEntity
{
    public static GameModeManager Instance;
    public static System.Action<byte> OnGameModeChanged;

    [Export]
    public GameModeBaseConfig[] Modes;

    bool _isActive = false;
    readonly NetworkVarByte _currentModeIndex = new(0);

    public override void _EnterTree()
    {
        base._EnterTree();
        NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
    }

    public override void _Ready()
    {
        base._Ready();
        Instance = this;
        NetworkComponent.RegisterVar(_currentModeIndex);
        _currentModeIndex.OnValueChanged += (value) =>
        {
            OnGameModeChanged?.Invoke(value);
        };
    }

    public override void _ExitTree()
    {
        base._ExitTree();
        // Leaving the tree during a run counts it as a failed run and saves. If no run is active,
        // the guard makes this call do nothing.
        OnGameModeEnd(false);
        NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
    }

    private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        // Only the authority applies the requested index, so the variable has a single writer.
        // Other peers ignore the event.
        if (eventId == Constants.EventIdGameModeChanged && NetworkComponent.HasAuthority())
        {
            var eventDataConverted = eventData.GetEvent<NetworkEvent<byte>>();
            _currentModeIndex.Value = eventDataConverted.Value;
        }
    }

    public bool IsInMode()
    {
        return _isActive;
    }

    public void OnGameModeStart()
    {
        if (_isActive)
        {
            return;
        }
        _isActive = true;

        var mode = GetCurrentMode();
        if (mode.IsValid())
        {
            mode.OnRunStart();
        }
    }

    public void OnGameModeEnd(bool success)
    {
        if (!_isActive)
        {
            return;
        }
        _isActive = false;

        var mode = GetCurrentMode();
        if (mode.IsValid())
        {
            mode.OnRunEnd(success);
        }

        // Every run that ends is counted, whether or not it succeeded.
        SavegameManager.CurrentSavegame.RunCount++;
        if (success)
        {
            SavegameManager.CurrentSavegame.SuccessfulRunCount++;
        }
        SavegameManager.Save();
    }

    public void SetMode(byte index)
    {
        // Mode changes are refused during a run, so the start and end hooks act on the same mode.
        if (_isActive)
        {
            return;
        }
        if (NetworkComponent.HasAuthority())
        {
            _currentModeIndex.Value = index;
        }
        else
        {
            NetworkComponent.SendEvent(Constants.EventIdGameModeChanged, new NetworkEvent<byte>(index), NetworkMessageSendOption.Reliable);
        }
    }

    public void SetMode(GameModeBaseConfig mode)
    {
        if (_isActive)
        {
            return;
        }

        // Entries are matched by reference. A config that is not in Modes leaves the selection
        // unchanged.
        for (int i = 0; i < Modes.Length; i++)
        {
            if (Modes[i] == mode)
            {
                SetMode((byte)i);
                return;
            }
        }
    }

    public GameModeBaseConfig GetMode(int index)
    {
        // With three modes, index 3 or -1 returns null. GetCurrentMode results go through IsValid
        // before they are used.
        if (index < 0 || index >= Modes.Length)
        {
            return null;
        }
        return Modes[index];
    }

    public GameModeBaseConfig GetCurrentMode()
    {
        return GetMode(_currentModeIndex.Value);
    }

    public int GetCurrentModeIndex()
    {
        return _currentModeIndex.Value;
    }

    public GameModeType GetCurrentModeType()
    {
        var mode = GetCurrentMode();
        if (mode.IsValid())
        {
            return mode.ModeType;
        }
        // This is returned when the stored index points to no configured mode.
        return GameModeType.Invalid;
    }
}
