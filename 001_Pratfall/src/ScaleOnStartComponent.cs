/*
 * Animates a target node's scale once, when the node becomes ready. StartAnimation starts a
 * LerpJob that lasts Duration. On each tick, ApplyScale samples the three curves at the job's
 * progress and writes the result to TargetNode3D.
 */
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class ScaleOnStartComponent : Node, IComponent
{
    [Export] public Node3D TargetNode3D;

    [Export]
    [ExportCategory("Settings")]
    public Curve ScaleCurveX;

    [Export]
    public Curve ScaleCurveY;

    [Export]
    public Curve ScaleCurveZ;

    [Export] public float Duration = 1f;

    private JobHandle _job;

    public override void _Ready()
    {
        StartAnimation();
    }

    private void StartAnimation()
    {
        // A job that is still valid is not restarted, so a second call does not run two animations
        // at once.
        if (_job.IsValid()) return;

        _job = LerpJob.Create(
            (j, p) =>
            {
                // Checks that both this component and the target are still valid, because either
                // may be gone before the job finishes.
                if (this.IsValid() && TargetNode3D.IsValid())
                {
                    ApplyScale(p);
                }
            },
            _ => { },
            Duration
        );
    }

    private void ApplyScale(float p)
    {
        // Y and Z fall back to the X curve when their own curves are unset, so one X curve alone
        // gives uniform scaling.
        var scale = new Vector3
        {
            X = ScaleCurveX.Sample(p),
            Y = ScaleCurveY.IsValid() ? ScaleCurveY.Sample(p) : ScaleCurveX.Sample(p),
            Z = ScaleCurveZ.IsValid() ? ScaleCurveZ.Sample(p) : ScaleCurveX.Sample(p)
        };

        // Each axis is clamped to at least 1e-5. For example, a curve value of 0 or -0.5 becomes
        // 0.00001, which keeps the scale positive and above zero.
        scale.X = Mathf.Max(1e-5f, scale.X);
        scale.Y = Mathf.Max(1e-5f, scale.Y);
        scale.Z = Mathf.Max(1e-5f, scale.Z);

        // Skips the write when any component is NaN or infinite, so the node keeps its last scale.
        if (scale.IsFinite())
        {
            TargetNode3D.Scale = scale;
        }
    }

    #region Interface methods

    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);

    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
    public ComponentType GetComponentType() => ComponentType.ScaleOnStartComponent;

    public void RegisterComponent() => EcsHelper.RegisterComponent(this);

    private IEntity __internalEntity;
    #endregion
}
