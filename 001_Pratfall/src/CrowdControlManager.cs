/*
 * Keeps one connection node for a remote-effects session and exposes the manager through the
 * static Instance, which OnReady sets. Connect builds the connection, relays its ready-to-login
 * and logged-in events through this manager's actions and adds it as a child. The login and status
 * methods check the connection is valid first. Disconnect stops the session and frees the node one
 * second later.
 */
using Godot;
using System;
using Godot.Bridge;

[GlobalClass]
public partial class CrowdControlManager : Node, ILifecycleHandler
{
	public static CrowdControlManager Instance;

	[Export]
	public AudioClip EffectTriggeredSound;
	
	[Export]
	public CrowdControlEffectMapping CrowdControlEffectMapping;
	
	public Action OnReadyToLogin;
	public Action OnLoggedIn;
	
	private CrowdControlConnection _ccConn;

	public void OnReady()
	{
		Instance = this;
		CrowdControlEffectMapping.LogJson();
	}

	public void OnDestroy()
	{
		// Stops the session on teardown only while the connection node is still valid.
		if (IsConnected())
		{
			_ccConn.StopSession();
		}
	}

	public void Connect()
	{
		_ccConn = new CrowdControlConnection("Pratfall", CrowdControlEffectMapping);
		_ccConn.OnReadyToLogin += () => { OnReadyToLogin?.Invoke(); };
		_ccConn.OnLoggedIn += () => { OnLoggedIn?.Invoke(); };
		
		AddChild(_ccConn);
	}

	public void Disconnect()
	{
		if (!_ccConn.IsValid())
		{
			return;
		}
		
		_ccConn.StopSession();
		
		// Captured locally so the delayed free targets this stopped connection even if a later
		// Connect replaces _ccConn.
		var stoppedConn = _ccConn;
		var waitToFreeJob = WaitJob.Create((@ref) =>
		{
			// Re-checked because the connection may already be freed during the delay.
			if (stoppedConn.IsValid())
			{
				stoppedConn.QueueFree();
			}
		}, 1d, null);
	}

	public bool IsLoggedIn()
	{
		return _ccConn.IsValid() && _ccConn.IsLoggedIn;
	}

	public bool IsConnected()
	{
		return _ccConn.IsValid();
	}

	public void LoginWithPlatform(string platform)
	{
		if (_ccConn.IsValid())
		{
			_ccConn.LoginWith(platform);
		}
	}

	public override void _Notification(int what) => ProcessNotification(what);
	public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;
	public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
}
