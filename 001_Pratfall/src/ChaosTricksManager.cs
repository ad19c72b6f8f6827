/*
 * Keeps one ChaosTricksConnection child node, built with the "pratfall" name and the exported
 * effect mapping, and tracks whether it is connected. Connect removes a live connection before
 * adding a new child, and Disconnect queues the node for freeing. Each update compares the state
 * with the last seen value, raises OnConnectionChanged on a change and may show a disconnect
 * toast.
 */
using System;
using Godot;

[GlobalClass]
public partial class ChaosTricksManager : Node, ILifecycleHandler
{
    public static ChaosTricksManager Instance;
    
    [Export] public AudioClip EffectTriggeredSound;
    [Export] public CrowdControlEffectMapping CrowdControlEffectMapping;

    public Action OnConnectionChanged;
    ChaosTricksConnection _ccConn;
    /// <summary>
    /// Last seen state; it starts false, so the first update raises OnConnectionChanged only when
    /// already connected.
    /// </summary>
    bool _wasConnected;

    public void OnReady()
    {
        Instance = this;
    }

    public void OnDestroy()
    {
        if (IsConnected()) Disconnect();
    }

    public void Connect()
    {
        if (IsConnected()) Disconnect();

        _ccConn = new ChaosTricksConnection("pratfall", this.CrowdControlEffectMapping);
        AddChild(_ccConn);
    }

    public void Disconnect()
    {
        if (!_ccConn.IsValid()) return;
        _ccConn.QueueFree();
    }

    public void OnUpdate(double delta)
    {
        if (_wasConnected != IsConnected())
        {
            _wasConnected = IsConnected();
            OnConnectionChanged?.Invoke();
            
            // These checks skip the toast when the connection node is gone or outside the tree.
            if(!IsConnected() && _ccConn.IsValid() && _ccConn.IsInsideTree())
            {
                ToastUIController.Instance.Show(Localization.ChaosTricksDisconnectToast);
            }
        }
    }

    public bool IsConnected()
    {
        return _ccConn.IsValid() && _ccConn.IsConnected();
    }

    public override void _Notification(int what) => this.ProcessNotification(what);
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.Update;
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
}
