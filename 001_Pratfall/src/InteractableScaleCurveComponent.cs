/*
 * Plays a scale animation on a target node when one interactable activation fires, and stops it
 * when another fires. OnReady replaces both exported strategies with instantiated ones bound to
 * callbacks, and OnDestroy cleans them up. A start plays the sound at the target, then runs a lerp
 * job over Duration that passes its progress to ApplyScale. ApplyScale samples the curves at that
 * progress. A cancel stops the job and, if ResetScaleOnCancel is set, applies the scale sampled at
 * progress 0.
 */
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class InteractableScaleCurveComponent : Node, IComponent
{
    [ExportCategory("Mappings")]
    [Export] public InteractableComponent InteractableComponent;
    [Export] public Node3D TargetNode3D;
    [Export] public Curve ScaleCurveX;
    [Export] public Curve ScaleCurveY;
    [Export] public Curve ScaleCurveZ;
    [Export] public float Duration = 1.0f;
    [Export] public AudioClip Sound;
    [Export] public bool ResetScaleOnCancel;
    
    [ExportCategory("Settings")]
    [Export] public ActivationStrategy StartScaleActivation;
    [Export] public ActivationStrategy CancelScaleActivation;

    JobHandle _job;

    public void OnReady()
    {
        StartScaleActivation = StartScaleActivation.Instantiate(Entity, InteractableComponent,
            (entity, activation) => { StartAnimation(); });

        CancelScaleActivation = CancelScaleActivation.Instantiate(Entity, InteractableComponent,
            (entity, activation) =>
            {
                Job.Cancel(ref _job);
                if (ResetScaleOnCancel)
                {
                    // Progress 0 is the start of the curves, so this applies their first sampled
                    // value, not whatever scale the node had before the animation.
                    ApplyScale(0.0f);
                }
            });
    }

    public void OnDestroy()
    {
        StartScaleActivation.CleanupIfNotNull();
        CancelScaleActivation.CleanupIfNotNull();
    }

    void StartAnimation()
    {
        // While the current lerp job handle is still valid, a new start activation is ignored
        // instead of restarting.
        if (_job.IsValid())
        {
            return;
        }

        if (TargetNode3D.IsValid())
        {
            Sound.Play(TargetNode3D.GlobalPosition);
        }
        
        _job = LerpJob.Create((handle, progress) =>
        {
            if (TargetNode3D.IsValid())
            {
                ApplyScale(progress);
            }
        },
        static (handle) => {}, Duration);
    }

    void ApplyScale(float p)
    {
        //Make sure scale is never completely 0
        Vector3 scale = new Vector3(ScaleCurveX.Sample(p),
            ScaleCurveY.IsValid() ? ScaleCurveY.Sample(p) : ScaleCurveX.Sample(p),
            ScaleCurveZ.IsValid() ? ScaleCurveZ.Sample(p) : ScaleCurveX.Sample(p));
        // Y and Z fall back to the X curve when their own curve is not set; each axis is then
        // clamped to at least 0.00001, so a curve at or below zero never collapses the node.
        scale.X = Mathf.Max(0.00001f, scale.X);
        scale.Y = Mathf.Max(0.00001f, scale.Y);
        scale.Z = Mathf.Max(0.00001f, scale.Z);
        
        // A non-finite sample, such as NaN, leaves the node's previous scale unchanged.
        if (scale.IsFinite())
        {
            TargetNode3D.Scale = scale;
        }
    }
}
