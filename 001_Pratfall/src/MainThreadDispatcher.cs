/*
 * Lets any thread queue actions that run on Godot's main loop, in either the process step or the
 * physics step. Enqueueing switches the matching callback on. Each callback drains its queue and
 * switches itself off once the queue is empty.
 */
using System;
using System.Collections.Concurrent;
using Godot;

public partial class MainThreadDispatcher : Node {
	public static MainThreadDispatcher Instance;
	private readonly ConcurrentQueue<Action> _actions = new();
	// Actions that must run inside the physics step (raycasts, space queries).
	private readonly ConcurrentQueue<Action> _physicsActions = new();
	public override void _Ready() {
		base._Ready();
		Instance = this;
		// Both callbacks stay off until the first enqueue.
		SetProcess(false);
		SetPhysicsProcess(false);
	}

	public override void _Process(double delta) {
		base._Process(delta);
		try {
			// An action that throws stops the drain; the remaining actions stay queued and run
			// next frame, because the queue is not empty and processing stays on.
			while (_actions.TryDequeue(out Action act))
				act();
		} catch { }

		if (_actions.IsEmpty) {
			SetProcess(false);
			// An action enqueued after the first check must still be drained.
			if (!_actions.IsEmpty) SetProcess(true);
		}
	}

	public override void _PhysicsProcess(double delta) {
		base._PhysicsProcess(delta);
		try {
			while (_physicsActions.TryDequeue(out Action act))
				act();
		} catch { }

		if (_physicsActions.IsEmpty) SetPhysicsProcess(false);
	}

	public void Enqueue(Action action) {
		_actions.Enqueue(action);
		SetProcess(true);
	}

	public void EnqueuePhysics(Action action) {
		_physicsActions.Enqueue(action);
		SetPhysicsProcess(true);
	}

	public void Clear() {
		_actions.Clear();
		_physicsActions.Clear();
	}
}
