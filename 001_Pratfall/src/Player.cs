/*
 * Runs one player body in a networked session: the owning peer writes its physics state, name,
 * color, pause flag, mod flag and region into network variables, and every other peer applies what
 * arrives through the remote-change callbacks set up in SetupNetwork. _EnterTree records where the
 * helmet light starts, _Ready wires settings, network, health and manager hooks, and OnStart adds
 * level-load and network-event handling. OnDestroy removes those subscriptions. Each physics step
 * repairs non-finite position or velocity before the owner publishes state, and teleport and
 * ragdoll resets are mirrored to other peers through reliable network events.
 */
using System;
using System.Runtime.CompilerServices;

using Godot;

[ScriptPath("res://scripts/gameplay/components/Player.cs")]
public partial class Player : RigidBody3DEntity, ILifecycleHandler
{
    /// <summary>
    /// Set in _Ready by the peer with authority over this player; IsLocalPlayer compares against
    /// it, so at most one player per process counts as local.
    /// </summary>
    public static Player LocalPlayer;

    [Export] public MeshInstance3D BodyMesh;
    [Export] public Camera3D Camera;
    [Export] public Node3D CameraForward;
    [Export] public MeshInstance3D[] OverlayInstances;
    [Export] public Label3D Nameplate;
    [Export] public Label3D SpectatorNameplate;
    [Export] public Node3D[] NodesHiddenLocally;
    [Export] public Node3D HelmetLightSocket;
    [Export] public SpotLight3D HelmetLight;
    [Export] public float PlayerHeight = 1.8f;
    [Export] public int NameplateSizeMultiplier = 5;
    [Export] public OmniLight3D AmbientLight;
    [Export] public Node3D HatSlot;

    public INetworkLobbyMember LobbyMember { get; private set; }
    public Action<Color> OnPlayerColorChanged;
    public Action<bool> OnNodesHiddenLocally;

    public bool NodesHiddenLocallyVisiblity { get => _nodesHiddenLocally; }


    private readonly NetworkVarVector3 _position = new NetworkVarVector3(Vector3.Zero);
    private readonly NetworkVarVector3 _velocity = new NetworkVarVector3(Vector3.Zero);
    private readonly NetworkVarVector3 _rotation = new NetworkVarVector3(Vector3.Zero);
    private readonly NetworkVarByte _color = new NetworkVarByte(0);
    private readonly NetworkVarString _name = new NetworkVarString();
    private readonly NetworkVarBool _isPaused = new NetworkVarBool(false);
    private readonly NetworkVarBool _isUsingMods = new NetworkVarBool(false);
    private readonly NetworkVarString _flagRegion = new NetworkVarString();

    private Color _currentColor;
    private Node3D _originalLightParent;
    private Transform3D _originalLightTransform;
    /// <summary>
    /// True while the owner's own body nodes render as shadow only; UpdateHatVisibility reads it to
    /// treat hat geometry the same way.
    /// </summary>
    private bool _nodesHiddenLocally = false;
    /// <summary>
    /// Last values seen as finite; _PhysicsProcess falls back to them when the physics state turns
    /// NaN or infinite.
    /// </summary>
    private Vector3 _lastFinitePlayerPosition;
    private Vector3 _lastFinitePlayerVelocity;


    public override void _EnterTree()
    {
        base._EnterTree();
        // Captured before any reparenting so SetNodesHiddenLocally(true) can put the helmet light
        // back where the scene placed it.
        _originalLightParent = HelmetLight.GetParentNode3D();
        _originalLightTransform = HelmetLight.Transform;

        // A remote player's camera must not become the active view on this machine.
        if (!NetworkComponent.HasAuthority() && Camera.IsValid())
            Camera.ClearCurrent(false);
    }


    // Native lifecycle reference: https://docs.godotengine.org/en/latest/getting_started/scripting/c_sharp/c_sharp_differences.html#c-equivalents-to-gdscript-lifecycle-functions
    public override void _Ready()
    {
        base._Ready();

        if (GodotHelper.GetRenderer() == GodotRenderer.Compatibility)
            // Compatibility renderer (used for HTML5 builds) does not support spot light shadows.
            HelmetLight.ShadowEnabled = false;

        // Nameplate size follows the saved settings, so a change in settings resizes plates at
        // once.
        SettingsManager.OnSettingsSaved += OnSettingsSaved;
        SetupNetwork();

        // Only the owning peer fills in identity values; other peers receive them through the
        // network variables registered just above.
        if (NetworkComponent.HasAuthority())
        {
            LocalPlayer = this;
            _name.Value = Game.Platform.GetUserName();
            _isUsingMods.Value = ModManager.EnabledModCount > 0;
            _flagRegion.Value = System.Globalization.RegionInfo.CurrentRegion.TwoLetterISORegionName;

            UpdateInputJoyLight();
        }

        // SetColor runs only after LocalPlayer has been assigned, so the saved color index is
        // written into the network variable too.
        if (SavegameManager.CurrentSavegame != null && IsLocalPlayer())
            SetColor(SavegameManager.CurrentSavegame.PlayerColorIndex, false);

        PlayerManager.Instance.RegisterPlayer(this);
        HitPointsComponent.OnHitPointsChange += OnHitPointsChange;

        // The pixel size is divided by the same multiplier that UpdateNameplateVisibility applies
        // to font size, so the world size stays the same while glyphs render larger: with a
        // multiplier of 5, Small becomes a 60 pt font at one fifth the pixel size, the same size
        // as 12 pt at the original pixel size.
        Nameplate.PixelSize /= NameplateSizeMultiplier;
        SpectatorNameplate.PixelSize /= NameplateSizeMultiplier;

        // Setup optional local player cosmetics.
        HideBodyPartsForLocalPlayer();
        UpdateNameplateVisibility();
    }


    public void OnStart()
    {
        // Remote players get the socket-mounted light here; the owner's light placement is set by
        // SetNodesHiddenLocally.
        if (!NetworkComponent.HasAuthority())
        {
            // Reparent helmet light to socket so it rotates with the pitch of the head.
            HelmetLight.Reparent(HelmetLightSocket);
            HelmetLight.Transform = Transform3D.Identity;
        }

        NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
        LevelManager.Instance.OnPostLevelLoad += OnPostLevelLoad;
        // Called once directly so lights match the level that is already loaded, not only the next
        // one.
        OnPostLevelLoad();
    }


    private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        if (eventId == Constants.EventIdTeleport)
        {
            // The teleport event carries the target position; receiving it runs the same Teleport
            // the sender ran.
            var networkEvent = eventData.GetEvent<NetworkEvent<Vector3>>();
            Teleport(networkEvent.Value);
        }

        if (eventId == Constants.EventIdResetRagdoll)
            ResetRagdoll();
    }


    private void OnPostLevelLoad()
    {
        // Off by default; only the local player outside the hub turns it on.
        AmbientLight.Visible = false;

        if (WorldEntity.Instance.IsValid())
        {
            HelmetLight.Visible = !WorldEntity.Instance.IsHub;
            AmbientLight.Visible = IsLocalPlayer() && !WorldEntity.Instance.IsHub;
        }
    }


    private void SetupNetwork()
    {
        LobbyMember = Network.LobbyManager.GetMemberByIndex(NetworkComponent.OwnerIndex.Value);
        // Ownership can move to another peer, so the lobby member is looked up again from the new
        // owner index.
        NetworkComponent.OnAuthorityChanged += id =>
        {
            LobbyMember = Network.LobbyManager.GetMemberByIndex(NetworkComponent.OwnerIndex.Value);
        };

        // Position, velocity and rotation are rewritten by the owner on every physics step, so
        // they go unreliable, while rarely changing values such as color and name go reliable.
        NetworkComponent.RegisterVar(_position, NetworkMessageSendOption.Unreliable);
        NetworkComponent.RegisterVar(_velocity, NetworkMessageSendOption.Unreliable);
        NetworkComponent.RegisterVar(_rotation, NetworkMessageSendOption.Unreliable);
        NetworkComponent.RegisterVar(_color, NetworkMessageSendOption.Reliable);
        NetworkComponent.RegisterVar(_name, NetworkMessageSendOption.Reliable);
        NetworkComponent.RegisterVar(_isPaused, NetworkMessageSendOption.Reliable);
        NetworkComponent.RegisterVar(_isUsingMods, NetworkMessageSendOption.Reliable);
        NetworkComponent.RegisterVar(_flagRegion, NetworkMessageSendOption.Reliable);

        _position.OnRemoteValueChanged += (newValue) =>
        {
            if (!newValue.IsFinite())
            {
                Log.Error($"player network position is not finite\n:{newValue}");
                return;
            }

            // Only set the position if the new position is at least 0.2 meters away from the current position.
            var threshold = 0.2f;

            // Squared distances are compared to avoid a square root: a 0.15 m offset gives 0.0225,
            // under 0.04, and is ignored, which lets local simulation run between small
            // corrections.
            if ((GlobalPosition.DistanceSquaredTo(newValue)) > (threshold * threshold))
            {
                GlobalPosition = newValue;
                // Position and velocity are applied together, each handler taking the other
                // variable's latest value, so the body is never left with one updated and the
                // other stale.
                LinearVelocity = _velocity.Value;
            }
        };

        _velocity.OnRemoteValueChanged += (newValue) =>
        {
            if (!newValue.IsFinite())
            {
                Log.Error($"player network velocity is not finite\n: {newValue}");
                return;
            }

            // Only set the velocity if the new velocity is at least 0.1 m/s away from the current velocity.
            var threshold = 0.1f;
            // Same idea with 0.1 m/s: a difference of 0.08 m/s gives 0.0064, under 0.01, and
            // changes nothing.
            if ((LinearVelocity.DistanceSquaredTo(newValue)) > (threshold * threshold))
            {
                GlobalPosition = _position.Value;
                LinearVelocity = newValue;
            }
        };

        _rotation.OnRemoteValueChanged += (newValue) => GlobalRotation = newValue;
        _color.OnRemoteValueChanged += (newValue) => SetColor(newValue, save: false);

        _name.OnRemoteValueChanged += (newValue) =>
        {
            Nameplate.Text = newValue;
            SpectatorNameplate.Text = newValue;
        };

        // Unlike the other handlers this one listens to every value change, so PlayerManager
        // recomputes pause state for local and remote changes alike.
        _isPaused.OnValueChanged += (newValue) =>
        {
            if (PlayerManager.Instance.IsValid())
                PlayerManager.Instance.ProcessPlayerPausedChange();
        };

        // Applies whatever color index the network variable currently holds, so a remote player
        // starts with its synced color.
        SetColor(_color, save: true);
    }


    public void OnDestroy()
    {
        SettingsManager.OnSettingsSaved -= OnSettingsSaved;

        // Undoes the registrations and subscriptions made in _Ready, SetupNetwork and OnStart.
        PlayerManager.Instance.UnregisterPlayer(this);
        HitPointsComponent.OnHitPointsChange -= OnHitPointsChange;
        LevelManager.Instance.OnPostLevelLoad -= OnPostLevelLoad;
        NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
    }


    public override void _Notification(int what)
        => this.ProcessNotification(what);

    private void OnSettingsSaved()
        => UpdateNameplateVisibility();


    private void OnHitPointsChange(ushort value, NetworkComponent networkComponent)
    {
        UpdateInputJoyLight();
    }


    public override void _Process(double delta)
    {
        // Only the owner handles input here, and not while the cursor is visible for UI.
        if (!NetworkComponent.HasAuthority() || InputManager.IsCursorVisible)
            return;

        if (Input.IsActionJustPressed(InputActions.TogglePauseMenu) &&
            !PauseMenuUIViewController.Instance.IsVisible())
        {
            PauseMenuUIViewController.Instance.Show();
        }
    }


    public override void _PhysicsProcess(double delta)
    {
        // NOTE: This is a hackfix for a Jolt/Godot issue where when specific constraints
        //       are applied to 2 rigidbodies, we get a physics instability (which came from
        //       Pratfall originally) that causes the rigidbodies to launch through the walls.
        //
        //       See: https://github.com/godot-jolt/godot-jolt/issues/645
        //            https://github.com/godot-jolt/godot-jolt/pull/692
        //
        // Store last "good" game state that is non NaN and restore state when we detect a NaN state.
        // This prevents the launch through walls, however it locks in NaN state on the player
        // trying to change level or on game restart / settings update, due to the player nodes being
        // destructed and reinitialized.
        if (GlobalPosition.IsFinite()) 
        {
            // The check runs before any correction, so the stored value is always a finite
            // position from an earlier step.
            _lastFinitePlayerPosition = GlobalPosition;
        }
        if (!GlobalPosition.IsFinite())
        {
            GlobalPosition = _lastFinitePlayerPosition;
            // Zeroing velocity and removing and re-adding the node makes it leave and re-enter the
            // scene tree; when ragdoll is on, it is switched off and its scene is replaced as
            // well.
            if (RagdollComponent.IsRagdollEnabled)
            {
                RagdollComponent.SetRagdollEnabled(false, true, true);
                LinearVelocity = Vector3.Zero;
                AngularVelocity = Vector3.Zero;
                Node parent = GetParent();
                parent.RemoveChild(this);
                parent.AddChild(this);
                RagdollComponent.ReplaceRagdollScene();
            }
            else
            {
                LinearVelocity = Vector3.Zero;
                AngularVelocity = Vector3.Zero;
                Node parent = GetParent();
                parent.RemoveChild(this);
                parent.AddChild(this);
            }
        }
        // Velocity is zeroed in the branch above when position is restored, so this fallback only
        // matters when velocity alone is non-finite.
        if (LinearVelocity.IsFinite())
        {
            _lastFinitePlayerVelocity = LinearVelocity;
        }
        if (!LinearVelocity.IsFinite())
        {
            LinearVelocity = _lastFinitePlayerVelocity;
        }

        // Repairs run on every peer, but only the owner publishes its state.
        if (!NetworkComponent.HasAuthority())
            return;

        // Store physics data for network.
        _position.Value = GlobalPosition;
        _velocity.Value = LinearVelocity;
        _rotation.Value = GlobalRotation;
    }


    private void UpdateInputJoyLight()
    {
        if (!IsLocalPlayer() || !HitPointsComponent.IsValid())
            return;

        // With health at 0.75 the pad light is halfway from yellow to green; see HealthToJoyColor.
        var normalizedHealth = HitPointsComponent.GetNormalizedHitPoints();
        Input.SetJoyLight(InputManager.LastDeviceId, HealthToJoyColor(normalizedHealth));
    }


    public void SetPauseMode(bool isPaused)
    {
        // Only the owning local player can change the shared pause flag; every peer reads it
        // through IsPaused.
        if (!NetworkComponent.HasAuthority() || !IsLocalPlayer())
            return;

        _isPaused.Value = isPaused;
    }


    public bool IsPaused()
    {
        return _isPaused.Value;
    }


    public void UpdateNameplateVisibility(NameTagSize? overrideSize = null)
    {
        if (!Nameplate.IsValid() || !SpectatorNameplate.IsValid())
            return;

        NameTagSize size = SettingsManager.Current.General.NameTagSize;

        // An override lets a caller preview a size without changing the saved setting.
        if (overrideSize != null)
            size = (NameTagSize)overrideSize;

        if (size == NameTagSize.Small)
        {
            Nameplate.Visible = true;
            Nameplate.FontSize = 12 * NameplateSizeMultiplier;
            SpectatorNameplate.Visible = true;
            SpectatorNameplate.FontSize = 12 * NameplateSizeMultiplier;
        }
        else if (size == NameTagSize.Medium)
        {
            Nameplate.Visible = true;
            Nameplate.FontSize = 22 * NameplateSizeMultiplier;
            SpectatorNameplate.Visible = true;
            SpectatorNameplate.FontSize = 22 * NameplateSizeMultiplier;
        }
        else if (size == NameTagSize.Large)
        {
            Nameplate.Visible = true;
            Nameplate.FontSize = 32 * NameplateSizeMultiplier;
            SpectatorNameplate.Visible = true;
            SpectatorNameplate.FontSize = 32 * NameplateSizeMultiplier;
        }
        else
        {
            Nameplate.Visible = false;
            SpectatorNameplate.Visible = false;
        }
    }


    public string GetPlayerName() { return _name.Value; }
    /// <summary>
    /// Guards against the field being null.
    /// </summary>
    public bool IsUsingMods() { return _isUsingMods != null && _isUsingMods.Value; }
    public string GetFlagRegion() { return _flagRegion.Value; }


    public void Teleport(Vector3 position)
    {
        GlobalPosition = position;
        LinearVelocity = Vector3.Zero;
        AngularVelocity = Vector3.Zero;

        // A ragdolled body would stay at the old spot, so its ragdoll is reset too; the owner also
        // sends a reset event so other peers reset their copy.
        if (RagdollComponent.IsRagdollEnabled)
        {
            if (NetworkComponent.HasAuthority())
                NetworkComponent.SendEvent(Constants.EventIdResetRagdoll, new NetworkEvent(), NetworkMessageSendOption.Reliable, "Constants.EventIdResetRagdoll");

            ResetRagdoll();
        }

        // Stops the engine from interpolating the render across the jump from the old position.
        ResetPhysicsInterpolation();
    }


    private void ResetRagdoll()
    {
        // Temporarily disable and then re-enable ragdoll to reset the ragdoll position.
        // NOTE: only needed when resetting positions with ragdoll enabled,
        //       otherwise the ragdoll position will get out of sync with player when disabling ragdoll.
        if (RagdollComponent.IsRagdollEnabled && PlayerUnconsciousComponent.IsUnconscious)
        {
            RagdollComponent.SetRagdollEnabled(false, true, true);

            // Wait for rigidbodies to update.
            WaitJob.Create((j) =>
            {
                // By the time the delay ends the player may be freed, already un-ragdolled or
                // conscious again; re-enabling then would undo that.
                if (!this.IsValid() || RagdollComponent.IsRagdollEnabled || !PlayerUnconsciousComponent.IsUnconscious)
                    return;

                RagdollComponent.SetRagdollEnabled(true, false, false);
            }, 1.0);
        }
    }


    public void ResetRotation(Vector3 rotation)
    {
        GlobalRotation = rotation;
        ResetPhysicsInterpolation();
    }


    public void RequestTeleport(Vector3 position)
    {
        Teleport(position);

        // A non-owner teleports its local copy and sends the event so the peer that receives it
        // applies the same teleport.
        if (!NetworkComponent.HasAuthority())
            NetworkComponent.SendEvent(Constants.EventIdTeleport, new NetworkEvent<Vector3>(position), NetworkMessageSendOption.Reliable, "Constants.EventIdTeleport");
    }


    public void UpdateHatVisibility()
    {
        Helper.IterateChildrenRecursively<GeometryInstance3D>(HatSlot, node => true, node =>
        {
            // NOTE: CastShadow is an enum. When On, it shows both client object + shadow.
            node.CastShadow = _nodesHiddenLocally ? GeometryInstance3D.ShadowCastingSetting.ShadowsOnly : GeometryInstance3D.ShadowCastingSetting.On;
        });
    }


    public void SetNodesHiddenLocally(bool hidden)
    {
        _nodesHiddenLocally = hidden;
        // The callback fires on every peer, but only the owner changes geometry and light
        // placement.
        OnNodesHiddenLocally?.Invoke(hidden);

        if (NetworkComponent.HasAuthority())
        {
            foreach (var node in NodesHiddenLocally)
            {
                if (node is GeometryInstance3D geometry)
                {
                    // NOTE: CastShadow is an enum. When On, it shows both client object + shadow.
                    geometry.CastShadow = hidden ? GeometryInstance3D.ShadowCastingSetting.ShadowsOnly : GeometryInstance3D.ShadowCastingSetting.On;
                }
            }
            UpdateHatVisibility();

            if (hidden)
            {
                // Reparent helmet light to player so it does not rotate with the pitch of the head.
                HelmetLight.Reparent(_originalLightParent);
                // Hidden means a first-person view, so the light goes back to the body and no
                // longer follows head pitch.
                HelmetLight.Transform = _originalLightTransform;
            }
            else
            {
                // Reparent helmet light to socket so it rotates with the pitch of the head.
                HelmetLight.Reparent(HelmetLightSocket);
                HelmetLight.Transform = Transform3D.Identity;
            }
        }
    }


    private void HideBodyPartsForLocalPlayer()
    {
        // The owner hides its own body parts for the first-person view; remote players have no use
        // for their camera, so it is freed and the reference cleared.
        if (NetworkComponent.HasAuthority())
        {
            SetNodesHiddenLocally(true);
            return;
        }

        Camera.QueueFree();
        Camera = null;
    }


    public byte GetPlayerId()
    {
        // Returns 0 when there is no valid network component.
        if (!NetworkComponent.IsValid())
            return 0;

        return NetworkComponent.OwnerIndex;
    }


    public bool IsLocalPlayer()
    {
        // Also false while this node is no longer valid, even if LocalPlayer still points to it.
        return this.IsValid() && LocalPlayer == this;
    }


    public Color GetColor()
    {
        return _currentColor;
    }


    public void SetColor(int colorIndex, bool save = true)
    {
        // The local player writes the index into the savegame and the network variable, and other
        // peers then call SetColor from the remote-change handler; other players only update their
        // displayed color.
        if (IsLocalPlayer() && SavegameManager.CurrentSavegame != null)
        {
            SavegameManager.CurrentSavegame.PlayerColorIndex = colorIndex;

            if (_color != null)
                _color.Value = (byte)colorIndex;

        }

        // The index is resolved through the game's color config; subscribers and cosmetics then
        // get the resolved color.
        _currentColor = GameController.Instance.PlayerColorsConfig.GetColor(colorIndex);
        OnPlayerColorChanged?.Invoke(_currentColor);

        if (PlayerCosmeticsComponent.IsValid())
            PlayerCosmeticsComponent.UpdateColors();
    }


    // Normalized in [0, 1]. 1 = Full health.
    // Green at 1.0, Yellow at ~0.5, Red at 0.0.
    private static Color HealthToJoyColor(float normalizedHealth)
    {
        // Clamping keeps out-of-range input at the ends: 1.3 becomes 1 and gives pure green.
        normalizedHealth = Mathf.Clamp(normalizedHealth, 0.0f, 1.0f);

        Color red = Colors.Red;
        Color yellow = Colors.Yellow;
        Color green = Colors.Green;

        if (normalizedHealth <= 0.5f)
        {
            // 0.25 gives t = 0.5, halfway from red to yellow.
            float t = normalizedHealth / 0.5f;
            return red.Lerp(yellow, t);
        }
        else
        {
            // 0.75 gives t = 0.5, halfway from yellow to green; 1.0 gives t = 1, green.
            float t = (normalizedHealth - 0.5f) / 0.5f;
            return yellow.Lerp(green, t);
        }
    }
}
