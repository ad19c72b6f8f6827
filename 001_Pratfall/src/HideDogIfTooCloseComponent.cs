/*
 * Plays the stuck animation from OnStart and, when a valid Player enters the area while the dog is
 * visible, disables its collider, swaps the struggle audio and particles for the disappear
 * effects, plays the disappear animation, and hides the visuals after HideDogDelay seconds.
 */
using Godot;

[GlobalClass]
public partial class HideDogIfTooCloseComponent : Node3D, ILifecycleHandler
{
    [Export] public Area3D Area;
    [Export] public Node3D DogVisuals;
    [Export] public AudioClip DisappearClip;
    [Export] public CollisionShape3D DogCollider;
    [Export] public GpuParticles3D StuckParticles;
    [Export] public GpuParticles3D DisappearParticles;
	[Export] public AnimationPlayer DogAnimationPlayer;
	[Export] public AudioStreamPlayer3D StruggleAudioPlayer;
    [Export] public float HideDogDelay = 1;
	static StringName StuckAnimationName = "stuck_in_hole";
	static StringName DisappearAnimationName = "disappear_into_hole";
	public void OnStart()
    {
		DogAnimationPlayer.Play(StuckAnimationName);

        Area.BodyEntered += (body) =>
        {
			// Visibility is the only gate and stays true until the delayed hide, so another Player
			// entering within HideDogDelay restarts these effects.
			if ((body as Player).IsValid() && DogVisuals.Visible) {
				DogCollider.Disabled = true;
				DisappearClip.Play(GlobalPosition);
				StruggleAudioPlayer.Stop();
				StuckParticles.Emitting = false;
				DisappearParticles.Emitting = true;
				DogAnimationPlayer.Play(DisappearAnimationName);

                WaitJob.Create(_ =>
                {
                    if (this.IsValid() && DogVisuals.IsValid()) {
						DogVisuals.Visible = false;
					}

                }, HideDogDelay);
            }
        };
    }
}
