/*
 * Smooths skeleton bone poses between physics ticks, except when the physics rate is exactly 60
 * ticks per second. On each new physics frame it moves the current poses into the previous buffer
 * and samples fresh ones. Every modification pass then blends the two by the engine's physics
 * interpolation fraction and writes the result back to the skeleton. When the ragdoll turns on,
 * blending pauses for DelayOnRagdoll seconds.
 */
using System;
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class RagdollPoseInterpolator : SkeletonModifier3D, IComponent
{
	private Transform3D[] _prev;
	private Transform3D[] _curr;
	private bool _primed;

	[Export] public float DelayOnRagdoll = 0.1f;
	private float _cooldown = 0f;
	
	public override void _EnterTree()
	{
		Entity.RagdollComponent.OnRagdollChanged += OnRagdollChanged;
	}

	public override void _ExitTree()
	{
		Entity.RagdollComponent.OnRagdollChanged -= OnRagdollChanged;
	}

	private void OnRagdollChanged(bool obj)
	{
		if (obj)
		{
			_cooldown = DelayOnRagdoll;
		}
	}

	/// <summary>
	/// Allocates both buffers once, sized to the skeleton's bone count, and clears _primed so the
	/// first sample fills both buffers.
	/// </summary>
	private bool EnsureBones()
	{
		if (_prev.IsNullOrEmpty())
		{
			_primed = false;
			int n = GetSkeleton().GetBoneCount();
			_prev = new Transform3D[n];
			_curr = new Transform3D[n];
		}
		return true;
	}

	/// <summary>
	/// Starts at MaxValue so the first physics frame differs from it and triggers a sample.
	/// </summary>
	private ulong _lastTick = ulong.MaxValue;

	public override void _ProcessModificationWithDelta(double delta)
	{
		// At exactly 60 ticks per second this modifier leaves the pose untouched.
		if (Engine.PhysicsTicksPerSecond == 60)
		{
			return;
		}
		
		if (_cooldown > 0)
		{
			_cooldown -= (float)delta;
			return;
		}

		if (!EnsureBones()) return;

		Skeleton3D skel = GetSkeleton();
		// Skips the pass if the skeleton's bone count no longer matches the buffers.
		if (skel is null || _curr.Length != skel.GetBoneCount()) return;

		ulong tick = Engine.GetPhysicsFrames();
		if (tick != _lastTick)
		{
			_lastTick = tick;

			// Swap so that _prev = old _curr, then sample new _curr
			(_prev, _curr) = (_curr, _prev);

			for (int i = 0; i < _curr.Length; ++i)
			{
				_curr[i] = skel.GetBonePose(i);
			}

			if (!_primed)
			{
				// On the first sample there is no earlier pose, so both buffers get the same poses
				// and the blend changes nothing.
				Array.Copy(_curr, _prev, _curr.Length);
				_primed = true;
			}
		}

		// For example, a fraction of 0.25 places each bone a quarter of the way from the previous
		// tick's pose to the current one.
		float alpha = (float)Engine.GetPhysicsInterpolationFraction();

		for (int i = 0; i < _curr.Length; ++i)
		{
			skel.SetBonePose(i, _prev[i].InterpolateWith(_curr[i], alpha));
		}
	}
}
