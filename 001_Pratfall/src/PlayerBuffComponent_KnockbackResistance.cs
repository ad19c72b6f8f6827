/*
 * Temporarily resizes three skeleton bones and keeps the player's hat steady while the effect
 * lasts. On start it records the hat slot's parent, its local transform and its offset from that
 * parent, then moves it under this node. Each physics tick, while `_isReparented` is set, it
 * places the hat at that same offset from the old parent. On end, the bone scales go back to one
 * and the hat is returned to its old parent by a job queued with `WaitFrameJob`.
 */
using Godot;

[GlobalClass]
[ScriptPath("res://scripts/gameplay/components/PlayerBuffComponent_KnockbackResistance.cs")]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class PlayerBuffComponent_KnockbackResistance : PlayerBuffComponentBase,
    IComponent, ILifecycleHandler
{
    [Export]
    public int BoneIdRoot;
    [Export]
    public int BoneIdHead;
    [Export]
    public int BoneIdChest;

    [Export]
    public Vector3 BoneScaleRoot = new(2, 1.5f, 1);
    [Export]
    public Vector3 BoneScaleHead = new(0.5f, 0.75f, 1);
    [Export]
    public Vector3 BoneScaleChest = new(1.5f, 1, 1);

    private Node3D _oldParent;
    private Transform3D _localTransform;
    private bool _isReparented;
    private Transform3D _oldTransform;

    private JobHandle _resetJob;

    #region IComponent & IEntityComponent
    public override void _Ready()
    {
        RegisterNetworkVars(Entity);
    }

    public void OnStart()
    {
        RegisterEvents();
    }

    public void OnDestroy()
    {
        UnregisterEvents();
    }

    protected override void OnEffectStart()
    {
        var sk = Entity.RagdollComponent.Skeleton;
        sk.SetBonePoseScale(BoneIdRoot, BoneScaleRoot);
        sk.SetBonePoseScale(BoneIdHead, BoneScaleHead);
        sk.SetBonePoseScale(BoneIdChest, BoneScaleChest);

        // Without this guard, a second start while the effect is active would record this node as
        // the hat's old parent.
        if (!_isReparented)
        {
            var player = GetEntity<Player>();

			// Cancel reset job if it's waiting
			if (_resetJob.IsInQueue())
			{
				Job.Cancel(ref _resetJob);
				player.HatSlot.Reparent(_oldParent);
				player.HatSlot.Transform = _oldTransform;
			}

			_oldTransform = player.HatSlot.Transform;
            _oldParent = player.HatSlot.GetParentNode3D();
            // This is the hat's pose relative to the old parent, which `_PhysicsProcess` reapplies
            // each tick.
            _localTransform = _oldParent.GlobalTransform.AffineInverse() * player.HatSlot.GlobalTransform;
            player.HatSlot.Reparent(this);
            _isReparented = true;
        }
    }

    protected override void OnEffectEnd()
    {
        var sk = Entity.RagdollComponent.Skeleton;
        sk.SetBonePoseScale(BoneIdRoot, Vector3.One);
        sk.SetBonePoseScale(BoneIdHead, Vector3.One);
        sk.SetBonePoseScale(BoneIdChest, Vector3.One);

        if (_isReparented)
        {
            // Cancelling first means only the newest restore job stays queued.
            Job.Cancel(ref _resetJob);
			_resetJob = WaitFrameJob.Create(_ =>
			{
				var player = GetEntity<Player>();
				player.HatSlot.Reparent(_oldParent);
				player.HatSlot.Transform = _oldTransform;
			}, 1);
			// Clearing this right away stops `_PhysicsProcess` from placing the hat, and lets the
			// next start record a fresh pose.
			_isReparented = false;
        }
    }

    public override void _PhysicsProcess(double delta)
    {
        base._PhysicsProcess(delta);

        if (_isReparented)
        {
            var player = GetEntity<Player>();
            var trans = _oldParent.GlobalTransform * _localTransform;
            // Rebuilding the basis from its rotation drops any scale carried through the old
            // parent's global transform, keeping position and rotation only.
            trans.Basis = new Basis(trans.Basis.GetRotationQuaternion());
            player.HatSlot.GlobalTransform = trans;
        }
    }
    #endregion

    #region ILifecycleHandler
    public override void _Notification(int what) => this.ProcessNotification(what);
    #endregion
}
