/*
 * Drives first-person movement, looking and jumping for a networked rigid-body player. Each
 * physics tick it refreshes the grounded state from the floor raycast, reads input on the
 * authoritative peer, turns it into a camera-relative force shaped by ground material, slope and
 * speed caps, and then places the head from the synced look angles. Look angles, input, sitting
 * and ground material live in network variables, so remote peers read the synced values instead of
 * local input. Jumps, dig-outs and knockbacks travel as network events that other peers replay.
 * _Ready registers the variables and gives the body its own physics material, and OnStart then
 * caches the head offset and collision settings.
 */
using Godot;

[RequireComponent<PlayerAnimationComponent>]
[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class FirstPersonMovementComponent : Node, IComponent, ILifecycleHandler
{
    /// <summary>
    /// Serves two roles: it scales per-tick movement forces up to usable magnitudes, and in
    /// HasCayoteTime it converts CayoteTime from seconds to the millisecond ticks of
    /// Time.GetTicksMsec.
    /// </summary>
    private const float PhysicsMultiplierScale = 1000f;

    [ExportGroup("Mappings")]
    [Export] public RayCast3D FloorCast;
    [Export] public Node3D Head;
    [Export] public Camera3D Camera;
    [Export] public Node3D HeadBone;
    [Export] public Node3D HeadRotationBone;

    [ExportGroup("Settings")]
    [Export] public float BaseSpeed;
    [Export] public float SprintSpeed;
    [Export] public float MaxMoveSpeed;
    [Export] public float MaxSprintSpeed;
    [Export] public float MouseSensitivity;
    [Export] public float ControllerLookSensitivity;
    [Export] public float JumpVelocity;
    [Export] public float BodyRotationMinAngle;
    [Export] public float BodyRotationSpeed;
    [Export] public float LinearDampingUnderWater;
    [Export] public float LinearDampingAboveWater;
    /// <summary>
    /// Measured in seconds, for example 0.2 gives a 200 ms window after leaving the ground during
    /// which a jump still counts.
    /// </summary>
    [Export] public float CayoteTime;
    [Export] public float StandupLerpDuration;
    [Export] public Curve MovementCurve;
    [Export] public float SlopeFrictionMultiplier;
    [Export] public float MovementFriction;
    [Export] public float InputDisabledFriction;
    [Export] public float AirControlMultiplier;
    [Export] public float NoMovementInputDrag;
    [Export] public float PickaxeDrag;
    /// <summary>
    /// Written only on the authoritative peer inside HandleGravityMovement.
    /// </summary>
    public bool IsSprinting;
    public MaterialConfig CurrentGroundMaterial;
    public float AddedSpeed;
    public bool AutoWalk;
    /// <summary>
    /// Called with true when the jump was taken inside the coyote window, on the jumping peer and
    /// on replays of its jump event.
    /// </summary>
    public System.Action<bool> OnJump;
    /// <summary>
    /// Optional; when set and returning true, a jump is allowed while airborne and outside the
    /// coyote window.
    /// </summary>
    public System.Func<bool> CanDoubleJump;

    // State
    private readonly NetworkVarBool _isSitting;
    /// <summary>
    /// Pitch in radians, kept within about ±π/2 by ApplyLookDelta; applied to HeadRotationBone on
    /// every peer.
    /// </summary>
    private readonly NetworkVarFloat _headVerticalRotation;
    /// <summary>
    /// Yaw in radians, written onto the rigid body's Y rotation by the authoritative peer.
    /// </summary>
    private readonly NetworkVarFloat _horizontalRotation;
    private readonly NetworkVarBool _hasMovementInput;
    private readonly NetworkVarVector3 _movementInput;
    /// <summary>
    /// Together with _hasGroundMaterial, lets remote peers reuse the authority's ground raycast
    /// result instead of sampling the voxel field themselves.
    /// </summary>
    private readonly NetworkVarByte _groundMaterialId;
    private readonly NetworkVarBool _hasGroundMaterial;
    private float _gravity;
    private float _speed;
    private uint _initialCollisionMask;
    private uint _initialCollisionLayer;
    private bool _sprintToggle;
    private bool _isGrounded;
    /// <summary>
    /// Millisecond tick of the last frame the floor cast hit; Jump sets it to 0 so the coyote
    /// window closes right away.
    /// </summary>
    private ulong _lastOnGroundTime;
    /// <summary>
    /// Seconds since the last jump, counted only up to about 10; Jump sets it to -CayoteTime.
    /// </summary>
    private float _timeSinceLastJump;
    private Vector3 _groundNormal;
    private Vector3 _lastPosition;
    private float _currentGroundFriction;
    private Vector3 _localHeadOffset;
    /// <summary>
    /// Reset to 0 while rotation input is off and counted up again afterwards, driving the head's
    /// blend back to the look rotation.
    /// </summary>
    private float _timeSinceLastUnconscious;

    private float _movementInputDuration;
    private PhysicsMaterial _physicsMaterial;
    /// <summary>
    /// Millisecond tick of the last automatic dig-out, used to allow at most one every 1000 ms.
    /// </summary>
    private ulong _timeOfLastPlayerDigOut;
    private FreeFlyCamera _freeFlyCamera;

    public bool ProcessMovementInput { get; set; }
    public bool ProcessRotationInput { get; set; }
    public bool IsGrounded => _isGrounded;
    public Vector3 GroundNormal => _groundNormal;
    public Vector3 CurrentMovementInput => _movementInput.Value;
    public float CurrentHeadVerticalRotation => _headVerticalRotation.Value;
    public float TimeSinceLastJump => _timeSinceLastJump;
    public PhysicsMaterial PhysicsMaterial => _physicsMaterial;

    public void SetRotation(Vector2 rotation)
    {
        // X holds pitch and Y holds yaw, both in radians.
        _headVerticalRotation.Value = rotation.X;
        _horizontalRotation.Value = rotation.Y;
    }

    public void ResetRotation(Vector3 globalRotation)
    {
        // Only the authoritative peer writes the rotation; elsewhere the synced values are left
        // alone.
        if (!Entity.NetworkComponent.HasAuthority())
            return;

        // Pitch is levelled while the yaw of the given rotation is kept.
        _headVerticalRotation.Value = 0;
        _horizontalRotation.Value = globalRotation.Y;
    }

    public override void _Ready()
    {
        base._Ready();
        // Flags, movement input and ground material are sent reliably; the two rotation angles,
        // which change nearly every frame, are sent unreliably.
        Entity.NetworkComponent.RegisterVar(_isSitting, NetworkMessageSendOption.Reliable);
        Entity.NetworkComponent.RegisterVar(_hasMovementInput, NetworkMessageSendOption.Reliable);
        Entity.NetworkComponent.RegisterVar(_headVerticalRotation, NetworkMessageSendOption.Unreliable);
        Entity.NetworkComponent.RegisterVar(_horizontalRotation, NetworkMessageSendOption.Unreliable);
        Entity.NetworkComponent.RegisterVar(_movementInput, NetworkMessageSendOption.Reliable);
        Entity.NetworkComponent.RegisterVar(_groundMaterialId, NetworkMessageSendOption.Reliable);
        Entity.NetworkComponent.RegisterVar(_hasGroundMaterial, NetworkMessageSendOption.Reliable);
        Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;

        // Runs on every peer when the synced sitting flag changes, freezing the body while seated
        // and thawing it on standing up.
        _isSitting.OnValueChanged += (value) =>
        {
            var node = GetEntity<RigidBody3D>();
            node.Freeze = value;
            Entity.PlayerAnimationComponent.SetSitting(value);
        };

        var node3d = GetEntity<RigidBody3D>();
        // Duplicating the override lets the per-tick friction changes below affect only this body
        // rather than every body sharing the resource; the body needs a physics material override
        // assigned for this cast.
        _physicsMaterial = (PhysicsMaterial)node3d.GetPhysicsMaterialOverride().Duplicate(false);
        node3d.SetPhysicsMaterialOverride(_physicsMaterial);
    }

    private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        // A received jump runs Jump locally; on a non-authoritative peer that only plays the
        // animation and raises OnJump.
        if (eventId == Constants.EventIdJump)
        {
            Jump();
        }

        if (eventId == Constants.EventIdDigPlayerFree)
        {
            var position = eventData.GetEvent<NetworkEvent<Vector3>>().Value;
            DigPlayerFree(position);
        }

        // Only the authoritative peer applies knockback, so a request sent by KnockbackPlayer from
        // another peer ends up here.
        if (eventId == Constants.EventIdKnockbackPlayer && Entity.NetworkComponent.HasAuthority())
        {
            var position = eventData.GetEvent<NetworkEvent<Vector3>>().Value;
            this.KnockbackPlayer(position);
        }
    }

    public void OnStart()
    {
        var node3d = GetEntity<RigidBody3D>();
        // The offset is taken in world space at start and later rotated by the synced yaw to place
        // the head each tick.
        _localHeadOffset = Head.GlobalPosition - node3d.GlobalPosition;
        _initialCollisionLayer = node3d.CollisionLayer;
        _initialCollisionMask = node3d.CollisionMask;
        _speed = BaseSpeed;
    }

    public void OnDestroy()
    {
        Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
    }

    #region Debug

    [DebugAction("Player")]
    [DebugConsoleCommand]
    public void AddKnockback(float power = 10)
    {
        var node3d = GetEntity<RigidBody3DEntity>();
        // Y is drawn from 0 to 1, so the random push never points downward.
        var randomDirection = new Vector3(
            (float)GD.RandRange(-1.0, 1.0),
            (float)GD.RandRange(0.0, 1.0),
            (float)GD.RandRange(-1.0, 1.0)
        ).Normalized();
        node3d.ApplyCentralImpulseSafe(randomDirection * power);
        // The player is also made unconscious for 3 (units as defined by SetUnconsciousFor).
        node3d.PlayerUnconsciousComponent.SetUnconsciousFor(3);
    }

    #endregion

    public void RotateLookRotation(Basis basis)
    {
        // Atan2 of the basis Z axis's X and Z parts gives its yaw; for Z = (1, 0, 0) that is π/2,
        // and for an identity basis it is 0, so the yaw is unchanged.
        float dot = basis.Z.X;
        float dot2 = basis.Z.Z;
        float rot = Mathf.Atan2(dot, dot2);

        _horizontalRotation.Value += rot;
    }

    public void SetVerticalRotation(float verticalRotation)
    {
        _headVerticalRotation.Value = verticalRotation;
    }

    /// <summary> Changes the player to specator mode. The player is unable to play the game / move in this mode. </summary>
    [DebugAction("Player")]
    public void SpawnFreeFlyCamera()
    {
        // The spawned camera disables both movement and look input on this player until it is
        // destroyed.
        _freeFlyCamera = Network.ComponentManager.SpawnNetworkPrefab(DebugMappingManager.Instance.FreeFlyCameraPrefab).RootNode as FreeFlyCamera;

        _freeFlyCamera.GlobalPosition = GetEntity<RigidBody3DEntity>().GlobalPosition + Vector3.Up * 1.5f;
        // Pitch is copied from the player camera, and the yaw gets 180 degrees added.
        _freeFlyCamera.CurrentRotation = new Vector2(Camera.GlobalRotationDegrees.X, Camera.GlobalRotationDegrees.Y + 180);
        ProcessMovementInput = false;
        ProcessRotationInput = false;

        _freeFlyCamera.OnDestroyed += () =>
        {
            ProcessMovementInput = true;
            ProcessRotationInput = true;
        };
    }

    public override void _PhysicsProcess(double delta)
    {
        // Runs before anything else so that grounding, friction and jump checks this tick see
        // fresh floor data.
        CheckOnFloor();

        // The free-fly toggle key works only while a debugger is attached and no free-fly camera
        // exists yet.
        if (Entity.NetworkComponent.HasAuthority() && System.Diagnostics.Debugger.IsAttached)
        {
            if (!_freeFlyCamera.IsValid() && Input.IsActionJustPressed(InputActions.DebugToggleFreeflycam))
            {
                SpawnFreeFlyCamera();
            }
        }

        var physicsEntity = GetEntity<RigidBody3D>();

        if (Entity.NetworkComponent.HasAuthority())
        {
            // If we are in the hub and fell, move us up
            if (WorldEntity.Instance.IsValid() &&
                WorldEntity.Instance.IsHub &&
                physicsEntity.GlobalPosition.Y < 0.1f)
            {
                // Falling below Y 0.1 in the hub lifts the body to Y 3 while keeping its X and Z.
                physicsEntity.GlobalPosition = new Vector3(physicsEntity.GlobalPosition.X, 3.0f, physicsEntity.GlobalPosition.Z);
            }

            _hasMovementInput.Value = HasMovementInput();
        }

        var inputDir = Vector2.Zero;
        // Input is read only on the authority, when the game is not behind a loading screen or
        // visible cursor, and while look input is enabled; otherwise inputDir stays zero, but
        // HandleGravityMovement still runs for friction, damping and the buried check.
        if (Entity.NetworkComponent.HasAuthority() &&
            IsAllowedToMove() &&
            ProcessRotationInput)
        {
            // GetVector gives X from left/right and Y from backward/forward, so positive Y means
            // forward.
            inputDir = Input.GetVector(InputActions.MoveLeft, InputActions.MoveRight, InputActions.MoveBackward, InputActions.MoveForward);
            if (AutoWalk)
            {
                // AutoWalk forces full forward input regardless of the keys.
                inputDir.Y = 1f;
            }
            ProcessLookInput(delta);
        }
        HandleGravityMovement(delta, inputDir);

        if (Entity.NetworkComponent.HasAuthority())
        {
            // Sync the current rotation.
            physicsEntity.GlobalRotation = new Vector3(physicsEntity.GlobalRotation.X, _horizontalRotation, physicsEntity.GlobalRotation.Z);
        }

        // Applied on every peer, so remote players also show the synced head pitch.
        HeadRotationBone.Rotation = new Vector3(_headVerticalRotation.Value, 0f, 0f);

        if (ProcessRotationInput)
        {
            // Interpolate head rotation from player body to clientside rotation
            if (_timeSinceLastUnconscious < 0.5f)
            {
                _timeSinceLastUnconscious += (float)delta;
            }

            // For example, with StandupLerpDuration 0.25, after 0.1 s lerpT is 0.4, so the head
            // moves 40% of the way toward the target this frame.
            var lerpT = Mathf.Clamp(_timeSinceLastUnconscious / StandupLerpDuration, 0f, 1f);

            // Both bases are orthonormalized because Slerp works on pure rotations, and scale or
            // skew would distort the blend.
            var bone = Basis.FromEuler(new Vector3(_headVerticalRotation, _horizontalRotation, 0f)).Orthonormalized();
            var head = Head.GlobalBasis.Orthonormalized();
            var localBone = head.Slerp(bone, lerpT);

            var euler = localBone.GetEuler();

            // Non-finite angles are skipped so that a NaN never reaches the head transform.
            if (euler.IsFinite())
            {
                Head.GlobalRotation = localBone.GetEuler();
            }

            // Interpolate head position

            var headLocal = physicsEntity.GlobalPosition + Basis.FromEuler(new Vector3(0f, _horizontalRotation, 0f)) * _localHeadOffset;
            var newHeadLocal = Head.GlobalPosition.Lerp(headLocal, lerpT);

            if (newHeadLocal.IsFinite())
            {
                Head.GlobalPosition = newHeadLocal;
            }
        }
        else
        {
            // While look input is off, as when SpawnFreeFlyCamera has disabled it, the head
            // follows the animated head bone and the blend counter restarts for when control
            // returns.
            _timeSinceLastUnconscious = 0;
            // Interpolating the head to the head bone
            var newPosition = Head.GlobalPosition.Lerp(HeadBone.GlobalPosition, (float)delta * 2f);
            if (newPosition.IsFinite())
            {
                Head.GlobalPosition = newPosition;
            }

            // Interpolating the head rotation to the head bone
            var boneGlobalBasis = HeadBone.GlobalTransform.Basis;
            var currentHeadGlobalBasis = Head.GlobalBasis;
            var lerp = (float)delta * 2f;

            var boneBasis = boneGlobalBasis.Orthonormalized();
            var headBasis = currentHeadGlobalBasis.Orthonormalized();

            var headEuler = headBasis.GetEuler();
            var boneEuler = boneBasis.GetEuler();

            var newRot = float.Lerp(1f, 1f, lerp);

            // LerpAngle follows the shortest arc, so angles that wrap around ±π do not spin the
            // long way.
            var newRotationBasis = new Vector3(
                Mathf.LerpAngle(headEuler.X, boneEuler.X, lerp),
                Mathf.LerpAngle(headEuler.Y, boneEuler.Y, lerp),
                Mathf.LerpAngle(headEuler.Z, boneEuler.Z, lerp * newRot)
            );

            if (newRotationBasis.IsFinite())
            {
                Head.GlobalRotation = newRotationBasis;
            }
        }
    }

    private static bool IsAllowedToMove() => !LoadingScreenManager.Instance.IsVisible && !InputManager.IsCursorVisible;

    public bool HasMovementInput()
    {
        if (!Entity.NetworkComponent.HasAuthority())
        {
            // Remote peers cannot read this player's input, so they report the synced flag.
            return _hasMovementInput;
        }

        var inputDir = Input.GetVector(InputActions.MoveLeft, InputActions.MoveRight, InputActions.MoveBackward, InputActions.MoveForward);
        // A squared length of 0.01 means any stick tilt below 0.1 counts as no input.
        return AutoWalk || inputDir.LengthSquared() > 0.01f;
    }

    public override void _Input(InputEvent @event)
    {
        if (!Entity.NetworkComponent.HasAuthority() || !IsAllowedToMove())
        {
            return;
        }

        // Adjust camera rotation
        if (@event is InputEventMouseMotion mouseEvent && ProcessRotationInput)
        {
            // ScreenRelative pixels are scaled by the component's sensitivity and the user's
            // setting but not by delta, because mouse motion already arrives per event.
            var delta = mouseEvent.ScreenRelative * MouseSensitivity * SettingsManager.Current.Input.MouseSensitivity;
            if (SettingsManager.Current.Input.InvertXAxis)
            {
                delta.X *= -1;
            }

            if (SettingsManager.Current.Input.InvertYAxis)
            {
                delta.Y *= -1;
            }

            ApplyLookDelta(delta);
        }
    }

    /// <summary>
    /// Only the authority acts: sitting snaps the body to the seat transform, and standing up
    /// levels the X rotation.
    /// </summary>
    public void SetSitting(Node3D snapTransform, bool sitting)
    {
        var node3d = GetEntity<RigidBody3D>();
        if (Entity.NetworkComponent.HasAuthority())
        {
            if (sitting)
            {
                node3d.GlobalPosition = snapTransform.GlobalPosition;
                node3d.GlobalRotation = snapTransform.GlobalRotation;
            }
            else
            {
                // Ensure the sitting player isnt rotated when standing up
                node3d.GlobalRotationDegrees = new Vector3(0, node3d.GlobalRotationDegrees.Y, node3d.GlobalRotationDegrees.Z);
            }

            // The flag is set one frame later, so the snapped transform is written before the
            // change handler freezes the body.
            WaitFrameJob.Create((j) =>
            {
                _isSitting.Value = sitting;
            }, 1);
        }
    }

    private void ProcessLookInput(double delta)
    {
        // Look up is the negative side and look down the positive side of Y, matching the mouse,
        // where a positive Y delta tilts down.
        var lookDirection = Input.GetVector(InputActions.LookLeft, InputActions.LookRight, InputActions.LookUp, InputActions.LookDown);

        if (SettingsManager.Current.Input.InvertXAxis)
        {
            lookDirection.X *= -1;
        }

        if (SettingsManager.Current.Input.InvertYAxis)
        {
            lookDirection.Y *= -1;
        }

        // A squared length above 0.0001 means the stick must be tilted past 0.01.
        if (lookDirection.LengthSquared() > 0.0001f)
        {
            // Stick input is a rate, so it is multiplied by delta to turn it into an angle for
            // this frame.
            var appliedDelta = lookDirection * ControllerLookSensitivity * (float)delta * SettingsManager.Current.Input.GamepadCameraSensitivity;
            ApplyLookDelta(appliedDelta);
        }
    }

    public void KnockbackPlayer(Vector3 power)
    {
        if (Entity.NetworkComponent.HasAuthority())
        {
            var node = GetEntity<Player>();
            node.ApplyImpulseSafe(power);
        }
        else
        {
            // Non-authoritative peers ask the owner to apply the impulse through a reliable event,
            // which OnNetworkEventReceived handles.
            Entity.NetworkComponent.SendEvent(
                Constants.EventIdKnockbackPlayer,
                new NetworkEvent<Vector3>(power),
                NetworkMessageSendOption.Reliable
            );
        }
    }

    private void ApplyLookDelta(Vector2 delta)
    {
        _horizontalRotation.Value -= delta.X;
        // Pitch is held 0.01 rad short of straight up or down.
        _headVerticalRotation.Value = Mathf.Clamp(_headVerticalRotation.Value + delta.Y, -Mathf.Pi / 2 + 0.01f, Mathf.Pi / 2 - 0.01f);
    }

    private void CheckForBuriedWhenDead()
    {
        if (!ProceduralCaveComponent.Instance.IsValid())
        {
            return;
        }

        if (ProceduralCaveComponent.Instance.VoxelField == null)
        {
            return;
        }

        byte materialId = (byte)0;

        var physicsEntity = GetEntity<RigidBody3D>();
        ProceduralCaveComponent.Instance.VoxelField.RaycastMaterialId(
                physicsEntity.GlobalPosition + Vector3.Up * 0.05f,
                Vector3.Down * 0.1f,
                out materialId,
                out _,
                out var _
            );

        // Samples the field at half the player's height; a negative density there is treated as
        // the player being inside solid terrain.
        var colPos = physicsEntity.GlobalPosition + Vector3.Up * (Entity as Player).PlayerHeight * 0.5f;

        var voxelSample = ProceduralCaveComponent.Instance.VoxelField.SampleField(colPos.X, colPos.Y, colPos.Z);
        // While airborne and embedded outside a loading chunk, the body is stopped; a dig-out
        // follows only when the chunk exists and is settled, and at most once per second.
        if (!_isGrounded && voxelSample.density < 0 && !Entity.ChunkPhysicsObjectComponent.IsCurrentlyWaitingForLoad)
        {
            physicsEntity.LinearVelocity = Vector3.Zero;
            physicsEntity.AngularVelocity = Vector3.Zero;

            var chunk = ProceduralCaveComponent.Instance.VoxelField.GetChunkAtWorldPosition(colPos);
            if (chunk != null && !chunk.IsDirtyOrWaiting && (Time.GetTicksMsec() - _timeOfLastPlayerDigOut) > 1000)
            {
                _timeOfLastPlayerDigOut = Time.GetTicksMsec();
                DigPlayerFree(colPos);
            }

            return;
        }
    }

    private void HandleGravityMovement(double delta, Vector2 inputDir)
    {
        var physicsEntity = GetEntity<RigidBody3D>();

        // Growth stops after 10 s, which is far beyond any coyote window.
        if (_timeSinceLastJump < 10f)
        {
            _timeSinceLastJump += (float)delta;
        }

        if (Entity.NetworkComponent.HasAuthority() &&
            Entity.PlayerUnconsciousComponent.IsValid() &&
            Entity.PlayerUnconsciousComponent.IsUnconscious)
        {
            // Unconscious bodies only get the buried check here; regular movement below still runs
            // when ProcessMovementInput is set.
            CheckForBuriedWhenDead();
        }

        if (!ProcessMovementInput)
        {
            // With movement disabled, sprint toggle and input ramp reset, the synced input is
            // cleared on the authority, and a fixed friction is used.
            _sprintToggle = false;
            _movementInputDuration = 0f;

            if (Entity.NetworkComponent.HasAuthority())
            {
                _movementInput.Value = Vector3.Zero;
            }

            _physicsMaterial.Friction = InputDisabledFriction;
            return;
        }

        // Defaults of 1 leave friction and force unchanged when no ground material is found.
        float baseMovementFriction = 1f;
        float baseMovementMultiplier = 1f;
        var hasHitgroundMaterial = false;
        byte materialId = (byte)0;

        if (!Entity.NetworkComponent.HasAuthority())
        {
            hasHitgroundMaterial = _hasGroundMaterial.Value;
            materialId = _groundMaterialId.Value;
        }
        else if (ProceduralCaveComponent.Instance.IsValid() && ProceduralCaveComponent.Instance.VoxelField != null)
        {
            // Casts 0.1 downward from 0.05 above the feet, and the result is shared through the
            // synced vars for remote peers.
            hasHitgroundMaterial = ProceduralCaveComponent.Instance.VoxelField.RaycastMaterialId(
                physicsEntity.GlobalPosition + Vector3.Up * 0.05f,
                Vector3.Down * 0.1f,
                out materialId,
                out _,
                out var _
            );
            _hasGroundMaterial.Value = hasHitgroundMaterial;
            _groundMaterialId.Value = materialId;

            var colPos = physicsEntity.GlobalPosition + Vector3.Up * (Entity as Player).PlayerHeight * 0.5f;

            var voxelSample = ProceduralCaveComponent.Instance.VoxelField.SampleField(colPos.X, colPos.Y, colPos.Z);
            // Same embedded-in-terrain handling as CheckForBuriedWhenDead, applied here while
            // conscious.
            if (!_isGrounded && voxelSample.density < 0 && !Entity.ChunkPhysicsObjectComponent.IsCurrentlyWaitingForLoad)
            {
                physicsEntity.LinearVelocity = Vector3.Zero;
                physicsEntity.AngularVelocity = Vector3.Zero;

                var chunk = ProceduralCaveComponent.Instance.VoxelField.GetChunkAtWorldPosition(colPos);
                if (chunk != null && !chunk.IsDirtyOrWaiting && (Time.GetTicksMsec() - _timeOfLastPlayerDigOut) > 1000)
                {
                    _timeOfLastPlayerDigOut = Time.GetTicksMsec();
                    DigPlayerFree(colPos);
                }
            }
        }

        if (_isGrounded)
        {
            if (ProceduralCaveComponent.Instance.IsValid())
            {
                MaterialConfig material = null;
                if (hasHitgroundMaterial)
                {
                    material = ProceduralCaveComponent.Instance.GetMaterialForId(materialId);
                }

                // Set to null when the raycast found no material.
                CurrentGroundMaterial = material;
                if (hasHitgroundMaterial)
                {
                    baseMovementFriction = material.Friction;
                    baseMovementMultiplier = material.MovementMultiplier;
                }
            }

            // Friction scales with how flat the ground is: with a 30° slope the dot is about
            // 0.866; times a multiplier of 1.5 that clamps to 1, and with material friction 0.8
            // the result is 0.8.
            _physicsMaterial.Friction = Mathf.Clamp(_groundNormal.Dot(Vector3.Up) * SlopeFrictionMultiplier, 0f, 1f) * baseMovementFriction;
            if (_hasMovementInput)
            {
                // While moving, friction is capped at MovementFriction so the ground does not hold
                // the player back.
                _physicsMaterial.Friction = Mathf.Min(MovementFriction, _physicsMaterial.Friction);
            }
            else
            {
                // With no input the player slows through horizontal damping scaled by the
                // material.
                DampLinearMovement(delta, baseMovementFriction * NoMovementInputDrag);
            }

            if (Entity.PlayerPickaxeComponent.IsSwingingPickaxe)
            {
                DampLinearMovement(delta, baseMovementFriction * PickaxeDrag);
            }
        }
        else
        {
            // No friction in the air, so wall contact does not slow a fall or a jump.
            _physicsMaterial.Friction = 0f;
        }

        if (Entity.NetworkComponent.HasAuthority() && Camera.IsValid())
        {
            var maxSpeed = MaxMoveSpeed;
            if (HasMovementInput())
            {
                _movementInputDuration += (float)delta;
            }
            else
            {
                _movementInputDuration = 0f;
            }

            // The toggle flips on each press, and either holding Sprint or the toggle enables
            // sprint speed.
            if (Input.IsActionJustPressed(InputActions.SprintToggle))
            {
                _sprintToggle = !_sprintToggle;
            }

            if (Input.IsActionPressed(InputActions.Sprint) || _sprintToggle)
            {
                _speed = SprintSpeed;
                maxSpeed = MaxSprintSpeed;
                IsSprinting = true;
            }
            else
            {
                _speed = BaseSpeed;
                IsSprinting = false;
            }

            var dir = GetMovementDirectionInput(inputDir);

            // For gamepads the stick's magnitude scales both force and speed cap; keyboard and
            // mouse always use full strength.
            var length = inputDir.Length();

            if (InputManager.LastInputSource == InputSource.Mouse || InputManager.LastInputSource == InputSource.Keyboard)
            {
                length = 1f;
            }

            _movementInput.Value = dir;

            // A jump is allowed when grounded, inside the coyote window, or when CanDoubleJump
            // approves it.
            var isCayoteTime = !_isGrounded && HasCayoteTime();
            if (_isGrounded || isCayoteTime || (CanDoubleJump != null && CanDoubleJump()))
            {
                if (IsAllowedToMove() && Input.IsActionJustPressed(InputActions.Jump))
                {
                    Jump(isCayoteTime);
                }
            }

            var movementVelocity = new Vector3(physicsEntity.LinearVelocity.X, 0f, physicsEntity.LinearVelocity.Z);
            // For a unit direction with _speed 5 at 60 fps this is 5 × 1/60 × 1000 ≈ 83 per tick,
            // and the curve sample then ramps it over the first second of held input.
            var force = dir * length * _speed * (float)delta * PhysicsMultiplierScale * baseMovementMultiplier;
            force *= MovementCurve.Sample(Mathf.Clamp(_movementInputDuration, 0f, 1f));
            // The cap is scaled by stick magnitude; half tilt with MaxMoveSpeed 6 caps horizontal
            // speed at 3.
            if (movementVelocity.Length() < maxSpeed * length)
            {
                ApplyMovementForce(force);
            }
            else
            {
                // Above the cap, input against the current motion still gets full force so the
                // player can brake.
                var dot = dir.Dot(movementVelocity.Normalized());
                if (dot < 0f)
                {
                    ApplyMovementForce(force);
                }
                else
                {
                    // Otherwise only the part of the input perpendicular to the velocity is
                    // applied, which lets the player steer without speeding up; input straight
                    // along the velocity gives a dot of 1 and zero force.
                    var directionCorrection = dir - (movementVelocity.Normalized() * dot);
                    var slowedDown = directionCorrection * _speed * (float)delta * PhysicsMultiplierScale;

                    ApplyMovementForce(slowedDown);
                }
            }
        }
    }

    public void DoOneStep(float dir)
    {
        var physicsEntity = GetEntity<RigidBody3DEntity>();
        // Only the sign of dir matters: negative steps backward and anything else steps forward.
        var rawStepDir = new Vector2(0, dir < 0f ? -1 : 1);
        var _dir = GetMovementDirectionInput(rawStepDir);

        _movementInput.Value = _dir;
        // Applied as a single impulse; with _speed 5 this is 5 × 1000 × 0.015 = 75 along the
        // camera-relative direction.
        var force = _dir * _speed * PhysicsMultiplierScale * 1f * 0.015f;
        physicsEntity.ApplyCentralImpulseSafe(force);
    }

    private void DigPlayerFree(Vector3 position)
    {
        // The authority broadcasts the dig so that every peer carves the same hole, and receiving
        // peers reach this method without re-sending.
        if (Entity.NetworkComponent.HasAuthority())
        {
            Entity.NetworkComponent.SendEvent(
                Constants.EventIdDigPlayerFree,
                new NetworkEvent<Vector3>(position),
                NetworkMessageSendOption.Reliable
            );
        }

        if (ProceduralCaveComponent.Instance.IsValid() && ProceduralCaveComponent.Instance.VoxelField != null)
        {
            // The sphere's radius is the player's height, centred at the given position.
            ProceduralCaveComponent.Instance.VoxelField.AddSphere(position, (Entity as Player).PlayerHeight, null, true, null, false, null, true, true);
        }
    }

    public Vector3 GetMovementDirectionInput(Vector2 inputDir)
    {
        // Forward comes from the camera's yaw only and right from the camera's X axis, so looking
        // up or down does not change the direction.
        var targetRotation = Vector3.Forward.Rotated(Vector3.Up, Camera.GlobalRotation.Y);
        var transform = Camera.GlobalTransform;
        var camForward = transform.Basis.X.Normalized();
        var newDir = (targetRotation * inputDir.Y) + (camForward * inputDir.X);
        // The vertical part is removed before normalizing, so diagonal input moves at the same
        // strength as straight input; zero input gives a zero vector.
        newDir.Y = 0f;
        newDir = newDir.Normalized();

        return newDir;
    }

    public void Jump(bool isCayoteTime = false)
    {
        // The game setting blocks jumps on every peer, including replays of jump events.
        if (CustomGameManager.GetGameSettings<bool>(CustomGameSettings.DisableJump))
        {
            return;
        }

        var physicsEntity = GetEntity<RigidBody3D>();
        if (Entity.NetworkComponent.HasAuthority())
        {
            _lastOnGroundTime = 0;
            // After the impulse, the vertical velocity is overwritten with JumpVelocity, so the
            // jump height does not depend on how fast the player was falling.
            physicsEntity.ApplyImpulseSafe(Vector3.Up * JumpVelocity);

            var linearVel = physicsEntity.LinearVelocity;
            linearVel.Y = JumpVelocity;
            physicsEntity.LinearVelocity = linearVel;

            // Combined with the zeroed ground time, this closes coyote time until the player is
            // grounded again and CayoteTime has passed twice over.
            _timeSinceLastJump = -CayoteTime;
            Entity.NetworkComponent.SendEvent(Constants.EventIdJump, new NetworkEvent(), NetworkMessageSendOption.Reliable);
        }

        // Reached on all peers, so the animation and callback also run when a jump event is
        // replayed.
        Entity.PlayerAnimationComponent.PlayJump();
        OnJump?.Invoke(isCayoteTime);
    }

    private void DampLinearMovement(double delta, float damp)
    {
        var physicsEntity = GetEntity<RigidBody3D>();
        var physicsVelocity = physicsEntity.LinearVelocity;
        // Dividing by 1 + damp·delta scales the speed down each tick; with damp 10 and delta 0.02
        // it falls to 1/1.2 of its value, and vertical speed is kept.
        physicsVelocity /= 1f + (damp * (float)delta);
        physicsVelocity.Y = physicsEntity.LinearVelocity.Y;
        physicsEntity.LinearVelocity = physicsVelocity;

        // Dont remove exception logging
        if (physicsVelocity.IsFinite())
        {
            physicsEntity.LinearVelocity = physicsVelocity;
        }
        else
        {
            Log.Error($"Error dampening linear movement of player\n{delta} {damp} {physicsVelocity} {physicsEntity.LinearVelocity}");
        }
    }

    private void ApplyMovementForce(Vector3 force)
    {
        var physicsEntity = GetEntity<RigidBody3D>();

        // Dont remove exception logging
        if (!force.IsFinite())
        {
            Log.Error($"Error applying movement force to player\n{force}");
        }

        if (_isGrounded)
        {
            // On slopes the push shrinks with the ground's steepness; a 60° slope gives a dot of
            // 0.5 and half the force.
            var dotInfluence = Mathf.Clamp(_groundNormal.Dot(Vector3.Up), 0f, 1f);
            physicsEntity.ApplyForceSafe(force * dotInfluence);
        }
        else
        {
            // In the air, AirControlMultiplier scales steering.
            physicsEntity.ApplyForceSafe(force * AirControlMultiplier);
        }
    }

    private bool HasCayoteTime()
    {
        // Right after a jump, while the counter is still at or below CayoteTime, coyote jumps are
        // refused.
        if (_timeSinceLastJump <= CayoteTime)
        {
            return false;
        }

        // For example, with CayoteTime 0.2, a jump counts if the floor cast last hit less than 200
        // ms ago.
        return (Time.GetTicksMsec() - _lastOnGroundTime) < (CayoteTime * PhysicsMultiplierScale);
    }

    public void CheckOnFloor()
    {
        // The normal is read every tick, even without a hit, and is used only when _isGrounded is
        // true.
        _groundNormal = FloorCast.GetCollisionNormal();
        _isGrounded = FloorCast.IsColliding();

        if (_isGrounded)
        {
            _lastOnGroundTime = Time.GetTicksMsec();
        }
    }

    #region Debug

    /// <summary>
    /// Sets <see cref="SprintSpeed"/> to a high value.
    /// </summary>
    [DebugAction("Player")]
    public void CheatSprintSpeed()
    {
        // The sprint speed takes the force scale constant and the sprint cap becomes 20.
        SprintSpeed = PhysicsMultiplierScale;
        MaxSprintSpeed = 20;
    }

    #endregion

    /// <summary>
    /// Godot notifications are forwarded to the shared ProcessNotification extension.
    /// </summary>
    public override void _Notification(int what) => this.ProcessNotification(what);
}
