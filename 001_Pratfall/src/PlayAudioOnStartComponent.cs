/*
 * Plays one audio clip at a target node's global position when the node is ready, either at once
 * or after a delay. A non-zero Delay hands playback to a WaitJob and returns early so the clip
 * plays only once; playback is skipped unless both clip and target pass IsValid.
 */
using Godot;

[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class PlayAudioOnStartComponent : Node, IComponent
{
    [Export]
    public AudioClip AudioClip;
    [Export]
    public Node3D PlayTarget;
    [Export]
    public float Delay;

    public override void _Ready()
    {
        // Any non-zero value, negative included, takes the delayed path.
        if (Delay != 0.0f)
        {
            WaitJob.Create((j) =>
            {
                PlayAudio();
            }, Delay);
            return;
        }
        PlayAudio();
    }

    private void PlayAudio()
    {
        if (AudioClip.IsValid() && PlayTarget.IsValid())
            AudioClip.Play(PlayTarget.GlobalPosition);
    }

    public IEntity Entity
    {
        get { return EcsHelper.GetEntityRef(ref __internalEntity, this); }
    }
    public T GetEntity<T>() where T : class { return EcsHelper.CastEntityTo<T>(Entity); }

    private IEntity __internalEntity;

    public ComponentType GetComponentType() { return ComponentType.PlayAudioOnStartComponent; }
    public void RegisterComponent() { EcsHelper.RegisterComponent(this); }
}
