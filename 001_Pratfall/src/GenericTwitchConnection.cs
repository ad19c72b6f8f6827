/*
 * Base Godot node for crowd control over a threaded WebSocket: subclasses open the socket in
 * ConnectSocket, parse messages in OnReceived and report results in FinishEffect. Each frame,
 * _Process delivers received messages, pings when ShouldPing allows, then triggers queued effects
 * whose timers have run out. A success pauses further effects for _effectDelay seconds.
 */
using Godot;
using System.Collections.Generic;
using System.Text.Json;

/// <summary>
/// Handles crowd control input of effects and allows that to be read on the frontend
/// </summary>
public partial class GenericTwitchConnection : Node
{
	public WebSocketClientThreaded webSocket;
	double _effectDelay = 1.0; // Delay between two different crowd control effects
	protected string gameId;

	protected List<CCEffectInstance> _effectInstances = [];

    private double _currentEffectDelay = 0.0;

	private double _timeSincePing = 0.0;

    private CrowdControlEffectMapping effectMapping;

    public GenericTwitchConnection() { }

	public GenericTwitchConnection(string id, CrowdControlEffectMapping mapping)
	{
		this.gameId = id;
		this.effectMapping = mapping;
	}
	protected virtual bool ShouldPing()
	{
		return true;
	}

	public override void _EnterTree()
	{
		base._EnterTree();
		// The socket is created only once, so re-entering the tree makes no second socket.
		if (webSocket == null)
		{
			webSocket = new WebSocketClientThreaded();
			webSocket.OnReceived += OnReceived;
			ConnectSocket();
		}
	}

	protected virtual void ConnectSocket()
	{
		//Connect socket here, in the child class 
	}

	public override void _Process(double delta)
	{
		base._Process(delta);
		webSocket.Update();

		if (ShouldPing())
		{
			_timeSincePing += delta;
			// The check is strictly over 10 seconds, and the reset to zero drops any time beyond
			// that.
			if (_timeSincePing > 10) // We should ping every 10 seconds
			{
				_timeSincePing = 0.0;
				webSocket.Send("{ \"action\": \"ping\" }");
			}
		}

		// No effect runs during the pause; with _effectDelay 1.0, a second ready effect waits at
		// least one second after the first succeeds.
		if (_currentEffectDelay > 0)
		{
			_currentEffectDelay -= delta;
			return;
		}

		for (int i = 0; i < _effectInstances.Count; i++)
		{
			if (HandleEffectShouldRemove(_effectInstances[i], delta, out bool success))
			{
				_effectInstances.RemoveAt(i--);
				if (success)
				{
					_currentEffectDelay = _effectDelay;
					return;
				}
			}
		}
	}

    public override void _ExitTree()
    {
        base._ExitTree();
		// Queued effects are reported as failTemporary before Stop, which blocks until the socket
		// thread exits.
		ClearQueuedEffects();
		webSocket.Stop();
    }

    protected virtual void OnReceived(WebSocketClientThreaded socket, string msg)
    {
        //Receive data here, in the child class
    }
	private bool HandleEffectShouldRemove(CCEffectInstance effect, double delta, out bool success)
	{
		success = false;

		// An instance fires on the call that takes Time to zero or below, or at once if it started
		// at zero.
		if (effect.Time > 0.0) {
			effect.Time -= delta;
			if(effect.Time > 0.0)
			{
				return false;
			}
		}
		CCEffectResult effectRes = effect.Effect.Trigger(effect.Username);
		switch (effectRes)
		{
			case CCEffectResult.SUCCESS:
				FinishEffect(effect.Effect, effect.Payload, "success");
				success = true;
				return true;
			case CCEffectResult.FAILURE:
				FinishEffect(effect.Effect, effect.Payload, "failTemporary");
				return true;
			// Each retry re-arms the countdown with RetryDelay until RetryCount reaches the
			// effect's limit; the instance is then reported as failTemporary.
			case CCEffectResult.RETRY:
				effect.RetryCount++;
				if(effect.RetryCount >= effect.Effect.RetryCount)
				{
					FinishEffect(effect.Effect, effect.Payload, "failTemporary");
					return true;
				}
				effect.Time = effect.Effect.RetryDelay;
				return false;
			// Any other result drops the instance without calling FinishEffect.
			default:
				return true;
		}
	}
	/// <summary>
	/// Returns the first entry whose Id or TricksId equals id, or null.
	/// </summary>
	protected CCEffect GetEffectForId(string id)
	{
		foreach (CCGenericEffect effect in effectMapping.Effects)
		{
			if (effect.Id == id || effect.TricksId == id)
			{
				return effect;
			}
		}
		return null;
	}

	protected void ClearQueuedEffects()
	{
		foreach(CCEffectInstance effect in _effectInstances)
		{
			FinishEffect(effect.Effect, effect.Payload, "failTemporary");
		}
		_effectInstances.Clear();
	}
	protected virtual void FinishEffect(CCEffect effect, Godot.Collections.Dictionary payload, string status)
	{
        //Finish crowd control effect here, in the child class
    }
}
