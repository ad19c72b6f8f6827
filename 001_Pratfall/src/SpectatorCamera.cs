/*
 * Runs an orbiting spectator camera that follows a chosen node, turns mouse and gamepad look input
 * into pitch and yaw, and publishes the camera and orbit-center positions as network variables so
 * every peer can move the owning player's voice audio to where the camera is. OnReady registers
 * the three synced values; only the authority peer with no free-fly camera keeps Camera, captures
 * the mouse and detaches CameraParent, while every other peer frees Camera. _Input and _Process
 * change the angles, _PhysicsProcess places the camera on a sphere around the followed node, and
 * _Process on all peers eases the voice audio toward the synced positions. Spectate switches which
 * player's chunk meshes are shown and retargets the HUD and inventory, and OnDestroy hands both
 * back to the local player.
 */
using Godot;
using System;
using System.Linq;
using System.Net.Sockets;

//#dont_generate_component
[Icon("res://addons/tdd_shared_code/editor/icons/entity.svg")]
public partial class SpectatorCamera : Node3D, IEntity
{
    [Export]
    public Camera3D Camera;

    [Export]
    public Node3D CameraParent;

    [ExportGroup("Camera")]
    [Export]
    public float MouseSensitivity = 0.001f; //sensitivity for mouse movement

    [Export]
    public float GamepadSensitivity = 2f; //sensitivity for gamepad movement    

    [Export]
    public float CameraDistance = 6f; // initial distance from camera

    [Export]
    public float CameraMinDistance = 1f; // minimum zoom distance

    [Export]
    public float CameraMaxDistance = 6f; // maximum zoom distance

    [Export]
    public float CameraZoomSpeed = 2f; // speed of zooming in and out

    [Export]
    public float VerticalRotationMin = -60f; // minimum vertical rotation (degrees)

    [Export]
    public float VerticalRotationMax = 60f; // maximum vertical rotation (degrees)

    [Export]
    public float CameraCollisionOffset = 0.2f; // offset distance for collision

    [Export]
    public float PositionLerpSpeed = 5f; // speed of camera position interpolation

    [Export]
    public float RotationLerpSpeed = 5f; // speed of camera rotation interpolation

    [Export]
    public float CameraPositionLerpSpeed = 10f; // speed of following the spectated node

    [Export]
    public Vector3 TargetOffset = new Vector3(0, 1.2f, 0); // offset above target
    /// <summary>
    /// Not exported; when true, _Process lets the previous and next actions cycle through players.
    /// </summary>
    public bool AllowedToSpectateOtherPlayers;

    /// <summary>
    /// Both angles are in radians; only pitch is clamped, to the degree limits converted with
    /// DegToRad, and yaw grows without bound.
    /// </summary>
    private float _cameraRotationX; // vertical rotation (pitch)
    private float _cameraRotationY; // horizontal rotation (yaw)
    /// <summary>
    /// Mirrors CameraDistance; it is set in OnReady and on every physics step.
    /// </summary>
    private float _currentCameraDistance;
    
    /// <summary>
    /// Stays null until Spectate is called, and while it is not valid the pivot is not moved toward
    /// any target.
    /// </summary>
    private Node3D _spectatedNode = null;

    /// <summary>
    /// When its Value is valid, every peer steers that player's voice audio from the two positions
    /// below.
    /// </summary>
    public readonly NetworkVarNetworkComponent OwningPlayerNetworkCmp = new NetworkVarNetworkComponent(null);
    /// <summary>
    /// Written only by the peer that keeps Camera, in UpdateCameraPosition, and read by every peer
    /// in _Process.
    /// </summary>
    private readonly NetworkVarVector3 _cameraPosition = new NetworkVarVector3(default);
    private readonly NetworkVarVector3 _cameraCenterPosition = new NetworkVarVector3(default);

    // Called when the node enters the scene tree for the first time.
    public void OnReady()
    {
        NetworkComponent.RegisterVar(OwningPlayerNetworkCmp, NetworkMessageSendOption.Reliable);
        NetworkComponent.RegisterVar(_cameraPosition, NetworkMessageSendOption.Reliable);
        NetworkComponent.RegisterVar(_cameraCenterPosition, NetworkMessageSendOption.Reliable);
        
        // The camera is driven only on the authority peer, and not while a free-fly camera exists.
        if (NetworkComponent.HasAuthority() && !FreeFlyCamera.Instance.IsValid())
        {
            Input.MouseMode = Input.MouseModeEnum.Captured; //lock mouse cursor

            _currentCameraDistance = CameraDistance;
            Camera.Current = true;
            // Moving CameraParent under this node's parent stops it from inheriting the pivot's
            // motion, since UpdateCameraPosition sets its global position directly.
            CameraParent.Reparent(GetParent());
            PlayerHudController.Instance.ClearInteraction();
        }
        else
        {
            // With Camera null, the IsValid checks in OnDestroy and UpdateCameraPosition fail, so
            // this peer never places the camera or writes the synced positions.
            Camera.QueueFree();
            Camera = null;
        }
    }

    public void OnDestroy()
    {
        // Only the peer that kept the camera gives the HUD, inventory and chunk meshes back to the
        // local player.
        if (Camera.IsValid())
        {
            PlayerHudController.Instance.PlayerHealthBar.SetTargetEntity(null);
            InventoryUIController.Instance.SetTargetPlayer(Player.LocalPlayer);
            if(Player.LocalPlayer.IsValid() && Player.LocalPlayer.ChunkLoaderComponent.IsValid())
            {
                Player.LocalPlayer.ChunkLoaderComponent.SetVisuallyLoadMesh(true);
            }
            Camera.QueueFree();
        }
        
        if (OwningPlayerNetworkCmp.Value.IsValid())
        {
            // Resets the owner's voice audio to the origin with identity rotation, undoing what
            // _Process applied.
            OwningPlayerNetworkCmp.Value.Entity.NetworkVoicePlayerComponent.SetAudioPosition(Vector3.Zero, true, Basis.Identity);
        }
    }

    public override void _Notification(int what) => this.ProcessNotification(what);

    public void Spectate(Node3D node)
    {
        // Spectating is ignored while a free-fly camera is active.
        if (FreeFlyCamera.Instance.IsValid())
            return;
        
        // Snapping the pivot here makes the physics-step lerp start at the new target instead of
        // sliding over from the old one.
        GlobalPosition = node.GlobalPosition + TargetOffset;

        // Hides the chunk meshes of the previous target if it was a remote player; the local
        // player's meshes are kept.
        if (_spectatedNode is Player oldPlayer && oldPlayer.IsValid() && !oldPlayer.IsLocalPlayer() && oldPlayer.ChunkLoaderComponent.IsValid())
        {
            oldPlayer.ChunkLoaderComponent.SetVisuallyLoadMesh(false);
        }
            
        _spectatedNode = node;

        if (node is Player player && player.IsValid())
        {
            if(player.ChunkLoaderComponent.IsValid())
            {
                player.ChunkLoaderComponent.SetVisuallyLoadMesh(true);
            }

            if(Player.LocalPlayer.IsValid())
            {
                Player.LocalPlayer.PlayerDistanceLightComponent.TriggerLightUpdate();
            }

            // When another player is watched, the local player's chunk meshes are hidden; when
            // watching yourself they stay shown.
            if(Player.LocalPlayer.IsValid() && Player.LocalPlayer != player && Player.LocalPlayer.ChunkLoaderComponent.IsValid())
            {
                Player.LocalPlayer.ChunkLoaderComponent.SetVisuallyLoadMesh(false);
            }

            if (player.IsLocalPlayer())
            {
                PlayerHudController.Instance.SetSpectatorName(Localization.YourselfText);
            }
            else 
            {
                PlayerHudController.Instance.SetSpectatorName(player.GetPlayerName());
            }
            PlayerHudController.Instance.PlayerHealthBar.SetTargetEntity(player);
            InventoryUIController.Instance.SetTargetPlayer(player);
        }
        else
        {
            // A non-player target only shows its node name, and the health bar and inventory
            // targets stay unchanged.
            PlayerHudController.Instance.SetSpectatorName(node.Name);
        }
    }

    public override void _Process(double delta)
    {
        //rotate VoiceCarrier towards camera position.
        if (OwningPlayerNetworkCmp.Value.IsValid())
        {
            var networkVoicePlayerComponent = OwningPlayerNetworkCmp.Value.Entity.NetworkVoicePlayerComponent;

            // Vector from the camera to the orbit center, both taken from the synced values.
            var dir = _cameraCenterPosition.Value - _cameraPosition.Value;
            var targetRot = Basis.Identity;
            // The length check avoids building a look basis from a near-zero vector; otherwise the
            // rotation falls back to identity.
            if (dir.Length() > 0.01f)
            {
                targetRot = Basis.LookingAt(-dir.Normalized(), Vector3.Up);
            }

            var currentPosition = networkVoicePlayerComponent.AudioPlayerParent.GlobalPosition;
            var currentRotation = networkVoicePlayerComponent.AudioPlayerParent.GlobalBasis;
            
            // The weight is delta times speed, for example 1/60 s times 5 is about 0.083, so
            // roughly 8% of the remaining gap closes each frame.
            var newPosition = currentPosition.Lerp(_cameraPosition.Value, (float)delta * PositionLerpSpeed);
            // Both bases are orthonormalized first because Slerp needs pure rotations.
            var newRotation = currentRotation.Orthonormalized().Slerp(targetRot.Orthonormalized(), (float)delta * RotationLerpSpeed);
            

            // A non-finite result is dropped, so the audio keeps its last pose for this frame.
            if (newRotation.IsFinite())
            {
                networkVoicePlayerComponent.SetAudioPosition(newPosition, false, newRotation);
            }
        }

        // Everything below handles local input and runs only on the authority peer.
        if (!NetworkComponent.HasAuthority())
            return;

        //don't process camera when the cursor should be free.
        if (InputManager.IsCursorVisible)
        {
            return;
        }

        if (AllowedToSpectateOtherPlayers)
        {
            if (Input.IsActionJustPressed(InputActions.SpectatorPrevious, false))
            {
                SwitchSpectatedPlayer(-1);
            }

            if (Input.IsActionJustPressed(InputActions.SpectatorNext, false))
            {
                SwitchSpectatedPlayer(1);
            }
        }

        ProcessLookInput(delta);
    }

    public override void _PhysicsProcess(double delta)
    {
        base._PhysicsProcess(delta);

        UpdateCameraPosition(delta);
    }

    private void ProcessLookInput(double delta)
    {
        // A deadzone of -1 uses each action's own deadzone.
        var lookInput = Input.GetVector(InputActions.LookLeft, InputActions.LookRight, InputActions.LookUp, InputActions.LookDown, -1);

        if (SettingsManager.Current.Input.InvertXAxis) lookInput.X *= -1;
        if (SettingsManager.Current.Input.InvertYAxis) lookInput.Y *= -1;

        // Tiny stick values are ignored so drift does not turn the view.
        if (lookInput.LengthSquared() > 0.0001f)
        {
            // Stick look is scaled by delta: full deflection with sensitivity 2 and a setting of 1
            // turns about 2 radians per second.
            _cameraRotationX -= lookInput.Y * (float)delta * GamepadSensitivity * SettingsManager.Current.Input.GamepadCameraSensitivity;
            _cameraRotationY -= lookInput.X * (float)delta * GamepadSensitivity * SettingsManager.Current.Input.GamepadCameraSensitivity;
            _cameraRotationX = Mathf.Clamp(_cameraRotationX, Mathf.DegToRad(VerticalRotationMin), Mathf.DegToRad(VerticalRotationMax));
        }
    }

    private void SwitchSpectatedPlayer(int direction)
    {
        var players = PlayerManager.Instance.GetAllPlayer();
        // If the current target is not in the list, index stays 0, so the next action picks index
        // 1 and the previous action picks the last player.
        int index = 0;
        for (int i = 0; i < players.Count; i++)
        {
            if (players[i] == _spectatedNode)
            {
                index = i;
                break;
            }
        }

        // Adding Count keeps the sum non-negative before the modulo: with 4 players, index 0 and
        // direction -1 give (0 - 1 + 4) % 4 = 3.
        index = (index + direction + players.Count) % players.Count;
        Spectate(players[index]);
    }

    public override void _Input(InputEvent inputEvent)
    {
        if (!NetworkComponent.HasAuthority())
            return;
        
        if (InputManager.IsCursorVisible)
        {
            return;
        }

        if (inputEvent is InputEventMouseMotion mouseMotion)
        {
            // Mouse motion is already a per-event amount, so unlike stick input it is not scaled
            // by delta.
            var mouseInput = mouseMotion.Relative * MouseSensitivity * SettingsManager.Current.Input.MouseSensitivity;

            if (SettingsManager.Current.Input.InvertXAxis) mouseInput.X *= -1;
            if (SettingsManager.Current.Input.InvertYAxis) mouseInput.Y *= -1;

            _cameraRotationX -= mouseInput.Y;
            _cameraRotationY -= mouseInput.X;
            _cameraRotationX = Mathf.Clamp(
                _cameraRotationX,
                Mathf.DegToRad(VerticalRotationMin),
                Mathf.DegToRad(VerticalRotationMax)
            );
        }
    }

    private void UpdateCameraPosition(double delta)
    {
        if (FreeFlyCamera.Instance.IsValid())
            return;
        
        // Unit direction from pivot to camera: pitch 0 and yaw 0 give (0, 0, 1), yaw π/2 gives (1,
        // 0, 0), and positive pitch lowers the camera.
        var relativeCameraPosition = new Vector3(Mathf.Sin(_cameraRotationY) * Mathf.Cos(_cameraRotationX), -Mathf.Sin(_cameraRotationX), Mathf.Cos(_cameraRotationY) * Mathf.Cos(_cameraRotationX));

        if (!InputManager.IsCursorVisible)
        {
            float inputZ = 0;

            // A gamepad gives an analog value from -1 to 1; keys use a fixed ±20, and zoom out
            // wins when both are held.
            if (InputManager.LastInputType == InputType.Gamepad)
            {
                inputZ = Input.GetAxis(InputActions.SpectateZoomIn, InputActions.SpectateZoomOut);
            }
            else
            {
                if (Input.IsActionPressed(InputActions.SpectateZoomIn, false)
                    || Input.IsActionJustPressed(InputActions.SpectateZoomIn, false))
                {
                    inputZ = -20f;
                }

                if (Input.IsActionPressed(InputActions.SpectateZoomOut, false)
                    || Input.IsActionJustPressed(InputActions.SpectateZoomOut, false))
                {
                    inputZ = 20f;
                }
            }
            // With a delta of 1/60, a key input of 20 and a speed of 2, the distance changes by
            // about 0.67 per step; writing back to the exported field keeps the zoom between
            // frames.
            CameraDistance = Mathf.Clamp(CameraDistance + inputZ * (float)delta * CameraZoomSpeed, CameraMinDistance, CameraMaxDistance); 
        }

        _currentCameraDistance = CameraDistance;

        if(_spectatedNode.IsValid())
        {
            // The pivot eases toward the target plus offset instead of jumping there.
            GlobalPosition = GlobalPosition.Lerp(_spectatedNode.GlobalPosition + TargetOffset, (float)delta * CameraPositionLerpSpeed);
        }

        var newCameraPosition = GlobalPosition + relativeCameraPosition * CameraDistance;
        // Only the peer that kept Camera moves it and publishes the positions, and non-finite
        // values from the angle math are skipped.
        if (Camera.IsValid() && newCameraPosition.IsFinite())
        {
            CameraParent.GlobalPosition = newCameraPosition;
            // Aims the camera holder back at the pivot after it has been placed on the sphere.
            CameraParent.LookAtSafe(GlobalPosition, Vector3.Up);
            _cameraPosition.Value = newCameraPosition;
            _cameraCenterPosition.Value = GlobalPosition;
        }
    }
}
