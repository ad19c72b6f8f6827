/*
 * Queues nodes to be freed after a delay and runs actions deferred to idle time through one shared
 * node. _EnterTree publishes the node as Instance, and each _Process frame subtracts delta from
 * every pending timer, freeing live targets whose time reaches zero.
 */
using Godot;
using System;
using System.Collections.Generic;

[GlobalClass]
public partial class DeferredManager : Node
{
	public static DeferredManager Instance;

	private readonly StringName _methodName = new("Invoke");
	private struct ScheduledDestroyTarget
	{
		public double Time;
		public Node Target;
	}
	private readonly List<ScheduledDestroyTarget> _timedDestroy = new(16);

	public override void _EnterTree()
	{
		base._EnterTree();
		Instance = this;
	}

	public override void _Process(double delta)
	{
		base._Process(delta);
		// Walking backwards lets RemoveAt drop an entry without skipping the one after it.
		for (var i = _timedDestroy.Count - 1; i >= 0; i--)
		{
			var t = _timedDestroy[i];
			t.Time -= delta;
			if (t.Time <= 0)
			{
				if (GodotExtensions.IsValid(t.Target)) t.Target.QueueFree();
				_timedDestroy.RemoveAt(i);
			}
			else
			{
				// The struct entry is a copy, so the lowered time must be stored back into the
				// list.
				_timedDestroy[i] = t;
			}
		}
	}

	public void ScheduleDestroy(double time, Node target)
	{
		_timedDestroy.Add(new ScheduledDestroyTarget { Time = time, Target = target });
	}

	public void Schedule(Action action)
	{
		CallDeferred(_methodName, Callable.From(action));
	}

	private void Invoke(Callable action)
	{
		try
		{
			action.Call();
		}
		catch
		{
			// Ignored
		}
	}
}
