/*
 * Drives a Godot AnimationTree for a player body from physics state and gameplay calls. Each
 * frame, _Process turns the rigid body's velocity and head pitch into walk blend, walk speed,
 * lower-body state conditions and arm look-up blends. It also ends a Dance or Sit emote once the
 * player moves, leaves the ground or is unconscious. Public setters for held items, pickaxe
 * swinging, catching and emotes write the arm state-machine conditions, and holding something
 * clears emotes. PlayEmote and PlayThrowItem schedule delayed or gradual tree changes through job
 * handles kept in fields, cancelling the previous handle before storing a new one.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Godot;

[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class PlayerAnimationComponent : Node, IComponent, ILifecycleHandler
{
    /// <summary>
    /// Tree parameter paths, built once as StringName so each per-frame Set avoids a string
    /// conversion. "request" paths take OneShotRequest values, "blend_amount" and "scale" take
    /// floats, and "conditions" paths take bools.
    /// </summary>
    private static readonly StringName ParameterGlobalEmoteSit = "parameters/EmoteSit/request";
    private static readonly StringName ParameterGlobalEmoteSitLoop = "parameters/EmoteSitLoop/blend_amount";
    private static readonly StringName ParameterGlobalEmoteDance = "parameters/EmoteDance/request";
    private static readonly StringName ParameterGlobalEmoteCry = "parameters/EmoteCry/request";
    private static readonly StringName Condition_LowerBody_IsWalking = "parameters/StateMachine_LowerBody/conditions/is_walking";
    private static readonly StringName Condition_LowerBody_Idle = "parameters/StateMachine_LowerBody/conditions/idle";
    private static readonly StringName Condition_LowerBody_IsFalling = "parameters/StateMachine_LowerBody/conditions/is_falling";
    private static readonly StringName Condition_LowerBody_IsJumping = "parameters/StateMachine_LowerBody/conditions/is_jumping";
    private static readonly StringName Condition_LowerBody_IsEmoting = "parameters/StateMachine_LowerBody/conditions/is_emoting";
    private static readonly StringName Parameter_LowerBody_WalkDir = "parameters/StateMachine_LowerBody/Walking/walk_dir/blend_position";
    private static readonly StringName Parameter_LowerBody_WalkSpeed = "parameters/StateMachine_LowerBody/Walking/walk_speed/scale";
    private static readonly StringName Condition_RightArm_Idle = "parameters/StateMachine_Arms/Idle/StateMachine_RightArm/conditions/idle";
    private static readonly StringName Condition_RightArm_IsHolding = "parameters/StateMachine_Arms/Idle/StateMachine_RightArm/conditions/is_holding";
    private static readonly StringName Condition_RightArm_IsThrowing = "parameters/StateMachine_Arms/Idle/StateMachine_RightArm/conditions/is_throwing";
    private static readonly StringName Condition_RightArm_IsHoldingGun = "parameters/StateMachine_Arms/Idle/StateMachine_RightArm/conditions/is_holding_gun";
    private static readonly StringName Parameter_RightArm_LookUp = "parameters/StateMachine_Arms/Idle/StateMachine_RightArm/HoldItem/look_up/blend_position";
    private static readonly StringName Parameter_RightArm_Gun_LookUp = "parameters/StateMachine_Arms/Idle/StateMachine_RightArm/HoldGun/look_up/blend_position";
    private static readonly StringName Condition_LeftArm_Idle = "parameters/StateMachine_Arms/Idle/StateMachine_LeftArm/conditions/idle";
    private static readonly StringName Condition_LeftArm_IsHolding = "parameters/StateMachine_Arms/Idle/StateMachine_LeftArm/conditions/is_holding";
    private static readonly StringName Condition_LeftArm_IsSwinging = "parameters/StateMachine_Arms/Idle/StateMachine_LeftArm/conditions/is_swinging";
    private static readonly StringName Parameter_LeftArm_LookUp_Hold = "parameters/StateMachine_Arms/Idle/StateMachine_LeftArm/HoldPickaxe/look_up/blend_position";
    private static readonly StringName Parameter_LeftArm_LookUp_Swing = "parameters/StateMachine_Arms/Idle/StateMachine_LeftArm/SwingPickaxe/look_up/blend_position";
    private static readonly StringName Parameter_Arms_Idle = "parameters/StateMachine_Arms/conditions/idle";
    private static readonly StringName Parameter_Arms_IsCatching = "parameters/StateMachine_Arms/conditions/is_catching";
    private static readonly StringName Parameter_Arms_IsEmoting = "parameters/StateMachine_Arms/conditions/is_emoting";
    private static readonly StringName Parameter_Arms_LookUp = "parameters/StateMachine_Arms/Catching/look_up/blend_position";
    private static readonly StringName Parameter_Arms_SwingScale = "parameters/StateMachine_Arms/Idle/StateMachine_LeftArm/SwingPickaxe/SwingScale/scale";

    private static readonly StringName Parameter_Arms_Emote_Point = "parameters/StateMachine_Arms/Emote/EmotePoint/blend_amount";
    private static readonly StringName Parameter_Arms_Emote_Think = "parameters/StateMachine_Arms/Emote/EmoteThink/blend_amount";
    private static readonly StringName Parameter_Arms_Emote_Yes = "parameters/StateMachine_Arms/Emote/EmoteYes/blend_amount";
    private static readonly StringName Parameter_Arms_Emote_No = "parameters/StateMachine_Arms/Emote/EmoteNo/blend_amount";
    private static readonly StringName Parameter_Arms_Emote_Rude = "parameters/StateMachine_Arms/Emote/EmoteRude/request";

    [Export]
    public AnimationTree AnimationTree;

    /// <summary>
    /// Speed that maps to a full-strength walk. Local velocity is divided by it for the walk blend
    /// position, and speed by it for the walk speed scale.
    /// </summary>
    [Export]
    public float MaxSpeed = 3.0f;

    /// <summary>
    /// Threshold used in two places with different units: against the normalized walk vector in
    /// _Process, and against the raw speed when choosing Walk or Idle.
    /// </summary>
    [Export]
    public float MinWalkSpeed = 0.1f;

    /// <summary>
    /// Seconds the sit-down one-shot plays before PlayEmote hands over to the looping sit blend.
    /// </summary>
    [Export]
    public float SittingDelay = 1.3f;


    private AnimationState_LowerBody _lowerBodyState;
    /// <summary>
    /// Setting this writes all five lower-body conditions, so a single state is true whenever the
    /// value is one of the five compared states. Writing one condition directly would leave the
    /// others stale.
    /// </summary>
    private AnimationState_LowerBody LowerBodyState
    {
        get
        {
            return _lowerBodyState;
        }
        set
        {
            _lowerBodyState = value;
            AnimationTree.Set(Condition_LowerBody_IsWalking, value == AnimationState_LowerBody.Walk);
            AnimationTree.Set(Condition_LowerBody_Idle, value == AnimationState_LowerBody.Idle);
            AnimationTree.Set(Condition_LowerBody_IsFalling, value == AnimationState_LowerBody.Falling);
            AnimationTree.Set(Condition_LowerBody_IsJumping, value == AnimationState_LowerBody.Jumping);
            AnimationTree.Set(Condition_LowerBody_IsEmoting, value == AnimationState_LowerBody.Emoting);
        }
    }

    private AnimationState_RightArm _rightArmState;
    /// <summary>
    /// Same pattern as LowerBodyState for the right arm: a value outside the four compared states
    /// clears every right-arm condition.
    /// </summary>
    private AnimationState_RightArm RightArmState
    {
        get
        {
            return _rightArmState;
        }
        set
        {
            _rightArmState = value;
            AnimationTree.Set(Condition_RightArm_Idle, value == AnimationState_RightArm.Idle);
            AnimationTree.Set(Condition_RightArm_IsHolding, value == AnimationState_RightArm.IsHolding);
            AnimationTree.Set(Condition_RightArm_IsThrowing, value == AnimationState_RightArm.IsThrowing);
            AnimationTree.Set(Condition_RightArm_IsHoldingGun, value == AnimationState_RightArm.IsHoldingGun);
        }
    }
    /// <summary>
    /// Kept separately because UpdateLeftArmState needs both flags to decide which single left-arm
    /// condition is true.
    /// </summary>
    private bool _isHoldingPickaxeOrHorn;
    private bool _isSwingingPickaxe;
    private JobHandle _throwJob;
    /// <summary>
    /// Last emote passed to PlayEmote. _Process reads it to end Dance or Sit, and PlayEmote reads
    /// it to decide whether to lerp out of the sit loop.
    /// </summary>
    private AnimationStateEmoteType _lastEmoteType;
    /// <summary>
    /// Shared by the delayed switch into the sit loop and the stand-up lerp, so starting either one
    /// cancels the other.
    /// </summary>
    private JobHandle _switchToSittingJob;

    public void OnStart()
    {
        // Activates the tree and sets the arms idle condition, so the arms state machine starts
        // with a true condition before any setter runs.
        AnimationTree.SetActive(true);

        AnimationTree.Set(Parameter_Arms_Idle, true);
    }

    public override void _Process(double delta)
    {
        base._Process(delta);

        var entity = GetEntity<RigidBody3D>();
        // Multiplying by the inverse basis turns world velocity into body-local velocity, so X is
        // sideways and Z is along the facing direction. Walk blending therefore follows the body's
        // facing, not world axes.
        var speedOfPlayer = entity.GlobalBasis.Inverse() * entity.LinearVelocity;
        var meaningfulWalkDir = new Vector2(speedOfPlayer.X, speedOfPlayer.Z) / MaxSpeed;

        // Dead zone. With MaxSpeed 3 and local X 0.2, Z 0.1 the vector is (0.067, 0.033), length
        // about 0.075, below 0.1, so it becomes zero and the walk blend rests at the centre.
        if (meaningfulWalkDir.Length() < MinWalkSpeed)
        {
            meaningfulWalkDir = Vector2.Zero;
        }

        // Only Dance and Sit are cancelled by moving, falling or being unconscious. Other emotes
        // keep playing while walking.
        var isWalking = meaningfulWalkDir.Length() > MinWalkSpeed || !Entity.FirstPersonMovementComponent.IsGrounded || Entity.PlayerUnconsciousComponent.IsUnconscious;
        if (isWalking)
        {
            if (_lastEmoteType == AnimationStateEmoteType.Dance || _lastEmoteType == AnimationStateEmoteType.Sit)
            {
                PlayEmote(AnimationStateEmoteType.None);
            }
        }

        var currentWalkSpeed = speedOfPlayer.Length();
        // Uses the full 3D speed, vertical speed included. At 4.5 with MaxSpeed 3 the ratio 1.5
        // clamps to 1, so the walk scale never exceeds normal speed.
        var currentWalkSpeed_0_1 = Mathf.Clamp(currentWalkSpeed / MaxSpeed, 0, 1);
        AnimationTree.Set(Parameter_LowerBody_WalkSpeed, currentWalkSpeed_0_1);

        AnimationTree.Set(Parameter_LowerBody_WalkDir, meaningfulWalkDir);

        // Runs every frame, so a Jumping state set by PlayJump lasts only until this frame's write
        // replaces it with Falling, Walk or Idle.
        if (!Entity.FirstPersonMovementComponent.IsGrounded)
        {
            LowerBodyState = AnimationState_LowerBody.Falling;
        }
        else
        {
            LowerBodyState = currentWalkSpeed > MinWalkSpeed ? AnimationState_LowerBody.Walk : AnimationState_LowerBody.Idle;
        }

        var yRotation = Entity.FirstPersonMovementComponent.CurrentHeadVerticalRotation;
        // Maps head pitch from the -π/2..π/2 range onto -1..1 for the look-up blends. A pitch of
        // π/4 gives 0.5. Mathf.Remap does not clamp, so pitch outside that range gives values
        // beyond ±1.
        yRotation = Mathf.Remap(yRotation, -Mathf.Pi / 2, Mathf.Pi / 2, -1, 1);
         
        AnimationTree.Set(Parameter_LeftArm_LookUp_Hold, yRotation);
        AnimationTree.Set(Parameter_LeftArm_LookUp_Swing, yRotation);
        AnimationTree.Set(Parameter_RightArm_LookUp, yRotation);
        AnimationTree.Set(Parameter_RightArm_Gun_LookUp, yRotation);
        AnimationTree.Set(Parameter_Arms_LookUp, yRotation);
    }

    public void PlayJump()
    {
        LowerBodyState = AnimationState_LowerBody.Jumping;
    }

    public void PlayThrowItem()
    {
        // Sets the throw condition directly instead of through RightArmState, so the other
        // right-arm conditions keep their values. The job created below sets it back to false
        // after 0.1 seconds.
        AnimationTree.Set(Condition_RightArm_IsThrowing, true);
        // Cancelled before reassignment so the field only ever refers to the latest reset job when
        // throws come in quick succession.
        Job.Cancel(ref _throwJob);
        _throwJob = WaitJob.Create((j) =>
        {
            AnimationTree.Set(Condition_RightArm_IsThrowing, false);
        }, 0.1f);
    }

    private Vector2 GetSpeedOfPlayer()
    {
        var entity = Entity as RigidBody3D;

        var linearVelocity = entity.LinearVelocity;
        linearVelocity.Y = 0;
        return new Vector2(linearVelocity.X, linearVelocity.Z);
    }

    public void SetHoldingItem(Node3D item)
    {
        // An invalid item yields a null interactable, which makes the gun flag false. The item
        // then counts as not held.
        var interactable = item.IsValid() ? (item as IEntity).InteractableComponent : null;
        SetHoldingItem(item.IsValid(), interactable.IsValid() && interactable.IsGun);
    }

    public void SetHoldingItem(bool isHolding, bool isGun)
    {
        if (!isHolding)
        {
            RightArmState = AnimationState_RightArm.Idle;
        }
        else
        {
            // Picking anything up clears arm emotes, but only the arms state machine. Full-body
            // one-shots such as Dance or Sit stay as they are.
            RightArmState = isGun ? AnimationState_RightArm.IsHoldingGun : AnimationState_RightArm.IsHolding;
            ClearEmote();
        }
    }

    public void SetHoldingPickaxeOrHorn(bool isHolding)
    {
        _isHoldingPickaxeOrHorn = isHolding;
        UpdateLeftArmState();

        if (isHolding)
        {
            ClearEmote();
        }
    }

    public void SetSwingingPickaxe(bool isSwinging)
    {
        _isSwingingPickaxe = isSwinging;
        UpdateLeftArmState();
    }

    /// <summary>
    /// Swinging takes priority: when it is true only IsSwinging is set. Holding without swinging
    /// sets IsHolding, and neither sets Idle, so at most one left-arm condition is true.
    /// </summary>
    private void UpdateLeftArmState()
    {
        AnimationTree.Set(Condition_LeftArm_IsSwinging, _isSwingingPickaxe);
        AnimationTree.Set(Condition_LeftArm_IsHolding, _isHoldingPickaxeOrHorn && !_isSwingingPickaxe);
        AnimationTree.Set(Condition_LeftArm_Idle, !_isHoldingPickaxeOrHorn && !_isSwingingPickaxe);

        var scale = 1.0f;
        // The swing speed scale is re-read from game settings on each left-arm update, so a change
        // to the setting applies at the next hold or swing change.
        scale = CustomGameManager.GetGameSettings<bool>(CustomGameSettings.HighSpeedPickaxe) ? CustomGameManager.HighSpeedPickaxeAnimationSpeedScale : 1.0f;

        AnimationTree.Set(Parameter_Arms_SwingScale, scale);
    }

    /// <summary>
    /// Switches the arms state machine between catching and idle, and always drops the emoting
    /// condition.
    /// </summary>
    public void SetCatching(bool isCatching)
    {
        AnimationTree.Set(Parameter_Arms_IsCatching, isCatching);
        AnimationTree.Set(Parameter_Arms_Idle, !isCatching);
        AnimationTree.Set(Parameter_Arms_IsEmoting, false);
    }

    /// <summary>
    /// Resets only the arms state machine to idle. It does not touch _lastEmoteType or the global
    /// Dance, Cry or Sit one-shots.
    /// </summary>
    public void ClearEmote()
    {
        AnimationTree.Set(Parameter_Arms_IsCatching, false);
        AnimationTree.Set(Parameter_Arms_Idle, true);
        AnimationTree.Set(Parameter_Arms_IsEmoting, false);
    }

    public void PlayEmote(AnimationStateEmoteType emote)
    {
        // The previous emote is captured before being overwritten, because the sit branch needs it
        // to choose between a lerp and an instant reset.
        var lastEmoteType = _lastEmoteType;
        _lastEmoteType = emote;

        // Dance and Cry each either fire or fade out. Any other emote, None included, fades out
        // one that is still playing.
        if (emote == AnimationStateEmoteType.Dance)
        {
            AnimationTree.Set(ParameterGlobalEmoteDance, (int)AnimationNodeOneShot.OneShotRequest.Fire);
        }
        else
        {
            AnimationTree.Set(ParameterGlobalEmoteDance, (int)AnimationNodeOneShot.OneShotRequest.FadeOut);
        }

        if (emote == AnimationStateEmoteType.Cry)
        {
            AnimationTree.Set(ParameterGlobalEmoteCry, (int)AnimationNodeOneShot.OneShotRequest.Fire);
        }
        else
        {
            AnimationTree.Set(ParameterGlobalEmoteCry, (int)AnimationNodeOneShot.OneShotRequest.FadeOut);
        }

        if (emote != AnimationStateEmoteType.Sit)
        {
            AnimationTree.Set(ParameterGlobalEmoteSit, (int)AnimationNodeOneShot.OneShotRequest.FadeOut);

            Job.Cancel(ref _switchToSittingJob);
            // Leaving Sit lerps the sit-loop blend from 1 toward 0 over 0.2 seconds as p advances.
            // If the last emote was not Sit, the blend is simply zeroed.
            if (lastEmoteType == AnimationStateEmoteType.Sit)
            {
                _switchToSittingJob = LerpJob.Create((j, p) =>
                {
                    AnimationTree.Set(ParameterGlobalEmoteSitLoop, 1.0f - p);
                }, null, 0.2f);
            }
            else
            {
                AnimationTree.Set(ParameterGlobalEmoteSitLoop, 0);
            }
        }
        else
        {
            // Start emote sitting animation
            Job.Cancel(ref _switchToSittingJob);
            // Entering Sit zeroes the loop blend and fires the sit-down one-shot. After
            // SittingDelay (1.3 s by default) the job aborts the one-shot and sets the loop blend
            // to 1, handing over to the looping pose.
            AnimationTree.Set(ParameterGlobalEmoteSitLoop, 0);
            _switchToSittingJob = WaitJob.Create((j) =>
            {
                AnimationTree.Set(ParameterGlobalEmoteSit, (int)AnimationNodeOneShot.OneShotRequest.Abort);
                AnimationTree.Set(ParameterGlobalEmoteSitLoop, 1);
            }, SittingDelay);

            AnimationTree.Set(ParameterGlobalEmoteSit, (int)AnimationNodeOneShot.OneShotRequest.Fire);
        }

        // Any emote but None switches the arms state machine to emoting. That includes Dance, Sit
        // and Cry, whose arm blends below all stay at 0.
        var isEmoting = emote != AnimationStateEmoteType.None;
        AnimationTree.Set(Parameter_Arms_IsCatching, false);
        AnimationTree.Set(Parameter_Arms_Idle, !isEmoting);
        AnimationTree.Set(Parameter_Arms_IsEmoting, isEmoting);

        if (isEmoting)
        {
            // One-hot blend amounts select a single arm emote. Rude is a one-shot, so it fires for
            // Rude and is aborted for every other emote.
            AnimationTree.Set(Parameter_Arms_Emote_Point, emote == AnimationStateEmoteType.Point ? 1 : 0);
            AnimationTree.Set(Parameter_Arms_Emote_Think, emote == AnimationStateEmoteType.Think ? 1 : 0);
            AnimationTree.Set(Parameter_Arms_Emote_Yes, emote == AnimationStateEmoteType.Yes ? 1 : 0);
            AnimationTree.Set(Parameter_Arms_Emote_No, emote == AnimationStateEmoteType.No ? 1 : 0);
            AnimationTree.Set(Parameter_Arms_Emote_Rude, emote == AnimationStateEmoteType.Rude ? (int)AnimationNodeOneShot.OneShotRequest.Fire : (int)AnimationNodeOneShot.OneShotRequest.Abort);
        }
    }

    public void PlayInteractOneShot()
    {
    }

    public void PlayDigOneShot()
    {
    }

    public void PlayMeleeLeftOneShot()
    {
    }

    public void PlayMeleeRightOneShot()
    {
    }

    public void PlayPickupOneShot()
    {
    }

    public void SetSitting(bool sitting)
    {
    }

    public void PlayEmoteAnimationOneShot(string emoteAnimation)
    {
    }
}
