/*
 * Switches the sliding particles and sliding sound on or off together through SetEnabled.
 */
using Godot;

[GlobalClass]
public partial class SlidingEffect : Node3D, ILifecycleHandler
{
	[Export] public AudioStreamPlayer3D AudioPlayer;
	[Export] public GpuParticles3D Particles;

	public void SetEnabled(bool enabled)
	{
		Particles.Emitting = enabled;

		if (enabled)
		{
			// Checking playback first keeps repeated enable calls from restarting the sound each
			// time.
			if (!AudioPlayer.IsPlaying())
				AudioPlayer.Play();
		}
		else
		{
			if (AudioPlayer.IsPlaying())
				AudioPlayer.Stop();
		}
	}
	#region Generated Content
	public override void _Notification(int what) => ProcessNotification(what);
	#endregion
}
