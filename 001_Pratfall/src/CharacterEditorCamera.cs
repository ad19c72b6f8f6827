/*
 * Drives an orbit camera around the local player. Look input comes from a gamepad stick on each
 * update and from mouse motion while a mouse button is held. The code keeps a yaw in radians and a
 * pitch in degrees, with the pitch clamped to an exported range, and places the camera on a sphere
 * around the player before aiming it back at the pivot. OnStart moves this node onto the local
 * player and reparents it there, then moves the Camera node out from under this node onto the
 * player too, so OnDestroy has to free the camera itself. Each OnUpdate folds in stick input first
 * and then repositions, skipping the move while a FreeFlyCamera instance is valid. The rest of the
 * class implements IEntity with one accessor per component type, each backed by a private field
 * passed by ref to EcsHelper.GetComponentRef.
 */
using Godot;

[Icon("res://addons/tdd_shared_code/editor/icons/entity.svg")]
public partial class CharacterEditorCamera : Node3D, IEntity, ILifecycleHandler
{
	/// <summary>
	/// Must be assigned before OnStart runs, since OnStart dereferences it with no null check.
	/// After OnStart it is no longer a child of this node, so its lifetime is handled explicitly in
	/// OnDestroy and its transform is written in global space each update.
	/// </summary>
	[Export] public Camera3D Camera;

	/// <summary>
	/// The Camera node export above this attribute sits outside the group; every export from here
	/// down appears under the Camera group in the inspector.
	/// </summary>
	[ExportGroup("Camera")]
	[Export] public float MouseSensitivity = 0.005f;

	/// <summary>
	/// Scales stick input per second of frame time, together with the user's
	/// GamepadCameraSensitivity setting. Yaw comes out in radians, and pitch is additionally
	/// multiplied by 60 to land in degrees.
	/// </summary>
	[Export] public float GamepadSensitivity = 2;

	/// <summary>
	/// Orbit radius from the pivot. UpdateCameraPosition reads it on every call, so changing it at
	/// runtime takes effect on the next frame.
	/// </summary>
	[Export] public float CameraDistance = 2;


	/// <summary>
	/// Added to this node's global position to form both the orbit pivot and the look-at target. It
	/// is not rotated by any basis, so its axes are world axes: (0, 1.5, 0) lifts the pivot 1.5
	/// units straight up whatever the yaw.
	/// </summary>
	[Export] public Vector3 Offset = Vector3.Zero;

	/// <summary>
	/// Applied after the camera has been aimed, and multiplied by the camera's GlobalBasis, so its
	/// axes are the camera's own. For example (0.5, 0, 0) slides the camera half a unit to its
	/// right and puts the pivot off-centre without changing the view direction.
	/// </summary>
	[Export] public Vector3 PostRotationOffset = Vector3.Zero;

	/// <summary>
	/// Lower pitch bound in degrees. Negative pitch puts the camera above the pivot, because the
	/// vertical offset is -sin(pitch): at -45 with distance 2 the camera sits 2 * sin 45° ≈ 1.41
	/// above the pivot. Keep it above -90, where the view direction would run parallel to the up
	/// vector given to LookAtSafe.
	/// </summary>
	[Export] public float CameraRotationXMin = -45;

	/// <summary>
	/// Upper pitch bound in degrees, where the camera drops below the pivot: at 30 with distance 2
	/// it sits 2 * sin 30° = 1.0 below. Keep it below 90 and above CameraRotationXMin so that the
	/// clamp has a real range.
	/// </summary>
	[Export] public float CameraRotationXMax = 30;

	/// <summary>
	/// Current pitch in degrees. It starts at -20, which puts the camera about 0.68 above the pivot
	/// at distance 2. This starting value is not clamped until the first look input arrives, so it
	/// stays at -20 even if the exported bounds exclude it.
	/// </summary>
	private float _cameraRotationX = -20;
	/// <summary>
	/// Current yaw in radians. It is never wrapped and can grow without limit, which is harmless
	/// because it is only read through Sin and Cos. At 0 the camera sits on the world +Z side of
	/// the pivot, and increasing it swings the camera toward +X.
	/// </summary>
	private float _cameraRotationY;
	private float _currentCameraDistance;

	#region Lifecycle

	/// <summary>
	/// Player.LocalPlayer must already exist when this runs, because it is read twice with no null
	/// check.
	/// </summary>
	public void OnStart()
	{
		// Copies the exported distance into the runtime field before anything else runs.
		_currentCameraDistance = CameraDistance;

		// Makes this Camera3D the active camera of its viewport.
		Camera.Current = true;

		// Snaps this node onto the player before reparenting. Because Reparent is then asked to
		// keep the global transform, the node lands on the player's origin and follows the player
		// from then on.
		GlobalPosition = Player.LocalPlayer.GlobalPosition;

		// After this call GetParent() returns the player, which the next line relies on. Swapping
		// the two lines would move the camera under this node's old parent instead.
		Reparent(Player.LocalPlayer, true);
		// Moves the camera out of this node's subtree so that it becomes a sibling of this node
		// under the player, keeping its current global transform. Its placement then depends only
		// on UpdateCameraPosition writing GlobalPosition.
		Camera.Reparent(GetParent(), true);
	}

	/// <summary>
	/// The camera was reparented away in OnStart, so freeing this node alone would leave it in the
	/// tree. This method queues it for deletion itself.
	/// </summary>
	public void OnDestroy()
	{
		// The camera now lives under the player, so it can already be gone if the player was freed
		// first. The IsValid check covers that case, and QueueFree only runs when it passes.
		if (Camera.IsValid())
		{
			Camera.QueueFree();
		}
	}

	/// <summary>
	/// Input runs before positioning, so the camera is placed with this frame's stick rotation
	/// rather than lagging one frame behind. Mouse rotation arrives separately through
	/// _UnhandledInput between updates.
	/// </summary>
	public void OnUpdate(double delta)
	{
		ProcessLookInput(delta);

		UpdateCameraPosition();
	}

	/// <summary>
	/// Updates only the angle fields and touches no node. It keeps running while a free-fly camera
	/// is active, so rotation keeps building up and the orbit camera jumps to the accumulated angle
	/// once positioning resumes.
	/// </summary>
	private void ProcessLookInput(double delta)
	{
		// Builds a vector from four actions: X is positive toward LookRight and Y is positive
		// toward LookDown. A deadzone of -1 tells Godot to use the average of the actions' own
		// deadzones, and the result is limited to length 1.
		Vector2 input = Input.GetVector(
			InputActions.LookLeft, InputActions.LookRight,
			InputActions.LookUp, InputActions.LookDown, -1);

		#region GamepadInvert
		// Reads the same invert settings as the mouse path in _UnhandledInput, so one setting
		// flips the axis for both devices.
		if (SettingsManager.Current.Input.InvertXAxis)
		{
			input.X *= -1.0f;
		}


		if (SettingsManager.Current.Input.InvertYAxis)
		{
			input.Y *= -1.0f;
		}
		#endregion

		// A squared length of 0.0001 corresponds to a stick magnitude of 0.01. Anything smaller
		// leaves both angles untouched and also skips the clamp.
		if (input.LengthSquared() > 0.0001f)
		{
			// Yaw is subtracted, so pushing right (X = 1) swings the camera the other way around
			// the pivot. With delta 1/60, sensitivity 2 and a setting of 1, a full push changes
			// yaw by 1 * 0.0167 * 2 = 0.033 radians per frame, about 2 radians per second.
			_cameraRotationY -= input.X * (float)delta * GamepadSensitivity * SettingsManager.Current.Input.GamepadCameraSensitivity;

			// The factor of 60 scales the radian-sized value into the degree-based pitch. With the
			// same numbers as the yaw, a full push down (Y = 1) subtracts 0.033 * 60 = 2 degrees
			// per frame, which raises the camera and tilts the view further down.
			_cameraRotationX -= input.Y * (float)delta * GamepadSensitivity * SettingsManager.Current.Input.GamepadCameraSensitivity * 60.0f;

			// Clamped only after the stick has moved it, and limited to the exported pitch range.
			// Yaw has no limit.
			_cameraRotationX = Mathf.Clamp(_cameraRotationX, CameraRotationXMin, CameraRotationXMax);
		}
	}

	/// <summary>
	/// Only events left unconsumed by UI and by earlier _Input handlers reach this method. The
	/// rotation branch does not mark the event as handled.
	/// </summary>
	public override void _UnhandledInput(InputEvent @event)
	{
		// Rotation only happens while the left or right mouse button is held. Plain mouse motion,
		// and every other event type, falls through to the base class.
		if (@event is InputEventMouseMotion inputMotion && (Input.IsMouseButtonPressed(MouseButton.Right) || Input.IsMouseButtonPressed(MouseButton.Left)))
		{
			// Relative is the pixel movement since the previous motion event, so rotation follows
			// drag distance and does not depend on frame time.
			var mouseRelative = inputMotion.Relative;
			// Applies the exported factor and the user setting in one multiply, before any
			// inversion.
			mouseRelative *= MouseSensitivity * SettingsManager.Current.Input.MouseSensitivity;


			#region InvertAxis
			// Flips horizontal drag direction using the same setting that the stick path reads.
			if (SettingsManager.Current.Input.InvertXAxis)
			{
				mouseRelative.X *= -1.0f;
			}

			// Flips vertical drag direction using the same setting that the stick path reads.
			if (SettingsManager.Current.Input.InvertYAxis)
			{
				mouseRelative.Y *= -1.0f;
			}
			#endregion

			// The scaled pixel delta is used directly as radians of yaw. Dragging right (positive
			// X) lowers the yaw, which matches the stick path's sign.
			_cameraRotationY -= mouseRelative.X;
			// Pitch is stored in degrees, so the radian-sized delta is multiplied by RadToDeg(1) ≈
			// 57.2958. A 10 pixel downward drag with default factors gives 0.05 * 57.2958 ≈ 2.86
			// degrees subtracted.
			_cameraRotationX -= (mouseRelative.Y * Mathf.RadToDeg(1.0f));
			// Uses the same clamp as the stick path, so both devices share one pitch range.
			_cameraRotationX = Mathf.Clamp(_cameraRotationX, CameraRotationXMin, CameraRotationXMax);
		}
		else
		{
			// Passes every event other than a button-held mouse motion on to the base
			// implementation.
			base._UnhandledInput(@event);
		}
	}

	/// <summary>
	/// Places the camera on a sphere of radius CameraDistance around GlobalPosition + Offset, aims
	/// it at that point, then shifts it in its own axes by PostRotationOffset.
	/// </summary>
	private void UpdateCameraPosition()
	{
		// While a free-fly camera instance is valid, the orbit camera is left exactly where it was
		// last placed.
		if (FreeFlyCamera.Instance.IsValid())
		{
			return;
		}

		// Only pitch needs converting, because yaw is already kept in radians.
		var rotationXRad = float.DegreesToRadians(_cameraRotationX);
		// Spherical direction of unit length, since sin²(yaw)cos²(pitch) + sin²(pitch) +
		// cos²(yaw)cos²(pitch) = 1. At yaw 0 and pitch -20° it is (0, 0.342, 0.940), so with
		// distance 2 the camera goes to pivot + (0, 0.684, 1.879).
		var targetOffset = new Vector3(
			Mathf.Sin(_cameraRotationY) * Mathf.Cos(rotationXRad),
			-Mathf.Sin(rotationXRad),
			Mathf.Cos(_cameraRotationY) * Mathf.Cos(rotationXRad));

		_currentCameraDistance = CameraDistance;

		// The pivot and the look target are the same point, GlobalPosition + Offset, so the camera
		// always faces the pivot from its spot on the sphere.
		var targetPosition = GlobalPosition + Offset + targetOffset * CameraDistance;
		// Skips the move when the camera node is gone or the computed point holds NaN or infinity,
		// for example from a non-finite export. The camera then keeps its last position.
		if (Camera.IsValid() && targetPosition.IsFinite())
		{
			// Position must be set before aiming, because the look direction is taken from the
			// camera's location at the moment of the LookAtSafe call.
			Camera.GlobalPosition = targetPosition;
			// Aims at the pivot with world up as the reference.
			Camera.LookAtSafe(GlobalPosition + Offset, Vector3.Up);
			// Runs after aiming, so the shift moves the camera along its own right, up and back
			// axes and leaves the view direction unchanged. Doing it before LookAtSafe would
			// re-aim the camera at the pivot and cancel the sideways framing.
			Camera.GlobalPosition += Camera.GlobalBasis * PostRotationOffset;

		}
	}

	/// <summary>
	/// Every engine notification is handed to ProcessNotification, so lifecycle handling goes
	/// through LifecycleHelper rather than the individual Godot virtual methods.
	/// </summary>
	public override void _Notification(int what)
	{
		ProcessNotification(what);
	}

	#endregion

	#region IEntity implementation

	/// <summary>
	/// Get-only, so the dictionary reference is fixed for the object's life while its contents can
	/// still change. The initial capacity from IEntity.DefaultComponentsDictCapacity only
	/// preallocates space, and the dictionary grows if more entries are added.
	/// </summary>
	public System.Collections.Generic.Dictionary<int, IComponent> Components { get; } = new(IEntity.DefaultComponentsDictCapacity);

	#region NetworkComponent
	/// <summary>
	/// Each component accessor uses the same pair: a private field that starts null, and a property
	/// that passes that field by ref, together with this entity and the matching ComponentType key,
	/// to EcsHelper.GetComponentRef. Passing by ref lets the helper both read the field and assign
	/// it.
	/// </summary>
	NetworkComponent __internalNetworkComponent = null;
	/// <summary>
	/// Expression-bodied with no setter, so code outside the class can only read it, and every read
	/// calls the helper again with the same field, entity and key.
	/// </summary>
	public NetworkComponent NetworkComponent => EcsHelper.GetComponentRef(ref __internalNetworkComponent, this, ComponentType.NetworkComponent);

	#endregion

	#region ContactListenerComponent
	ContactListenerComponent __internalContactListenerComponent = null;
	/// <summary>
	/// Naming a property after its own type is legal C#. Within this class, a bare
	/// ContactListenerComponent in an expression means the property, and the type's static members
	/// stay reachable through the same name.
	/// </summary>
	public ContactListenerComponent ContactListenerComponent => EcsHelper.GetComponentRef(ref __internalContactListenerComponent, this, ComponentType.ContactListenerComponent);

	#endregion

	#region GameplayTagComponent
	GameplayTagComponent __internalGameplayTagComponent = null;
	/// <summary>
	/// A new component needs three names kept in step: the field's type, the property reading it,
	/// and the ComponentType member passed as the key. Copying a block and missing one rename would
	/// pair a field of one type with another type's key.
	/// </summary>
	public GameplayTagComponent GameplayTagComponent => EcsHelper.GetComponentRef(ref __internalGameplayTagComponent, this, ComponentType.GameplayTagComponent);

	#endregion

	#region AlignWithVelocityComponent
	AlignWithVelocityComponent __internalAlignWithVelocityComponent = null;
	public AlignWithVelocityComponent AlignWithVelocityComponent => EcsHelper.GetComponentRef(ref __internalAlignWithVelocityComponent, this, ComponentType.AlignWithVelocityComponent);

	#endregion

	#region AnimationTreePhysicsTickComponent
	/// <summary>
	/// Fields declared without an access modifier are private in C#, so the property getter is the
	/// only way code outside the class reaches this value.
	/// </summary>
	AnimationTreePhysicsTickComponent __internalAnimationTreePhysicsTickComponent = null;
	public AnimationTreePhysicsTickComponent AnimationTreePhysicsTickComponent => EcsHelper.GetComponentRef(ref __internalAnimationTreePhysicsTickComponent, this, ComponentType.AnimationTreePhysicsTickComponent);

	#endregion

	#region AudioPlayerComponent
	AudioPlayerComponent __internalAudioPlayerComponent = null;
	/// <summary>
	/// The explicit null is the same value a reference-type field gets by default, so removing the
	/// initialiser changes nothing.
	/// </summary>
	public AudioPlayerComponent AudioPlayerComponent => EcsHelper.GetComponentRef(ref __internalAudioPlayerComponent, this, ComponentType.AudioPlayerComponent);

	#endregion

	#region BatEatComponent
	BatEatComponent __internalBatEatComponent = null;
	public BatEatComponent BatEatComponent => EcsHelper.GetComponentRef(ref __internalBatEatComponent, this, ComponentType.BatEatComponent);

	#endregion

	#region BatExplodeComponent
	BatExplodeComponent __internalBatExplodeComponent = null;
	public BatExplodeComponent BatExplodeComponent => EcsHelper.GetComponentRef(ref __internalBatExplodeComponent, this, ComponentType.BatExplodeComponent);

	#endregion

	#region BatFlyingMovementComponent
	BatFlyingMovementComponent __internalBatFlyingMovementComponent = null;
	public BatFlyingMovementComponent BatFlyingMovementComponent => EcsHelper.GetComponentRef(ref __internalBatFlyingMovementComponent, this, ComponentType.BatFlyingMovementComponent);

	#endregion

	#region BatKickComponent
	BatKickComponent __internalBatKickComponent = null;
	public BatKickComponent BatKickComponent => EcsHelper.GetComponentRef(ref __internalBatKickComponent, this, ComponentType.BatKickComponent);

	#endregion

	#region BiomeFlagPoleComponent
	BiomeFlagPoleComponent __internalBiomeFlagPoleComponent = null;
	public BiomeFlagPoleComponent BiomeFlagPoleComponent => EcsHelper.GetComponentRef(ref __internalBiomeFlagPoleComponent, this, ComponentType.BiomeFlagPoleComponent);

	#endregion

	#region BoneAttachmentSyncComponent
	BoneAttachmentSyncComponent __internalBoneAttachmentSyncComponent = null;
	public BoneAttachmentSyncComponent BoneAttachmentSyncComponent => EcsHelper.GetComponentRef(ref __internalBoneAttachmentSyncComponent, this, ComponentType.BoneAttachmentSyncComponent);

	#endregion

	#region BossHealthComponent
	BossHealthComponent __internalBossHealthComponent = null;
	public BossHealthComponent BossHealthComponent => EcsHelper.GetComponentRef(ref __internalBossHealthComponent, this, ComponentType.BossHealthComponent);

	#endregion

	#region BuriedMineComponent
	BuriedMineComponent __internalBuriedMineComponent = null;
	public BuriedMineComponent BuriedMineComponent => EcsHelper.GetComponentRef(ref __internalBuriedMineComponent, this, ComponentType.BuriedMineComponent);

	#endregion

	#region CameraShakeComponent
	CameraShakeComponent __internalCameraShakeComponent = null;
	public CameraShakeComponent CameraShakeComponent => EcsHelper.GetComponentRef(ref __internalCameraShakeComponent, this, ComponentType.CameraShakeComponent);

	#endregion

	#region CameraShakeReceiverComponent
	CameraShakeReceiverComponent __internalCameraShakeReceiverComponent = null;
	public CameraShakeReceiverComponent CameraShakeReceiverComponent => EcsHelper.GetComponentRef(ref __internalCameraShakeReceiverComponent, this, ComponentType.CameraShakeReceiverComponent);

	#endregion

	#region ChangeLightOverTimeComponent
	ChangeLightOverTimeComponent __internalChangeLightOverTimeComponent = null;
	public ChangeLightOverTimeComponent ChangeLightOverTimeComponent => EcsHelper.GetComponentRef(ref __internalChangeLightOverTimeComponent, this, ComponentType.ChangeLightOverTimeComponent);

	#endregion

	#region ChangeMaterialContinuouslyComponent
	ChangeMaterialContinuouslyComponent __internalChangeMaterialContinuouslyComponent = null;
	public ChangeMaterialContinuouslyComponent ChangeMaterialContinuouslyComponent => EcsHelper.GetComponentRef(ref __internalChangeMaterialContinuouslyComponent, this, ComponentType.ChangeMaterialContinuouslyComponent);

	#endregion

	#region CheckpointStatueComponent
	CheckpointStatueComponent __internalCheckpointStatueComponent = null;
	public CheckpointStatueComponent CheckpointStatueComponent => EcsHelper.GetComponentRef(ref __internalCheckpointStatueComponent, this, ComponentType.CheckpointStatueComponent);

	#endregion

	#region ChunkPhysicsObjectComponent
	ChunkPhysicsObjectComponent __internalChunkPhysicsObjectComponent = null;
	/// <summary>
	/// This block follows the same field, property and key pattern as the others, with no blank
	/// line before its region end.
	/// </summary>
	public ChunkPhysicsObjectComponent ChunkPhysicsObjectComponent => EcsHelper.GetComponentRef(ref __internalChunkPhysicsObjectComponent, this, ComponentType.ChunkPhysicsObjectComponent);
	#endregion

	#region CloudRotationComponent
	CloudRotationComponent __internalCloudRotationComponent = null;
	public CloudRotationComponent CloudRotationComponent => EcsHelper.GetComponentRef(ref __internalCloudRotationComponent, this, ComponentType.CloudRotationComponent);

	#endregion

	#region CollisionSoundComponent
	CollisionSoundComponent __internalCollisionSoundComponent = null;
	public CollisionSoundComponent CollisionSoundComponent => EcsHelper.GetComponentRef(ref __internalCollisionSoundComponent, this, ComponentType.CollisionSoundComponent);

	#endregion

	#region CoreDamageCrackComponent
	CoreDamageCrackComponent __internalCoreDamageCrackComponent = null;
	public CoreDamageCrackComponent CoreDamageCrackComponent => EcsHelper.GetComponentRef(ref __internalCoreDamageCrackComponent, this, ComponentType.CoreDamageCrackComponent);

	#endregion

	#region CoreDeathComponent
	CoreDeathComponent __internalCoreDeathComponent = null;
	public CoreDeathComponent CoreDeathComponent => EcsHelper.GetComponentRef(ref __internalCoreDeathComponent, this, ComponentType.CoreDeathComponent);

	#endregion

	#region PlayerCosmeticsComponent
	PlayerCosmeticsComponent __internalPlayerCosmeticsComponent = null;
	public PlayerCosmeticsComponent PlayerCosmeticsComponent => EcsHelper.GetComponentRef(ref __internalPlayerCosmeticsComponent, this, ComponentType.PlayerCosmeticsComponent);

	#endregion

	#region CrownFloatComponent
	CrownFloatComponent __internalCrownFloatComponent = null;
	public CrownFloatComponent CrownFloatComponent => EcsHelper.GetComponentRef(ref __internalCrownFloatComponent, this, ComponentType.CrownFloatComponent);

	#endregion

	#region DeathComponent
	DeathComponent __internalDeathComponent = null;
	public DeathComponent DeathComponent => EcsHelper.GetComponentRef(ref __internalDeathComponent, this, ComponentType.DeathComponent);

	#endregion

	#region DepthScoreComponent
	DepthScoreComponent __internalDepthScoreComponent = null;
	public DepthScoreComponent DepthScoreComponent => EcsHelper.GetComponentRef(ref __internalDepthScoreComponent, this, ComponentType.DepthScoreComponent);

	#endregion

	#region DespawnWhenTooFarAwayComponent
	DespawnWhenTooFarAwayComponent __internalDespawnWhenTooFarAwayComponent = null;
	public DespawnWhenTooFarAwayComponent DespawnWhenTooFarAwayComponent => EcsHelper.GetComponentRef(ref __internalDespawnWhenTooFarAwayComponent, this, ComponentType.DespawnWhenTooFarAwayComponent);

	#endregion

	#region DestroyEntityBelowYComponent
	DestroyEntityBelowYComponent __internalDestroyEntityBelowYComponent = null;
	public DestroyEntityBelowYComponent DestroyEntityBelowYComponent => EcsHelper.GetComponentRef(ref __internalDestroyEntityBelowYComponent, this, ComponentType.DestroyEntityBelowYComponent);

	#endregion

	#region DestroyOnDeathComponent
	DestroyOnDeathComponent __internalDestroyOnDeathComponent = null;
	public DestroyOnDeathComponent DestroyOnDeathComponent => EcsHelper.GetComponentRef(ref __internalDestroyOnDeathComponent, this, ComponentType.DestroyOnDeathComponent);

	#endregion

	#region DiggingMineComponent
	DiggingMineComponent __internalDiggingMineComponent = null;
	public DiggingMineComponent DiggingMineComponent => EcsHelper.GetComponentRef(ref __internalDiggingMineComponent, this, ComponentType.DiggingMineComponent);

	#endregion

	#region DisableVisibilityOnCompatibilityRendererComponent
	DisableVisibilityOnCompatibilityRendererComponent __internalDisableVisibilityOnCompatibilityRendererComponent = null;
	public DisableVisibilityOnCompatibilityRendererComponent DisableVisibilityOnCompatibilityRendererComponent => EcsHelper.GetComponentRef(ref __internalDisableVisibilityOnCompatibilityRendererComponent, this, ComponentType.DisableVisibilityOnCompatibilityRendererComponent);

	#endregion

	#region DistanceLightComponent
	DistanceLightComponent __internalDistanceLightComponent = null;
	public DistanceLightComponent DistanceLightComponent => EcsHelper.GetComponentRef(ref __internalDistanceLightComponent, this, ComponentType.DistanceLightComponent);

	#endregion

	#region DogBarkComponent
	DogBarkComponent __internalDogBarkComponent = null;
	public DogBarkComponent DogBarkComponent => EcsHelper.GetComponentRef(ref __internalDogBarkComponent, this, ComponentType.DogBarkComponent);

	#endregion

	#region EmissiveLightComponent
	EmissiveLightComponent __internalEmissiveLightComponent = null;
	public EmissiveLightComponent EmissiveLightComponent => EcsHelper.GetComponentRef(ref __internalEmissiveLightComponent, this, ComponentType.EmissiveLightComponent);

	#endregion

	#region EmoteComponent
	EmoteComponent __internalEmoteComponent = null;
	public EmoteComponent EmoteComponent => EcsHelper.GetComponentRef(ref __internalEmoteComponent, this, ComponentType.EmoteComponent);

	#endregion

	#region EnableInteractableOnDugOut
	EnableInteractableOnDugOut __internalEnableInteractableOnDugOut = null;
	/// <summary>
	/// This type has no Component suffix, but it uses the same pattern, and its ComponentType key
	/// carries the identical name.
	/// </summary>
	public EnableInteractableOnDugOut EnableInteractableOnDugOut => EcsHelper.GetComponentRef(ref __internalEnableInteractableOnDugOut, this, ComponentType.EnableInteractableOnDugOut);

	#endregion

	#region EnemySpawnerComponent
	EnemySpawnerComponent __internalEnemySpawnerComponent = null;
	public EnemySpawnerComponent EnemySpawnerComponent => EcsHelper.GetComponentRef(ref __internalEnemySpawnerComponent, this, ComponentType.EnemySpawnerComponent);

	#endregion

	#region ExplosionComponent
	ExplosionComponent __internalExplosionComponent = null;
	public ExplosionComponent ExplosionComponent => EcsHelper.GetComponentRef(ref __internalExplosionComponent, this, ComponentType.ExplosionComponent);

	#endregion

	#region ExplosionInstanceComponent
	ExplosionInstanceComponent __internalExplosionInstanceComponent = null;
	public ExplosionInstanceComponent ExplosionInstanceComponent => EcsHelper.GetComponentRef(ref __internalExplosionInstanceComponent, this, ComponentType.ExplosionInstanceComponent);

	#endregion

	#region ExplosionReceiverComponent
	ExplosionReceiverComponent __internalExplosionReceiverComponent = null;
	public ExplosionReceiverComponent ExplosionReceiverComponent => EcsHelper.GetComponentRef(ref __internalExplosionReceiverComponent, this, ComponentType.ExplosionReceiverComponent);

	#endregion

	#region FirstPersonMovementComponent
	FirstPersonMovementComponent __internalFirstPersonMovementComponent = null;
	public FirstPersonMovementComponent FirstPersonMovementComponent => EcsHelper.GetComponentRef(ref __internalFirstPersonMovementComponent, this, ComponentType.FirstPersonMovementComponent);

	#endregion

	#region FlagPoleItemSpawnComponent
	FlagPoleItemSpawnComponent __internalFlagPoleItemSpawnComponent = null;
	public FlagPoleItemSpawnComponent FlagPoleItemSpawnComponent => EcsHelper.GetComponentRef(ref __internalFlagPoleItemSpawnComponent, this, ComponentType.FlagPoleItemSpawnComponent);

	#endregion

	#region FlickerLightSizeComponent
	FlickerLightSizeComponent __internalFlickerLightSizeComponent = null;
	public FlickerLightSizeComponent FlickerLightSizeComponent => EcsHelper.GetComponentRef(ref __internalFlickerLightSizeComponent, this, ComponentType.FlickerLightSizeComponent);

	#endregion

	#region GamemodeSignComponent
	GamemodeSignComponent __internalGamemodeSignComponent = null;
	public GamemodeSignComponent GamemodeSignComponent => EcsHelper.GetComponentRef(ref __internalGamemodeSignComponent, this, ComponentType.GamemodeSignComponent);

	#endregion

	#region GameOverOnAllPlayersDeadComponent
	GameOverOnAllPlayersDeadComponent __internalGameOverOnAllPlayersDeadComponent = null;
	public GameOverOnAllPlayersDeadComponent GameOverOnAllPlayersDeadComponent => EcsHelper.GetComponentRef(ref __internalGameOverOnAllPlayersDeadComponent, this, ComponentType.GameOverOnAllPlayersDeadComponent);

	#endregion

	#region GoblinMovementComponent
	GoblinMovementComponent __internalGoblinMovementComponent = null;
	public GoblinMovementComponent GoblinMovementComponent => EcsHelper.GetComponentRef(ref __internalGoblinMovementComponent, this, ComponentType.GoblinMovementComponent);

	#endregion

	#region GoblinSpawnComponent
	GoblinSpawnComponent __internalGoblinSpawnComponent = null;
	public GoblinSpawnComponent GoblinSpawnComponent => EcsHelper.GetComponentRef(ref __internalGoblinSpawnComponent, this, ComponentType.GoblinSpawnComponent);

	#endregion

	#region GoldCoinComponent
	GoldCoinComponent __internalGoldCoinComponent = null;
	public GoldCoinComponent GoldCoinComponent => EcsHelper.GetComponentRef(ref __internalGoldCoinComponent, this, ComponentType.GoldCoinComponent);

	#endregion

	#region HatFallPropellerComponent
	HatFallPropellerComponent __internalHatFallPropellerComponent = null;
	public HatFallPropellerComponent HatFallPropellerComponent => EcsHelper.GetComponentRef(ref __internalHatFallPropellerComponent, this, ComponentType.HatFallPropellerComponent);

	#endregion

	#region HealOnKillComponent
	HealOnKillComponent __internalHealOnKillComponent = null;
	public HealOnKillComponent HealOnKillComponent => EcsHelper.GetComponentRef(ref __internalHealOnKillComponent, this, ComponentType.HealOnKillComponent);

	#endregion

	#region HitPointsComponent
	HitPointsComponent __internalHitPointsComponent = null;
	public HitPointsComponent HitPointsComponent => EcsHelper.GetComponentRef(ref __internalHitPointsComponent, this, ComponentType.HitPointsComponent);

	#endregion

	#region HudMarkerComponent
	HudMarkerComponent __internalHudMarkerComponent = null;
	public HudMarkerComponent HudMarkerComponent => EcsHelper.GetComponentRef(ref __internalHudMarkerComponent, this, ComponentType.HudMarkerComponent);

	#endregion

	#region IconComponent
	IconComponent __internalIconComponent = null;
	public IconComponent IconComponent => EcsHelper.GetComponentRef(ref __internalIconComponent, this, ComponentType.IconComponent);

	#endregion

	#region ImposterReplaceComponent
	ImposterReplaceComponent __internalImposterReplaceComponent = null;
	public ImposterReplaceComponent ImposterReplaceComponent => EcsHelper.GetComponentRef(ref __internalImposterReplaceComponent, this, ComponentType.ImposterReplaceComponent);

	#endregion

	#region IncreaseLightIntensityOnCompatibilityRendererComponent
	IncreaseLightIntensityOnCompatibilityRendererComponent __internalIncreaseLightIntensityOnCompatibilityRendererComponent = null;
	public IncreaseLightIntensityOnCompatibilityRendererComponent IncreaseLightIntensityOnCompatibilityRendererComponent => EcsHelper.GetComponentRef(ref __internalIncreaseLightIntensityOnCompatibilityRendererComponent, this, ComponentType.IncreaseLightIntensityOnCompatibilityRendererComponent);

	#endregion

	#region IncreaseParticlesOnCompatibilityRendererComponent
	IncreaseParticlesOnCompatibilityRendererComponent __internalIncreaseParticlesOnCompatibilityRendererComponent = null;
	public IncreaseParticlesOnCompatibilityRendererComponent IncreaseParticlesOnCompatibilityRendererComponent => EcsHelper.GetComponentRef(ref __internalIncreaseParticlesOnCompatibilityRendererComponent, this, ComponentType.IncreaseParticlesOnCompatibilityRendererComponent);

	#endregion

	#region InteractableAudioPlayerComponent
	InteractableAudioPlayerComponent __internalInteractableAudioPlayerComponent = null;
	public InteractableAudioPlayerComponent InteractableAudioPlayerComponent => EcsHelper.GetComponentRef(ref __internalInteractableAudioPlayerComponent, this, ComponentType.InteractableAudioPlayerComponent);

	#endregion

	#region InteractableBounceComponent
	InteractableBounceComponent __internalInteractableBounceComponent = null;
	public InteractableBounceComponent InteractableBounceComponent => EcsHelper.GetComponentRef(ref __internalInteractableBounceComponent, this, ComponentType.InteractableBounceComponent);

	#endregion

	#region InteractableChameleonBranchComponent
	InteractableChameleonBranchComponent __internalInteractableChameleonBranchComponent = null;
	public InteractableChameleonBranchComponent InteractableChameleonBranchComponent => EcsHelper.GetComponentRef(ref __internalInteractableChameleonBranchComponent, this, ComponentType.InteractableChameleonBranchComponent);

	#endregion

	#region InteractableEmissionEnergyCurveComponent
	InteractableEmissionEnergyCurveComponent __internalInteractableEmissionEnergyCurveComponent = null;
	public InteractableEmissionEnergyCurveComponent InteractableEmissionEnergyCurveComponent => EcsHelper.GetComponentRef(ref __internalInteractableEmissionEnergyCurveComponent, this, ComponentType.InteractableEmissionEnergyCurveComponent);

	#endregion

	#region InteractableExplosionComponent
	InteractableExplosionComponent __internalInteractableExplosionComponent = null;
	public InteractableExplosionComponent InteractableExplosionComponent => EcsHelper.GetComponentRef(ref __internalInteractableExplosionComponent, this, ComponentType.InteractableExplosionComponent);

	#endregion

	#region InteractableGravityComponent
	InteractableGravityComponent __internalInteractableGravityComponent = null;
	public InteractableGravityComponent InteractableGravityComponent => EcsHelper.GetComponentRef(ref __internalInteractableGravityComponent, this, ComponentType.InteractableGravityComponent);

	#endregion

	#region InteractableNodeVisibilityComponent
	InteractableNodeVisibilityComponent __internalInteractableNodeVisibilityComponent = null;
	public InteractableNodeVisibilityComponent InteractableNodeVisibilityComponent => EcsHelper.GetComponentRef(ref __internalInteractableNodeVisibilityComponent, this, ComponentType.InteractableNodeVisibilityComponent);

	#endregion

	#region InteractableParticleComponent
	InteractableParticleComponent __internalInteractableParticleComponent = null;
	public InteractableParticleComponent InteractableParticleComponent => EcsHelper.GetComponentRef(ref __internalInteractableParticleComponent, this, ComponentType.InteractableParticleComponent);

	#endregion

	#region InteractableScaleCurveComponent
	InteractableScaleCurveComponent __internalInteractableScaleCurveComponent = null;
	public InteractableScaleCurveComponent InteractableScaleCurveComponent => EcsHelper.GetComponentRef(ref __internalInteractableScaleCurveComponent, this, ComponentType.InteractableScaleCurveComponent);

	#endregion

	#region InteractableSpinComponent
	InteractableSpinComponent __internalInteractableSpinComponent = null;
	public InteractableSpinComponent InteractableSpinComponent => EcsHelper.GetComponentRef(ref __internalInteractableSpinComponent, this, ComponentType.InteractableSpinComponent);

	#endregion

	#region InventoryComponent
	InventoryComponent __internalInventoryComponent = null;
	public InventoryComponent InventoryComponent => EcsHelper.GetComponentRef(ref __internalInventoryComponent, this, ComponentType.InventoryComponent);

	#endregion

	#region KnockbackOnHitComponent
	KnockbackOnHitComponent __internalKnockbackOnHitComponent = null;
	public KnockbackOnHitComponent KnockbackOnHitComponent => EcsHelper.GetComponentRef(ref __internalKnockbackOnHitComponent, this, ComponentType.KnockbackOnHitComponent);

	#endregion

	#region LifetimeComponent
	LifetimeComponent __internalLifetimeComponent = null;
	public LifetimeComponent LifetimeComponent => EcsHelper.GetComponentRef(ref __internalLifetimeComponent, this, ComponentType.LifetimeComponent);

	#endregion

	#region LightBlinkComponent
	LightBlinkComponent __internalLightBlinkComponent = null;
	public LightBlinkComponent LightBlinkComponent => EcsHelper.GetComponentRef(ref __internalLightBlinkComponent, this, ComponentType.LightBlinkComponent);

	#endregion

	#region LineComponent
	LineComponent __internalLineComponent = null;
	public LineComponent LineComponent => EcsHelper.GetComponentRef(ref __internalLineComponent, this, ComponentType.LineComponent);

	#endregion

	#region LoadLevelVolumeComponent
	LoadLevelVolumeComponent __internalLoadLevelVolumeComponent = null;
	public LoadLevelVolumeComponent LoadLevelVolumeComponent => EcsHelper.GetComponentRef(ref __internalLoadLevelVolumeComponent, this, ComponentType.LoadLevelVolumeComponent);

	#endregion

	#region MeshRandomizerComponent
	MeshRandomizerComponent __internalMeshRandomizerComponent = null;
	public MeshRandomizerComponent MeshRandomizerComponent => EcsHelper.GetComponentRef(ref __internalMeshRandomizerComponent, this, ComponentType.MeshRandomizerComponent);

	#endregion

	#region NetworkContactComponent
	NetworkContactComponent __internalNetworkContactComponent = null;
	public NetworkContactComponent NetworkContactComponent => EcsHelper.GetComponentRef(ref __internalNetworkContactComponent, this, ComponentType.NetworkContactComponent);

	#endregion

	#region NetworkEntitySpawnComponent
	NetworkEntitySpawnComponent __internalNetworkEntitySpawnComponent = null;
	public NetworkEntitySpawnComponent NetworkEntitySpawnComponent => EcsHelper.GetComponentRef(ref __internalNetworkEntitySpawnComponent, this, ComponentType.NetworkEntitySpawnComponent);

	#endregion

	#region NetworkGroupComponent
	NetworkGroupComponent __internalNetworkGroupComponent = null;
	public NetworkGroupComponent NetworkGroupComponent => EcsHelper.GetComponentRef(ref __internalNetworkGroupComponent, this, ComponentType.NetworkGroupComponent);

	#endregion

	#region NetworkVoicePlayerComponent
	NetworkVoicePlayerComponent __internalNetworkVoicePlayerComponent = null;
	public NetworkVoicePlayerComponent NetworkVoicePlayerComponent => EcsHelper.GetComponentRef(ref __internalNetworkVoicePlayerComponent, this, ComponentType.NetworkVoicePlayerComponent);

	#endregion

	#region NodeRandomizerComponent
	NodeRandomizerComponent __internalNodeRandomizerComponent = null;
	public NodeRandomizerComponent NodeRandomizerComponent => EcsHelper.GetComponentRef(ref __internalNodeRandomizerComponent, this, ComponentType.NodeRandomizerComponent);

	#endregion

	#region NoFallDamageAreaComponent
	NoFallDamageAreaComponent __internalNoFallDamageAreaComponent = null;
	public NoFallDamageAreaComponent NoFallDamageAreaComponent => EcsHelper.GetComponentRef(ref __internalNoFallDamageAreaComponent, this, ComponentType.NoFallDamageAreaComponent);

	#endregion

	#region ParticleComponent
	ParticleComponent __internalParticleComponent = null;
	public ParticleComponent ParticleComponent => EcsHelper.GetComponentRef(ref __internalParticleComponent, this, ComponentType.ParticleComponent);

	#endregion

	#region PickaxeHittableComponent
	PickaxeHittableComponent __internalPickaxeHittableComponent = null;
	public PickaxeHittableComponent PickaxeHittableComponent => EcsHelper.GetComponentRef(ref __internalPickaxeHittableComponent, this, ComponentType.PickaxeHittableComponent);

	#endregion

	#region PickupItemOnDeathComponent
	PickupItemOnDeathComponent __internalPickupItemOnDeathComponent = null;
	public PickupItemOnDeathComponent PickupItemOnDeathComponent => EcsHelper.GetComponentRef(ref __internalPickupItemOnDeathComponent, this, ComponentType.PickupItemOnDeathComponent);

	#endregion

	#region PlayerAdvancedModeComponent
	PlayerAdvancedModeComponent __internalPlayerAdvancedModeComponent = null;
	public PlayerAdvancedModeComponent PlayerAdvancedModeComponent => EcsHelper.GetComponentRef(ref __internalPlayerAdvancedModeComponent, this, ComponentType.PlayerAdvancedModeComponent);

	#endregion

	#region PlayerAmbientParticleComponent
	PlayerAmbientParticleComponent __internalPlayerAmbientParticleComponent = null;
	public PlayerAmbientParticleComponent PlayerAmbientParticleComponent => EcsHelper.GetComponentRef(ref __internalPlayerAmbientParticleComponent, this, ComponentType.PlayerAmbientParticleComponent);

	#endregion

	#region PlayerAnimationComponent
	PlayerAnimationComponent __internalPlayerAnimationComponent = null;
	public PlayerAnimationComponent PlayerAnimationComponent => EcsHelper.GetComponentRef(ref __internalPlayerAnimationComponent, this, ComponentType.PlayerAnimationComponent);

	#endregion

	#region PlayerCameraComponent
	PlayerCameraComponent __internalPlayerCameraComponent = null;
	/// <summary>
	/// Declared on this entity like every other accessor here. The orbit logic above reads its own
	/// fields and does not go through this property.
	/// </summary>
	public PlayerCameraComponent PlayerCameraComponent => EcsHelper.GetComponentRef(ref __internalPlayerCameraComponent, this, ComponentType.PlayerCameraComponent);

	#endregion

	#region PlayerCatchComponent
	PlayerCatchComponent __internalPlayerCatchComponent = null;
	public PlayerCatchComponent PlayerCatchComponent => EcsHelper.GetComponentRef(ref __internalPlayerCatchComponent, this, ComponentType.PlayerCatchComponent);

	#endregion

	#region PlayerCheckpointComponent
	PlayerCheckpointComponent __internalPlayerCheckpointComponent = null;
	public PlayerCheckpointComponent PlayerCheckpointComponent => EcsHelper.GetComponentRef(ref __internalPlayerCheckpointComponent, this, ComponentType.PlayerCheckpointComponent);

	#endregion

	#region PlayerCollisionComponent
	PlayerCollisionComponent __internalPlayerCollisionComponent = null;
	public PlayerCollisionComponent PlayerCollisionComponent => EcsHelper.GetComponentRef(ref __internalPlayerCollisionComponent, this, ComponentType.PlayerCollisionComponent);

	#endregion

	#region PlayerContactDamageComponent
	PlayerContactDamageComponent __internalPlayerContactDamageComponent = null;
	public PlayerContactDamageComponent PlayerContactDamageComponent => EcsHelper.GetComponentRef(ref __internalPlayerContactDamageComponent, this, ComponentType.PlayerContactDamageComponent);

	#endregion

	#region PlayerCrownComponent
	PlayerCrownComponent __internalPlayerCrownComponent = null;
	public PlayerCrownComponent PlayerCrownComponent => EcsHelper.GetComponentRef(ref __internalPlayerCrownComponent, this, ComponentType.PlayerCrownComponent);

	#endregion

	#region PlayerDamageAreaComponent
	PlayerDamageAreaComponent __internalPlayerDamageAreaComponent = null;
	public PlayerDamageAreaComponent PlayerDamageAreaComponent => EcsHelper.GetComponentRef(ref __internalPlayerDamageAreaComponent, this, ComponentType.PlayerDamageAreaComponent);

	#endregion

	#region PlayerDistanceLightComponent
	PlayerDistanceLightComponent __internalPlayerDistanceLightComponent = null;
	public PlayerDistanceLightComponent PlayerDistanceLightComponent => EcsHelper.GetComponentRef(ref __internalPlayerDistanceLightComponent, this, ComponentType.PlayerDistanceLightComponent);

	#endregion

	#region PlayerDropAdvantageComponent
	PlayerDropAdvantageComponent __internalPlayerDropAdvantageComponent = null;
	public PlayerDropAdvantageComponent PlayerDropAdvantageComponent => EcsHelper.GetComponentRef(ref __internalPlayerDropAdvantageComponent, this, ComponentType.PlayerDropAdvantageComponent);

	#endregion

	#region PlayerEmoteComponent
	PlayerEmoteComponent __internalPlayerEmoteComponent = null;
	public PlayerEmoteComponent PlayerEmoteComponent => EcsHelper.GetComponentRef(ref __internalPlayerEmoteComponent, this, ComponentType.PlayerEmoteComponent);

	#endregion

	#region PlayerFallDamageComponent
	PlayerFallDamageComponent __internalPlayerFallDamageComponent = null;
	public PlayerFallDamageComponent PlayerFallDamageComponent => EcsHelper.GetComponentRef(ref __internalPlayerFallDamageComponent, this, ComponentType.PlayerFallDamageComponent);

	#endregion

	#region PlayerGoldAttractorComponent
	PlayerGoldAttractorComponent __internalPlayerGoldAttractorComponent = null;
	public PlayerGoldAttractorComponent PlayerGoldAttractorComponent => EcsHelper.GetComponentRef(ref __internalPlayerGoldAttractorComponent, this, ComponentType.PlayerGoldAttractorComponent);

	#endregion

	#region PlayerHandSlotComponent
	PlayerHandSlotComponent __internalPlayerHandSlotComponent = null;
	public PlayerHandSlotComponent PlayerHandSlotComponent => EcsHelper.GetComponentRef(ref __internalPlayerHandSlotComponent, this, ComponentType.PlayerHandSlotComponent);

	#endregion

	#region PlayerHealthComponent
	PlayerHealthComponent __internalPlayerHealthComponent = null;
	public PlayerHealthComponent PlayerHealthComponent => EcsHelper.GetComponentRef(ref __internalPlayerHealthComponent, this, ComponentType.PlayerHealthComponent);

	#endregion

	#region PlayerHealthDrainComponent
	PlayerHealthDrainComponent __internalPlayerHealthDrainComponent = null;
	public PlayerHealthDrainComponent PlayerHealthDrainComponent => EcsHelper.GetComponentRef(ref __internalPlayerHealthDrainComponent, this, ComponentType.PlayerHealthDrainComponent);

	#endregion

	#region PlayerHonkComponent
	PlayerHonkComponent __internalPlayerHonkComponent = null;
	public PlayerHonkComponent PlayerHonkComponent => EcsHelper.GetComponentRef(ref __internalPlayerHonkComponent, this, ComponentType.PlayerHonkComponent);

	#endregion

	#region PlayerJourneyRecordComponent
	PlayerJourneyRecordComponent __internalPlayerJourneyRecordComponent = null;
	public PlayerJourneyRecordComponent PlayerJourneyRecordComponent => EcsHelper.GetComponentRef(ref __internalPlayerJourneyRecordComponent, this, ComponentType.PlayerJourneyRecordComponent);

	#endregion

	#region PlayerLateJoinComponent
	PlayerLateJoinComponent __internalPlayerLateJoinComponent = null;
	public PlayerLateJoinComponent PlayerLateJoinComponent => EcsHelper.GetComponentRef(ref __internalPlayerLateJoinComponent, this, ComponentType.PlayerLateJoinComponent);

	#endregion

	#region PlayerMaterialBootComponent
	PlayerMaterialBootComponent __internalPlayerMaterialBootComponent = null;
	public PlayerMaterialBootComponent PlayerMaterialBootComponent => EcsHelper.GetComponentRef(ref __internalPlayerMaterialBootComponent, this, ComponentType.PlayerMaterialBootComponent);

	#endregion

	#region PlayerMeshComponent
	PlayerMeshComponent __internalPlayerMeshComponent = null;
	public PlayerMeshComponent PlayerMeshComponent => EcsHelper.GetComponentRef(ref __internalPlayerMeshComponent, this, ComponentType.PlayerMeshComponent);

	#endregion

	#region PlayerMonitorComponent
	PlayerMonitorComponent __internalPlayerMonitorComponent = null;
	public PlayerMonitorComponent PlayerMonitorComponent => EcsHelper.GetComponentRef(ref __internalPlayerMonitorComponent, this, ComponentType.PlayerMonitorComponent);

	#endregion

	#region PlayerMovementSoundComponent
	PlayerMovementSoundComponent __internalPlayerMovementSoundComponent = null;
	public PlayerMovementSoundComponent PlayerMovementSoundComponent => EcsHelper.GetComponentRef(ref __internalPlayerMovementSoundComponent, this, ComponentType.PlayerMovementSoundComponent);

	#endregion

	#region PlayerPickaxeComponent
	PlayerPickaxeComponent __internalPlayerPickaxeComponent = null;
	public PlayerPickaxeComponent PlayerPickaxeComponent => EcsHelper.GetComponentRef(ref __internalPlayerPickaxeComponent, this, ComponentType.PlayerPickaxeComponent);

	#endregion

	#region PlayerPingingComponent
	PlayerPingingComponent __internalPlayerPingingComponent = null;
	public PlayerPingingComponent PlayerPingingComponent => EcsHelper.GetComponentRef(ref __internalPlayerPingingComponent, this, ComponentType.PlayerPingingComponent);

	#endregion

	#region PlayerProgressionComponent
	PlayerProgressionComponent __internalPlayerProgressionComponent = null;
	public PlayerProgressionComponent PlayerProgressionComponent => EcsHelper.GetComponentRef(ref __internalPlayerProgressionComponent, this, ComponentType.PlayerProgressionComponent);

	#endregion

	#region PlayerReviveComponent
	PlayerReviveComponent __internalPlayerReviveComponent = null;
	public PlayerReviveComponent PlayerReviveComponent => EcsHelper.GetComponentRef(ref __internalPlayerReviveComponent, this, ComponentType.PlayerReviveComponent);

	#endregion

	#region PlayerSkeletonComponent
	PlayerSkeletonComponent __internalPlayerSkeletonComponent = null;
	public PlayerSkeletonComponent PlayerSkeletonComponent => EcsHelper.GetComponentRef(ref __internalPlayerSkeletonComponent, this, ComponentType.PlayerSkeletonComponent);

	#endregion

	#region PlayerSlideEffectComponent
	PlayerSlideEffectComponent __internalPlayerSlideEffectComponent = null;
	public PlayerSlideEffectComponent PlayerSlideEffectComponent => EcsHelper.GetComponentRef(ref __internalPlayerSlideEffectComponent, this, ComponentType.PlayerSlideEffectComponent);

	#endregion

	#region PlayerSpectateOnDeathComponent
	PlayerSpectateOnDeathComponent __internalPlayerSpectateOnDeathComponent = null;
	public PlayerSpectateOnDeathComponent PlayerSpectateOnDeathComponent => EcsHelper.GetComponentRef(ref __internalPlayerSpectateOnDeathComponent, this, ComponentType.PlayerSpectateOnDeathComponent);

	#endregion

	#region PlayerTeleportEffectComponent
	PlayerTeleportEffectComponent __internalPlayerTeleportEffectComponent = null;
	public PlayerTeleportEffectComponent PlayerTeleportEffectComponent => EcsHelper.GetComponentRef(ref __internalPlayerTeleportEffectComponent, this, ComponentType.PlayerTeleportEffectComponent);

	#endregion

	#region PlayerToastComponent
	PlayerToastComponent __internalPlayerToastComponent = null;
	public PlayerToastComponent PlayerToastComponent => EcsHelper.GetComponentRef(ref __internalPlayerToastComponent, this, ComponentType.PlayerToastComponent);

	#endregion

	#region PlayerUnconsciousComponent
	PlayerUnconsciousComponent __internalPlayerUnconsciousComponent = null;
	public PlayerUnconsciousComponent PlayerUnconsciousComponent => EcsHelper.GetComponentRef(ref __internalPlayerUnconsciousComponent, this, ComponentType.PlayerUnconsciousComponent);

	#endregion

	#region ProceduralCaveComponent
	ProceduralCaveComponent __internalProceduralCaveComponent = null;
	public ProceduralCaveComponent ProceduralCaveComponent => EcsHelper.GetComponentRef(ref __internalProceduralCaveComponent, this, ComponentType.ProceduralCaveComponent);

	#endregion

	#region ProjectileRagdollComponent
	ProjectileRagdollComponent __internalProjectileRagdollComponent = null;
	public ProjectileRagdollComponent ProjectileRagdollComponent => EcsHelper.GetComponentRef(ref __internalProjectileRagdollComponent, this, ComponentType.ProjectileRagdollComponent);

	#endregion

	#region PuppyColorComponent
	PuppyColorComponent __internalPuppyColorComponent = null;
	public PuppyColorComponent PuppyColorComponent => EcsHelper.GetComponentRef(ref __internalPuppyColorComponent, this, ComponentType.PuppyColorComponent);

	#endregion

	#region RagdollComponent
	RagdollComponent __internalRagdollComponent = null;
	public RagdollComponent RagdollComponent => EcsHelper.GetComponentRef(ref __internalRagdollComponent, this, ComponentType.RagdollComponent);

	#endregion

	#region RandomBarkComponent
	RandomBarkComponent __internalRandomBarkComponent = null;
	public RandomBarkComponent RandomBarkComponent => EcsHelper.GetComponentRef(ref __internalRandomBarkComponent, this, ComponentType.RandomBarkComponent);

	#endregion

	#region RandomScaleSeedPositionComponent
	RandomScaleSeedPositionComponent __internalRandomScaleSeedPositionComponent = null;
	public RandomScaleSeedPositionComponent RandomScaleSeedPositionComponent => EcsHelper.GetComponentRef(ref __internalRandomScaleSeedPositionComponent, this, ComponentType.RandomScaleSeedPositionComponent);

	#endregion

	#region ReviveOnKillComponent
	ReviveOnKillComponent __internalReviveOnKillComponent = null;
	public ReviveOnKillComponent ReviveOnKillComponent => EcsHelper.GetComponentRef(ref __internalReviveOnKillComponent, this, ComponentType.ReviveOnKillComponent);

	#endregion

	#region RotateComponent
	RotateComponent __internalRotateComponent = null;
	public RotateComponent RotateComponent => EcsHelper.GetComponentRef(ref __internalRotateComponent, this, ComponentType.RotateComponent);

	#endregion

	#region ScreenshotComponent
	ScreenshotComponent __internalScreenshotComponent = null;
	public ScreenshotComponent ScreenshotComponent => EcsHelper.GetComponentRef(ref __internalScreenshotComponent, this, ComponentType.ScreenshotComponent);

	#endregion

	#region SetShaderParamOnCompatibilityRendererComponent
	SetShaderParamOnCompatibilityRendererComponent __internalSetShaderParamOnCompatibilityRendererComponent = null;
	public SetShaderParamOnCompatibilityRendererComponent SetShaderParamOnCompatibilityRendererComponent => EcsHelper.GetComponentRef(ref __internalSetShaderParamOnCompatibilityRendererComponent, this, ComponentType.SetShaderParamOnCompatibilityRendererComponent);

	#endregion

	#region ShakeComponent
	ShakeComponent __internalShakeComponent = null;
	public ShakeComponent ShakeComponent => EcsHelper.GetComponentRef(ref __internalShakeComponent, this, ComponentType.ShakeComponent);

	#endregion

	#region ShowRandomMeshComponent
	ShowRandomMeshComponent __internalShowRandomMeshComponent = null;
	public ShowRandomMeshComponent ShowRandomMeshComponent => EcsHelper.GetComponentRef(ref __internalShowRandomMeshComponent, this, ComponentType.ShowRandomMeshComponent);

	#endregion

	#region SpawnEntityOnDeathComponent
	SpawnEntityOnDeathComponent __internalSpawnEntityOnDeathComponent = null;
	public SpawnEntityOnDeathComponent SpawnEntityOnDeathComponent => EcsHelper.GetComponentRef(ref __internalSpawnEntityOnDeathComponent, this, ComponentType.SpawnEntityOnDeathComponent);

	#endregion

	#region SpawnGoldOnDeathComponent
	SpawnGoldOnDeathComponent __internalSpawnGoldOnDeathComponent = null;
	public SpawnGoldOnDeathComponent SpawnGoldOnDeathComponent => EcsHelper.GetComponentRef(ref __internalSpawnGoldOnDeathComponent, this, ComponentType.SpawnGoldOnDeathComponent);

	#endregion

	#region SpawnGrenadesOnExplosionComponent
	SpawnGrenadesOnExplosionComponent __internalSpawnGrenadesOnExplosionComponent = null;
	public SpawnGrenadesOnExplosionComponent SpawnGrenadesOnExplosionComponent => EcsHelper.GetComponentRef(ref __internalSpawnGrenadesOnExplosionComponent, this, ComponentType.SpawnGrenadesOnExplosionComponent);

	#endregion

	#region SpittingEnemyComponent
	SpittingEnemyComponent __internalSpittingEnemyComponent = null;
	public SpittingEnemyComponent SpittingEnemyComponent => EcsHelper.GetComponentRef(ref __internalSpittingEnemyComponent, this, ComponentType.SpittingEnemyComponent);

	#endregion

	#region StickyComponent
	StickyComponent __internalStickyComponent = null;
	public StickyComponent StickyComponent => EcsHelper.GetComponentRef(ref __internalStickyComponent, this, ComponentType.StickyComponent);

	#endregion

	#region StunAreaComponent
	StunAreaComponent __internalStunAreaComponent = null;
	public StunAreaComponent StunAreaComponent => EcsHelper.GetComponentRef(ref __internalStunAreaComponent, this, ComponentType.StunAreaComponent);

	#endregion

	#region TalkAnimationBlendComponent
	TalkAnimationBlendComponent __internalTalkAnimationBlendComponent = null;
	public TalkAnimationBlendComponent TalkAnimationBlendComponent => EcsHelper.GetComponentRef(ref __internalTalkAnimationBlendComponent, this, ComponentType.TalkAnimationBlendComponent);

	#endregion

	#region ThrowFlareComponent
	ThrowFlareComponent __internalThrowFlareComponent = null;
	public ThrowFlareComponent ThrowFlareComponent => EcsHelper.GetComponentRef(ref __internalThrowFlareComponent, this, ComponentType.ThrowFlareComponent);

	#endregion

	#region TrackerHatNumberComponent
	TrackerHatNumberComponent __internalTrackerHatNumberComponent = null;
	public TrackerHatNumberComponent TrackerHatNumberComponent => EcsHelper.GetComponentRef(ref __internalTrackerHatNumberComponent, this, ComponentType.TrackerHatNumberComponent);

	#endregion

	#region TreasureComponent
	TreasureComponent __internalTreasureComponent = null;
	public TreasureComponent TreasureComponent => EcsHelper.GetComponentRef(ref __internalTreasureComponent, this, ComponentType.TreasureComponent);

	#endregion

	#region VoxelFieldComponent
	VoxelFieldComponent __internalVoxelFieldComponent = null;
	/// <summary>
	/// VoxelFieldComponent and VoxelFieldInstance (further down) are separate types with separate
	/// fields and keys, so reading one never fills the other's field.
	/// </summary>
	public VoxelFieldComponent VoxelFieldComponent => EcsHelper.GetComponentRef(ref __internalVoxelFieldComponent, this, ComponentType.VoxelFieldComponent);

	#endregion

	#region WaterBubbleComponent
	WaterBubbleComponent __internalWaterBubbleComponent = null;
	public WaterBubbleComponent WaterBubbleComponent => EcsHelper.GetComponentRef(ref __internalWaterBubbleComponent, this, ComponentType.WaterBubbleComponent);

	#endregion

	#region WinGameOnDeathComponent
	WinGameOnDeathComponent __internalWinGameOnDeathComponent = null;
	public WinGameOnDeathComponent WinGameOnDeathComponent => EcsHelper.GetComponentRef(ref __internalWinGameOnDeathComponent, this, ComponentType.WinGameOnDeathComponent);

	#endregion

	#region WorldEnvironmentBlendComponent
	WorldEnvironmentBlendComponent __internalWorldEnvironmentBlendComponent = null;
	public WorldEnvironmentBlendComponent WorldEnvironmentBlendComponent => EcsHelper.GetComponentRef(ref __internalWorldEnvironmentBlendComponent, this, ComponentType.WorldEnvironmentBlendComponent);

	#endregion

	#region WorldEnvironmentSettingsComponent
	WorldEnvironmentSettingsComponent __internalWorldEnvironmentSettingsComponent = null;
	public WorldEnvironmentSettingsComponent WorldEnvironmentSettingsComponent => EcsHelper.GetComponentRef(ref __internalWorldEnvironmentSettingsComponent, this, ComponentType.WorldEnvironmentSettingsComponent);

	#endregion

	#region WormMovementComponent
	WormMovementComponent __internalWormMovementComponent = null;
	public WormMovementComponent WormMovementComponent => EcsHelper.GetComponentRef(ref __internalWormMovementComponent, this, ComponentType.WormMovementComponent);

	#endregion

	#region WormSpawnComponent
	WormSpawnComponent __internalWormSpawnComponent = null;
	public WormSpawnComponent WormSpawnComponent => EcsHelper.GetComponentRef(ref __internalWormSpawnComponent, this, ComponentType.WormSpawnComponent);

	#endregion

	#region ZiplineComponent
	ZiplineComponent __internalZiplineComponent = null;
	public ZiplineComponent ZiplineComponent => EcsHelper.GetComponentRef(ref __internalZiplineComponent, this, ComponentType.ZiplineComponent);

	#endregion

	#region ZiplineUserComponent
	ZiplineUserComponent __internalZiplineUserComponent = null;
	public ZiplineUserComponent ZiplineUserComponent => EcsHelper.GetComponentRef(ref __internalZiplineUserComponent, this, ComponentType.ZiplineUserComponent);

	#endregion

	#region InteractableColliderTrackingComponent
	/// <summary>
	/// Declaration order among these accessors has no effect on behaviour, because each pair
	/// touches only its own field and key.
	/// </summary>
	InteractableColliderTrackingComponent __internalInteractableColliderTrackingComponent = null;
	public InteractableColliderTrackingComponent InteractableColliderTrackingComponent => EcsHelper.GetComponentRef(ref __internalInteractableColliderTrackingComponent, this, ComponentType.InteractableColliderTrackingComponent);

	#endregion

	#region InteractableComponent
	InteractableComponent __internalInteractableComponent = null;
	public InteractableComponent InteractableComponent => EcsHelper.GetComponentRef(ref __internalInteractableComponent, this, ComponentType.InteractableComponent);

	#endregion

	#region InteractableHolderComponent
	InteractableHolderComponent __internalInteractableHolderComponent = null;
	public InteractableHolderComponent InteractableHolderComponent => EcsHelper.GetComponentRef(ref __internalInteractableHolderComponent, this, ComponentType.InteractableHolderComponent);

	#endregion

	#region GenerateBlobOnContactComponent
	GenerateBlobOnContactComponent __internalGenerateBlobOnContactComponent = null;
	public GenerateBlobOnContactComponent GenerateBlobOnContactComponent => EcsHelper.GetComponentRef(ref __internalGenerateBlobOnContactComponent, this, ComponentType.GenerateBlobOnContactComponent);

	#endregion

	#region GenerateBridgeTrajectoryComponent
	GenerateBridgeTrajectoryComponent __internalGenerateBridgeTrajectoryComponent = null;
	public GenerateBridgeTrajectoryComponent GenerateBridgeTrajectoryComponent => EcsHelper.GetComponentRef(ref __internalGenerateBridgeTrajectoryComponent, this, ComponentType.GenerateBridgeTrajectoryComponent);

	#endregion

	#region GenerateSpikeOnBounceComponent
	GenerateSpikeOnBounceComponent __internalGenerateSpikeOnBounceComponent = null;
	public GenerateSpikeOnBounceComponent GenerateSpikeOnBounceComponent => EcsHelper.GetComponentRef(ref __internalGenerateSpikeOnBounceComponent, this, ComponentType.GenerateSpikeOnBounceComponent);

	#endregion

	#region InteractableActivateFreezeBootComponent
	InteractableActivateFreezeBootComponent __internalInteractableActivateFreezeBootComponent = null;
	public InteractableActivateFreezeBootComponent InteractableActivateFreezeBootComponent => EcsHelper.GetComponentRef(ref __internalInteractableActivateFreezeBootComponent, this, ComponentType.InteractableActivateFreezeBootComponent);

	#endregion

	#region InteractableBatHornComponent
	InteractableBatHornComponent __internalInteractableBatHornComponent = null;
	public InteractableBatHornComponent InteractableBatHornComponent => EcsHelper.GetComponentRef(ref __internalInteractableBatHornComponent, this, ComponentType.InteractableBatHornComponent);

	#endregion

	#region InteractableBatteryComponent
	InteractableBatteryComponent __internalInteractableBatteryComponent = null;
	public InteractableBatteryComponent InteractableBatteryComponent => EcsHelper.GetComponentRef(ref __internalInteractableBatteryComponent, this, ComponentType.InteractableBatteryComponent);

	#endregion

	#region InteractableCameraComponent
	InteractableCameraComponent __internalInteractableCameraComponent = null;
	public InteractableCameraComponent InteractableCameraComponent => EcsHelper.GetComponentRef(ref __internalInteractableCameraComponent, this, ComponentType.InteractableCameraComponent);

	#endregion

	#region InteractableCrownComponent
	InteractableCrownComponent __internalInteractableCrownComponent = null;
	public InteractableCrownComponent InteractableCrownComponent => EcsHelper.GetComponentRef(ref __internalInteractableCrownComponent, this, ComponentType.InteractableCrownComponent);

	#endregion

	#region InteractableDogHoleComponent
	InteractableDogHoleComponent __internalInteractableDogHoleComponent = null;
	public InteractableDogHoleComponent InteractableDogHoleComponent => EcsHelper.GetComponentRef(ref __internalInteractableDogHoleComponent, this, ComponentType.InteractableDogHoleComponent);

	#endregion

	#region InteractableDogPoopComponent
	InteractableDogPoopComponent __internalInteractableDogPoopComponent = null;
	public InteractableDogPoopComponent InteractableDogPoopComponent => EcsHelper.GetComponentRef(ref __internalInteractableDogPoopComponent, this, ComponentType.InteractableDogPoopComponent);

	#endregion

	#region InteractableDrillerComponent
	InteractableDrillerComponent __internalInteractableDrillerComponent = null;
	public InteractableDrillerComponent InteractableDrillerComponent => EcsHelper.GetComponentRef(ref __internalInteractableDrillerComponent, this, ComponentType.InteractableDrillerComponent);

	#endregion

	#region InteractableDrillLauncherComponent
	InteractableDrillLauncherComponent __internalInteractableDrillLauncherComponent = null;
	public InteractableDrillLauncherComponent InteractableDrillLauncherComponent => EcsHelper.GetComponentRef(ref __internalInteractableDrillLauncherComponent, this, ComponentType.InteractableDrillLauncherComponent);

	#endregion

	#region InteractableExtractorComponent
	InteractableExtractorComponent __internalInteractableExtractorComponent = null;
	public InteractableExtractorComponent InteractableExtractorComponent => EcsHelper.GetComponentRef(ref __internalInteractableExtractorComponent, this, ComponentType.InteractableExtractorComponent);

	#endregion

	#region InteractableFeedFoodToPlayer
	InteractableFeedFoodToPlayer __internalInteractableFeedFoodToPlayer = null;
	/// <summary>
	/// Another name without the Component suffix, handled exactly like the suffixed ones, with a
	/// matching key name.
	/// </summary>
	public InteractableFeedFoodToPlayer InteractableFeedFoodToPlayer => EcsHelper.GetComponentRef(ref __internalInteractableFeedFoodToPlayer, this, ComponentType.InteractableFeedFoodToPlayer);

	#endregion

	#region InteractableFireworksComponent
	InteractableFireworksComponent __internalInteractableFireworksComponent = null;
	public InteractableFireworksComponent InteractableFireworksComponent => EcsHelper.GetComponentRef(ref __internalInteractableFireworksComponent, this, ComponentType.InteractableFireworksComponent);

	#endregion

	#region InteractableFlareComponent
	InteractableFlareComponent __internalInteractableFlareComponent = null;
	public InteractableFlareComponent InteractableFlareComponent => EcsHelper.GetComponentRef(ref __internalInteractableFlareComponent, this, ComponentType.InteractableFlareComponent);

	#endregion

	#region InteractableFoodVoiceModifierComponent
	InteractableFoodVoiceModifierComponent __internalInteractableFoodVoiceModifierComponent = null;
	public InteractableFoodVoiceModifierComponent InteractableFoodVoiceModifierComponent => EcsHelper.GetComponentRef(ref __internalInteractableFoodVoiceModifierComponent, this, ComponentType.InteractableFoodVoiceModifierComponent);

	#endregion

	#region InteractableGravityModifierComponent
	InteractableGravityModifierComponent __internalInteractableGravityModifierComponent = null;
	public InteractableGravityModifierComponent InteractableGravityModifierComponent => EcsHelper.GetComponentRef(ref __internalInteractableGravityModifierComponent, this, ComponentType.InteractableGravityModifierComponent);

	#endregion

	#region InteractableGrenadeComponent
	InteractableGrenadeComponent __internalInteractableGrenadeComponent = null;
	public InteractableGrenadeComponent InteractableGrenadeComponent => EcsHelper.GetComponentRef(ref __internalInteractableGrenadeComponent, this, ComponentType.InteractableGrenadeComponent);

	#endregion

	#region InteractableGunComponent
	InteractableGunComponent __internalInteractableGunComponent = null;
	public InteractableGunComponent InteractableGunComponent => EcsHelper.GetComponentRef(ref __internalInteractableGunComponent, this, ComponentType.InteractableGunComponent);

	#endregion

	#region InteractableHealthPotionComponent
	InteractableHealthPotionComponent __internalInteractableHealthPotionComponent = null;
	public InteractableHealthPotionComponent InteractableHealthPotionComponent => EcsHelper.GetComponentRef(ref __internalInteractableHealthPotionComponent, this, ComponentType.InteractableHealthPotionComponent);

	#endregion

	#region InteractableLaserGunComponent
	InteractableLaserGunComponent __internalInteractableLaserGunComponent = null;
	public InteractableLaserGunComponent InteractableLaserGunComponent => EcsHelper.GetComponentRef(ref __internalInteractableLaserGunComponent, this, ComponentType.InteractableLaserGunComponent);

	#endregion

	#region InteractableLoadLevelComponent
	InteractableLoadLevelComponent __internalInteractableLoadLevelComponent = null;
	public InteractableLoadLevelComponent InteractableLoadLevelComponent => EcsHelper.GetComponentRef(ref __internalInteractableLoadLevelComponent, this, ComponentType.InteractableLoadLevelComponent);

	#endregion

	#region InteractableMegaphoneComponent
	InteractableMegaphoneComponent __internalInteractableMegaphoneComponent = null;
	public InteractableMegaphoneComponent InteractableMegaphoneComponent => EcsHelper.GetComponentRef(ref __internalInteractableMegaphoneComponent, this, ComponentType.InteractableMegaphoneComponent);

	#endregion

	#region InteractablePickupItemComponent
	InteractablePickupItemComponent __internalInteractablePickupItemComponent = null;
	public InteractablePickupItemComponent InteractablePickupItemComponent => EcsHelper.GetComponentRef(ref __internalInteractablePickupItemComponent, this, ComponentType.InteractablePickupItemComponent);

	#endregion

	#region InteractablePlaySoundComponent
	InteractablePlaySoundComponent __internalInteractablePlaySoundComponent = null;
	public InteractablePlaySoundComponent InteractablePlaySoundComponent => EcsHelper.GetComponentRef(ref __internalInteractablePlaySoundComponent, this, ComponentType.InteractablePlaySoundComponent);

	#endregion

	#region InteractableReviveAllComponent
	InteractableReviveAllComponent __internalInteractableReviveAllComponent = null;
	public InteractableReviveAllComponent InteractableReviveAllComponent => EcsHelper.GetComponentRef(ref __internalInteractableReviveAllComponent, this, ComponentType.InteractableReviveAllComponent);

	#endregion

	#region InteractableSetUnconsciousComponent
	InteractableSetUnconsciousComponent __internalInteractableSetUnconsciousComponent = null;
	public InteractableSetUnconsciousComponent InteractableSetUnconsciousComponent => EcsHelper.GetComponentRef(ref __internalInteractableSetUnconsciousComponent, this, ComponentType.InteractableSetUnconsciousComponent);

	#endregion

	#region InteractableShowCharacterEditorComponent
	InteractableShowCharacterEditorComponent __internalInteractableShowCharacterEditorComponent = null;
	public InteractableShowCharacterEditorComponent InteractableShowCharacterEditorComponent => EcsHelper.GetComponentRef(ref __internalInteractableShowCharacterEditorComponent, this, ComponentType.InteractableShowCharacterEditorComponent);

	#endregion

	#region InteractableShowGameCustomizerComponent
	InteractableShowGameCustomizerComponent __internalInteractableShowGameCustomizerComponent = null;
	public InteractableShowGameCustomizerComponent InteractableShowGameCustomizerComponent => EcsHelper.GetComponentRef(ref __internalInteractableShowGameCustomizerComponent, this, ComponentType.InteractableShowGameCustomizerComponent);

	#endregion

	#region InteractableShowInviteOverlayComponent
	InteractableShowInviteOverlayComponent __internalInteractableShowInviteOverlayComponent = null;
	public InteractableShowInviteOverlayComponent InteractableShowInviteOverlayComponent => EcsHelper.GetComponentRef(ref __internalInteractableShowInviteOverlayComponent, this, ComponentType.InteractableShowInviteOverlayComponent);

	#endregion

	#region InteractableSpawnerComponent
	InteractableSpawnerComponent __internalInteractableSpawnerComponent = null;
	public InteractableSpawnerComponent InteractableSpawnerComponent => EcsHelper.GetComponentRef(ref __internalInteractableSpawnerComponent, this, ComponentType.InteractableSpawnerComponent);

	#endregion

	#region InteractableStartDrillerComponent
	InteractableStartDrillerComponent __internalInteractableStartDrillerComponent = null;
	public InteractableStartDrillerComponent InteractableStartDrillerComponent => EcsHelper.GetComponentRef(ref __internalInteractableStartDrillerComponent, this, ComponentType.InteractableStartDrillerComponent);

	#endregion

	#region InteractableTeleporterComponent
	InteractableTeleporterComponent __internalInteractableTeleporterComponent = null;
	public InteractableTeleporterComponent InteractableTeleporterComponent => EcsHelper.GetComponentRef(ref __internalInteractableTeleporterComponent, this, ComponentType.InteractableTeleporterComponent);

	#endregion

	#region InteractableThumperComponent
	InteractableThumperComponent __internalInteractableThumperComponent = null;
	public InteractableThumperComponent InteractableThumperComponent => EcsHelper.GetComponentRef(ref __internalInteractableThumperComponent, this, ComponentType.InteractableThumperComponent);

	#endregion

	#region InteractableTreasureChestComponent
	InteractableTreasureChestComponent __internalInteractableTreasureChestComponent = null;
	public InteractableTreasureChestComponent InteractableTreasureChestComponent => EcsHelper.GetComponentRef(ref __internalInteractableTreasureChestComponent, this, ComponentType.InteractableTreasureChestComponent);

	#endregion

	#region InteractableUnlockDogBallAchievementComponent
	InteractableUnlockDogBallAchievementComponent __internalInteractableUnlockDogBallAchievementComponent = null;
	public InteractableUnlockDogBallAchievementComponent InteractableUnlockDogBallAchievementComponent => EcsHelper.GetComponentRef(ref __internalInteractableUnlockDogBallAchievementComponent, this, ComponentType.InteractableUnlockDogBallAchievementComponent);

	#endregion

	#region InteractableVendingMachineComponent
	InteractableVendingMachineComponent __internalInteractableVendingMachineComponent = null;
	public InteractableVendingMachineComponent InteractableVendingMachineComponent => EcsHelper.GetComponentRef(ref __internalInteractableVendingMachineComponent, this, ComponentType.InteractableVendingMachineComponent);

	#endregion

	#region InteractableWinComponent
	InteractableWinComponent __internalInteractableWinComponent = null;
	public InteractableWinComponent InteractableWinComponent => EcsHelper.GetComponentRef(ref __internalInteractableWinComponent, this, ComponentType.InteractableWinComponent);

	#endregion

	#region InteractableZiplineLauncherComponent
	InteractableZiplineLauncherComponent __internalInteractableZiplineLauncherComponent = null;
	public InteractableZiplineLauncherComponent InteractableZiplineLauncherComponent => EcsHelper.GetComponentRef(ref __internalInteractableZiplineLauncherComponent, this, ComponentType.InteractableZiplineLauncherComponent);

	#endregion

	#region InverseExplosionSnakeComponent
	InverseExplosionSnakeComponent __internalInverseExplosionSnakeComponent = null;
	public InverseExplosionSnakeComponent InverseExplosionSnakeComponent => EcsHelper.GetComponentRef(ref __internalInverseExplosionSnakeComponent, this, ComponentType.InverseExplosionSnakeComponent);

	#endregion

	#region SpawnMeshOnBounceComponent
	SpawnMeshOnBounceComponent __internalSpawnMeshOnBounceComponent = null;
	public SpawnMeshOnBounceComponent SpawnMeshOnBounceComponent => EcsHelper.GetComponentRef(ref __internalSpawnMeshOnBounceComponent, this, ComponentType.SpawnMeshOnBounceComponent);

	#endregion

	#region InteractionComponent
	InteractionComponent __internalInteractionComponent = null;
	public InteractionComponent InteractionComponent => EcsHelper.GetComponentRef(ref __internalInteractionComponent, this, ComponentType.InteractionComponent);

	#endregion
	#region NetworkTransformComponent
	NetworkTransformComponent __internalNetworkTransformComponent = null;
	/// <summary>
	/// Like every accessor here, it resolves through the helper with this camera entity as the
	/// owner, so it reflects this node's components and not the player's, even though this node is
	/// a child of the player after OnStart.
	/// </summary>
	public NetworkTransformComponent NetworkTransformComponent => EcsHelper.GetComponentRef(ref __internalNetworkTransformComponent, this, ComponentType.NetworkTransformComponent);

	#endregion

	#region RotateHolderComponent
	RotateHolderComponent __internalRotateHolderComponent = null;
	public RotateHolderComponent RotateHolderComponent => EcsHelper.GetComponentRef(ref __internalRotateHolderComponent, this, ComponentType.RotateHolderComponent);
	#endregion

	#region ChunkEntityComponent
	ChunkEntityComponent __internalChunkEntityComponent = null;
	public ChunkEntityComponent ChunkEntityComponent => EcsHelper.GetComponentRef(ref __internalChunkEntityComponent, this, ComponentType.ChunkEntityComponent);
	#endregion

	#region ChunkLoaderComponent
	ChunkLoaderComponent __internalChunkLoaderComponent = null;
	public ChunkLoaderComponent ChunkLoaderComponent => EcsHelper.GetComponentRef(ref __internalChunkLoaderComponent, this, ComponentType.ChunkLoaderComponent);
	#endregion

	#region VoxelFieldInstance
	VoxelFieldInstance __internalVoxelFieldInstance = null;
	/// <summary>
	/// The ComponentType member used here is VoxelFieldInstance, matching the field's type name
	/// exactly.
	/// </summary>
	public VoxelFieldInstance VoxelFieldInstance => EcsHelper.GetComponentRef(ref __internalVoxelFieldInstance, this, ComponentType.VoxelFieldInstance);
	#endregion
	#region TestComponent
	TestComponent __internalTestComponent = null;
	public TestComponent TestComponent => EcsHelper.GetComponentRef(ref __internalTestComponent, this, ComponentType.TestComponent);
	#endregion
	#region StatsRuntimeComponent
	StatsRuntimeComponent __internalStatsRuntimeComponent = null;
	public StatsRuntimeComponent StatsRuntimeComponent => EcsHelper.GetComponentRef(ref __internalStatsRuntimeComponent, this, ComponentType.StatsRuntimeComponent);

	#endregion
	/// <summary>
	/// AggressiveInlining is only a hint to the JIT, which may or may not inline the call. The
	/// returned value is the same either way.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	public LifecycleUpdateType GetUpdateType()
	{
		// A constant answer that tells the lifecycle code which kind of update this entity wants;
		// OnUpdate is the per-update handler that this class implements.
		return LifecycleUpdateType.Update;
	}

	/// <summary>
	/// Public, so callers other than _Notification can feed notifications through the same path.
	/// The object is passed twice because it implements both IEntity and ILifecycleHandler.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);

	#endregion
}
