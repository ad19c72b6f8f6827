/*
 * Counts players inside a trigger volume and, on the network authority, runs a replicated
 * countdown that requests level 1 when it runs out. A short countdown is used once the count
 * equals the total player count, and a longer one otherwise. The synced flag and time drive the
 * HUD label and whether new connections are accepted wherever their change handlers fire.
 */
using Godot;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class LoadLevelVolumeComponent: Node, IComponent, ILifecycleHandler
{
    [Export] public Area3D Volume;

    [Export] public float CountdownNotAllPlayersThere = 30;

    [Export] public float CountdownAllPlayersThere = 3;

    private NetworkVarBool _showCountdown = new NetworkVarBool(false);

    private NetworkVarFloat _countdown = new NetworkVarFloat(0f);

    /// <summary>
    /// Counts only Player bodies, from the volume's enter and exit signals. _lastPlayersInVolume
    /// holds the count from the previous authority update, so a change is handled once per frame.
    /// </summary>
    private int _playersInVolume;

    private int _lastPlayersInVolume;

    public void OnReady()
    {
        Entity.NetworkComponent.RegisterVar(_showCountdown);
        Entity.NetworkComponent.RegisterVar(_countdown);

        _showCountdown.OnValueChanged += (b) =>
        {
            // New connections are refused while the countdown is visible and accepted again when
            // it is hidden.
            Network.SetAcceptNewConnections(!b);
            PlayerHudController.Instance.CountdownLabel.Visible = b;
        };
        _countdown.OnValueChanged += (time) =>
        {
            // Negative time is clamped, so the label never shows a value below 0; the format
            // rounds to whole seconds.
            time = Mathf.Max(0, time);
            PlayerHudController.Instance.CountdownLabel.Text = $"{time:0}";
        };
    }

    public void OnStart()
    {
        Volume.BodyEntered += VolumeOnBodyEntered;
        Volume.BodyExited += VolumeOnBodyExited;
    }

    public void OnDestroy()
    {
        // The HUD instance may already be gone during teardown, so it is checked before hiding the
        // label.
        if(PlayerHudController.Instance.IsValid())
            PlayerHudController.Instance.CountdownLabel.Visible = false;
    }

    private int GetMaxPlayers()
    {
        return PlayerManager.Instance.GetAllPlayer().Count;
    }

    public void OnUpdate(double delta)
    {
        if (Entity.NetworkComponent.HasAuthority())
        {
            if (_lastPlayersInVolume != _playersInVolume)
            {
                _showCountdown.Value = _playersInVolume > 0;

                if (_playersInVolume > 0)
                {
                    // Example with 4 players: 0 to 1 starts 30 seconds, 1 to 2 keeps the running
                    // time, 3 to 4 sets 3. Leaving, 4 to 3 resets to 30, while 3 to 2 keeps the
                    // time.
                    if (_lastPlayersInVolume < _playersInVolume)
                    {
                        if (_playersInVolume == GetMaxPlayers())
                        {
                            _countdown.Value = CountdownAllPlayersThere;
                        }
                        else if (_lastPlayersInVolume == 0)
                        {
                            _countdown.Value = CountdownNotAllPlayersThere;
                        }
                    } 
                    else if (_lastPlayersInVolume == GetMaxPlayers())
                    {
                        _countdown.Value = CountdownNotAllPlayersThere;
                    }
                }

                _lastPlayersInVolume = _playersInVolume;
            }

            // With nobody inside, the time stops and the label is hidden. The next entry from 0
            // restarts the time from a full countdown.
            if (_playersInVolume > 0 && _countdown.Value > 0f)
            {
                _countdown.Value -= (float) delta;

                if (_countdown.Value <= 0f)
                {
                    // Hiding the countdown first lets its change handler reopen connections before
                    // the level load is requested.
                    _showCountdown.Value = false;
                    LevelManager.Instance.RequestLevelLoad(1);
                }
            }
        }
    }

    private void VolumeOnBodyEntered(Node3D body)
    {
        if(body is Player)
            _playersInVolume++;
    }
    private void VolumeOnBodyExited(Node3D body)
    {
        if(body is Player)
            _playersInVolume--;
    }
    

    public override void _Notification(int what) => this.ProcessNotification(what);
}
