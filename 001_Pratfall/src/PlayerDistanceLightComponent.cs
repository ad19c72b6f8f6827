/*
 * Keeps only the nearest distance lights switched on, measured from the current camera position.
 * On the authority peer a timer runs a pass every CheckInterval seconds. Under the renderer's cap
 * every light is enabled at once. Otherwise the pass snapshots the lights and their positions and
 * sorts the snapshot on a worker thread. A queued follow-up then enables the nearest ones and
 * disables the rest. The _working counter blocks a new pass while one is still in flight.
 */
using Godot;
using System;
using System.Collections.Generic;
using System.Threading;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class PlayerDistanceLightComponent : Node3D, IComponent
{
	[Export] public int MaxLightsForward = 1000;
    [Export] public int MaxLightsCompatibility = 100;
	[Export] public float CheckInterval = 2f;
    private float _timer;
    /// <summary>
    /// Counts passes still in flight and is read and changed only through Interlocked, because the
    /// worker thread decrements it.
    /// </summary>
    private int _working;

	/// <summary>
	/// Invalid lights sort after valid ones; valid lights are ordered by squared distance, which
	/// avoids square roots and keeps the same order.
	/// </summary>
	public static Comparer<(DistanceLightComponent light, Vector3 pos)> CreateLightComparer(Vector3 playerPos)
	{
		return Comparer<(DistanceLightComponent light, Vector3 pos)>.Create((n1, n2) =>
		{
			if (!n1.light.IsValid())
			{
                return 1;
			}
			if (!n2.light.IsValid())
			{
			    return -1;
			}
			return playerPos.DistanceSquaredTo(n1.pos).CompareTo(playerPos.DistanceSquaredTo(n2.pos));
		});
	}

	public void OnUpdate(double delta)
	{
		if (Entity.NetworkComponent.HasAuthority())
		{
			// Atomic read of _working; while a pass is in flight the timer does not advance
			// either.
			if (Interlocked.CompareExchange(ref _working, 0, 0) > 0)
			{
		        return;
			}
			_timer += (float)delta;
			if (_timer >= CheckInterval)
			{
	            // Subtracting keeps the overshoot: with interval 2 and timer 2.05, the next pass
	            // starts from 0.05.
	            _timer -= CheckInterval;
				UpdateLights();
			}
		}
	}

	public void TriggerLightUpdate()
	{
		// Makes the next OnUpdate run a pass at once, unless a pass is still running.
		_timer = CheckInterval;
	}

    private List<(DistanceLightComponent light, Vector3 pos)> _cachedLightsCopy = new List<(DistanceLightComponent light, Vector3 pos)>();
    private void UpdateLights()
	{
	    if (NodeInstanceRegistry.Instance.GetInstancesDict().TryGetValue(typeof(DistanceLightComponent), out var lights))
	    {
			Vector3 playerPos = Entity.CameraShakeComponent.GetCurrentCameraPosition();
            int maxLights = MaxLightsForward;
            if (GodotHelper.GetRenderer() == GodotRenderer.Compatibility)
            {
		        maxLights = MaxLightsCompatibility;
            }
		    // A count equal to the cap still takes the sorting path below.
		    if (lights.Count < maxLights)
		    {
                for (int i = 0; i < lights.Count; i++)
                {
                    if (lights[i] is DistanceLightComponent lightComponent && lightComponent.IsValid())
		            {
			            lightComponent.SetEnabled(true);
		            }
                }
			    return;
		    }

	        Interlocked.Increment(ref _working);
	        _cachedLightsCopy.Clear();
	        _cachedLightsCopy.EnsureCapacity(lights.Count);
	        foreach (var node in lights)
	        {
		        if (node is DistanceLightComponent comp && comp.IsValid())
		        {
		            // Positions are read here, before the worker thread runs, so the sort never
		            // touches node properties off this thread.
		            _cachedLightsCopy.Add((comp, comp.GlobalPosition));
		        }
	        }
        
            BudgetWorker.Instance.EnqueueInThread(() =>
            {
				_cachedLightsCopy.Sort(CreateLightComparer(playerPos));
                BudgetWorker.Instance.Enqueue(() =>
                {
                    for (int i = 0; i < _cachedLightsCopy.Count; i++)
                    {
                      if (_cachedLightsCopy[i].light.IsValid())
                      {
                          // After sorting, indices 0 to maxLights - 1 are the nearest lights, so
                          // only those are enabled.
                          _cachedLightsCopy[i].light.SetEnabled(i < maxLights);
                      }
                    }
	                Interlocked.Decrement(ref _working);
                });
            });
	    }
	}

	public override void _Notification(int what) => this.ProcessNotification(what);
}
