using Godot;
using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Threading;

/// <summary>
/// A worker that is responsible to balance any expensive functions into smaller parts.
/// For example: instead of creating hundreds chunk nodes in 1 frame,
/// it breaks the process into smaller parts
/// to reduce FPS drop.
/// Proc gen chunks uses this.
/// 
/// Thread to reduce floating lag on background runner.
/// Center every generation without thread to reduce visual gaps.
/// </summary>
[GlobalClass]
public partial class BudgetWorker : Node, ILifecycleHandler
{
	[Export]
	public float HighPrioBudgetInFrameTimeScale = 0.2f;
	[Export]
	public float NormalPrioBudgetInFrameTimeScale = 0.2f;

	public static BudgetWorker Instance;
	
	/// <summary>
	/// Concurrent queues let other threads enqueue while the main thread drains them in OnUpdate.
	/// </summary>
	private ConcurrentQueue<Action> _highPrioActions = new();
	private ConcurrentQueue<Action> _normalPrioActions = new();

	/// <summary>
	/// CompleteAdding on destroy ends the consuming loop, so Join can return.
	/// </summary>
	private BlockingCollection<Action> _threadActions = new();
	private Thread _thread;
	
	private double _currentTargetDeltaTime;
	public double CurrentTargetDeltaTime => _currentTargetDeltaTime;
	private double _targetDeltaTimeTimer;
	
	public int GetActionCount() => _normalPrioActions.Count;

	public void OnReady()
	{
		Instance = this;
		_thread = new Thread(OnUpdateInThread);
		// Lowest priority and a background thread keep this work from competing with the main loop
		// or blocking process exit.
		_thread.Priority = ThreadPriority.Lowest;
		_thread.IsBackground = true;
		_thread.Start();
	}

    public void OnDestroy()
    {
		// Adding after this point throws, so nothing may call EnqueueInThread once destroy has
		// started.
		_threadActions.CompleteAdding();
		_thread.Join();
    }

	void OnUpdateInThread()
	{
		try
		{
			// Blocks while the queue is empty and runs actions one at a time in the order they
			// were added.
			foreach (var item in _threadActions.GetConsumingEnumerable())
			{
				try
				{
					item.Invoke();
				}
				catch (ObjectDisposedException e) { GD.PushError(e.ToString()); }
				catch (OperationCanceledException e) { GD.PushError(e.ToString()); }
			}
		}
		catch (ObjectDisposedException){}
		catch (OperationCanceledException){}
	}

	/// <summary>
	/// Adds a work in a background thread.
	/// General / Visual things are recommended not to use threading,
	/// but put it under Enqueue normal prio budget.
	/// </summary>
	/// <param name="action"></param>
	public void EnqueueInThread(Action action)
	{
		_threadActions.Add(action);
	}

	/// <summary>
	/// The goal is to execute very expensive functions in main thread
	/// while trying to limit the amount of work per frame to reduce FPS drop.
	/// Any actions will be ran every frame as long as it's not violating targetted FPS.
	/// </summary>
	/// <param name="action"></param>
	/// <param name="isHighPrio">Should it run first?</param>
	public void Enqueue(Action action, bool isHighPrio = false)
	{
		if (isHighPrio)
		{
			_highPrioActions.Enqueue(action);
		}
		else
		{
			_normalPrioActions.Enqueue(action);
		}
	}

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
	public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.Update;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
	public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);

	public override void _Notification(int what)
	{
		ProcessNotification(what);
	}

	public static double GetTargetFPS()
	{
		if (DisplayServer.WindowGetVsyncMode() != DisplayServer.VSyncMode.Disabled)
		{
			return DisplayServer.ScreenGetRefreshRate();
		}

		int fpsCap = Engine.MaxFps;

		if (fpsCap > 0)
		{
			return fpsCap;
		}
		else
		{
			// A cap of 0 means uncapped, so 60 FPS is the fallback target.
			return 60;
		}
	}

	public void OnUpdate(double delta)
	{
		// Update delta time 1 time in a second.
		_targetDeltaTimeTimer += delta;
		// The target is recomputed at most once a second; until the first second passes it stays
		// 0, so the budgets are 0 and no queued action runs.
		if (_targetDeltaTimeTimer > 1)
		{
			_targetDeltaTimeTimer -= 1;

			_currentTargetDeltaTime = 1d / GetTargetFPS();
			// Use 20FPS as a target to compensate heavier functions if FPS dropped a lot.
			_currentTargetDeltaTime = Math.Min(_currentTargetDeltaTime, 1f / 20f);
		}
		ulong currentTime = Time.GetTicksMsec();
		// Take only a part of target delta time in a single frame.
		double highPrioFrameBudgetMs = HighPrioBudgetInFrameTimeScale * CurrentTargetDeltaTime * 1000;
		// Both budgets count from the same start time, so high-priority work also uses up normal
		// time; at 60 FPS with 0.2, each is about 3.3 ms.
		double normalPrioFrameBudgetMs = NormalPrioBudgetInFrameTimeScale * CurrentTargetDeltaTime * 1000;

		bool hadWork = false;
		if (!_highPrioActions.IsEmpty || !_normalPrioActions.IsEmpty)
		{
			hadWork = true;
			WorldEntity.LogOperation("[BudgetWorker] START");
		}
		// Supay executed in same order as enqueued.
		while (Time.GetTicksMsec() - currentTime < highPrioFrameBudgetMs && _highPrioActions.TryDequeue(out Action highPrioTask))
		{
			highPrioTask();
		}
		while (Time.GetTicksMsec() - currentTime < normalPrioFrameBudgetMs && _normalPrioActions.TryDequeue(out Action normalPrioTask))
		{
			normalPrioTask();
		}
		if (hadWork)
		{
			WorldEntity.LogOperation("[BudgetWorker] END");
		}
	}
}
