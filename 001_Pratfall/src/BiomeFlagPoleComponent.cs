using System;
using Godot;
using Godot.Collections;
using Godot.NativeInterop;
using Array = Godot.Collections.Array;
using Environment = System.Environment;
using Timer = Godot.Timer;

[GlobalClass, Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class BiomeFlagPoleComponent : Node3D, IComponent, ILifecycleHandler {
    //Variables
    [Export] public Texture2D FlagPoleIcon;
    [Export] public Area3D PlayerEnterArea;
    [Export] public Node3D DogVisuals;
    [Export] public AudioClip DogDisappearClip;
    [Export] public HudMarkerComponent FlagPoleMarker; //Icon shown when player is on same biome depth index as this flagpole
    [Export] public HudMarkerComponent DogMarker; //Icon shown after removing wall cover when player is on same biome depth index as this flagpole
    [Export] public GpuParticles3D StuckParticles; //Dog's particles when stuck in hole
    [Export] public GpuParticles3D DisappearParticles; //Particles shown when dog disappears into the hole in the wall
    [Export] public AnimationPlayer DogAnimationPlayer; //Animations for dog when stuck and the disappear into the hole in the wall
    [Export] public AudioStreamPlayer3D StruggleAudioPlayer; //Plays the sound the dog makes when it is struggling to get through the wall
    static StringName StuckAnimationName = new StringName("stuck_in_hole");
    static StringName DisappearAnimationName = new StringName("disappear_into_hole");

    //Settings
    [Export] public float HideDogDelay = 1.0f;

    //Public vars
    public BiomeDepthMapping BiomeDepthMapping => _biomeMapping;
    public bool IsActivated => _isActivated.Value;

    /// <summary>
    /// Activation is a reliable network var so every client runs the activation path, not just the
    /// one whose player touched the area.
    /// </summary>
    NetworkVarBool _isActivated = new NetworkVarBool(false);
    
    //Private vars
    BiomeDepthMapping _biomeMapping;
    float _currentCheckDelay;
    JobHandle _wallCooldownJob;

    //Lifecycle and update functions
    public void OnReady() {
        //Register synchronized vars
        Entity.NetworkComponent.RegisterVar(_isActivated, NetworkMessageSendOption.Reliable);
        
        // Only the change to true does anything; nothing here reverses activation.
        _isActivated.OnValueChanged += (b) => {
            if (b) {
                ActivateFlagPole();
            }
        };
    }

    public void OnStart() {
        // Offsetting five up before the lookup must match the player lookup in OnUpdate, or the
        // same spot could resolve to different biomes.
        _biomeMapping = ProceduralCaveComponent.Instance.GetBiomeMappingForDepthIndex(ProceduralCaveComponent.Instance.GetIndexForDepthPosition(GlobalPosition.RoundToVector3I() + Vector3I.Up * 5));
        
        NodeInstanceRegistry.Instance.RegisterNode(this);

        if (PlayerEnterArea.IsValid()) {
            PlayerEnterArea.BodyEntered += OnPlayerEnteredArea;
        }

        if (DogAnimationPlayer.IsValid()) {
            DogAnimationPlayer.Play(StuckAnimationName);
        }
    }

    public void OnDestroy() {
        NodeInstanceRegistry.Instance.UnregisterNode(this);
    }

    void OnPlayerEnteredArea(Node3D body) {
        // Only the authority writes the var; other clients react through OnValueChanged, so any
        // body entering triggers it the same way.
        if (Entity.NetworkComponent.HasAuthority()) {
            _isActivated.Value = true;
        }
    }

    void ActivateFlagPole() {
        SetVisibleThroughWall(true);
        
        // Stops a pending ShowThroughWallFor timeout from later turning the dog marker back on
        // after activation cleared it.
        Job.Cancel(ref _wallCooldownJob);
        
        if (StruggleAudioPlayer.IsValid()) {
            StruggleAudioPlayer.Stop();
        }
        
        DogDisappearClip.Play(DogVisuals.GlobalPosition);
        DogMarker.Enabled = false;
        FlagPoleMarker.Enabled = true;
        
        if (StuckParticles.IsValid()) {
            StuckParticles.Emitting = false;
        }
        if (DisappearParticles.IsValid()) {
            DisappearParticles.Emitting = true;
        }

        if (DogAnimationPlayer.IsValid()) {
            DogAnimationPlayer.Play(DisappearAnimationName);
        }
        
        // The hide runs after HideDogDelay so the disappear animation can play first; the validity
        // checks cover the node being freed in between.
        WaitJob.Create((j => {
            if (this.IsValid() && DogVisuals.IsValid()) {
                DogVisuals.Visible = false;
            }
        }), HideDogDelay);
    }

    public void ShowThroughWallFor(float seconds) {
        // After activation the dog marker must stay off, so reveal requests are dropped.
        if (_isActivated) {
            return; //If activated, this function call gets ignored 
        }
        
        SetVisibleThroughWall(true);
        
        // A new request restarts the timer, so overlapping calls extend rather than cut the reveal
        // short.
        Job.Cancel(ref _wallCooldownJob);

        _wallCooldownJob = WaitJob.Create((j => {
            if (this.IsValid()) {
                SetVisibleThroughWall(false);
            }
        }), seconds);
    }

    void SetVisibleThroughWall(bool visible) {
        DogMarker.Enabled = visible;
    }

    public void OnUpdate(double delta) {
        _currentCheckDelay += (float)delta;
        // Checks the player's biome at most about every five seconds rather than every frame.
        if (_currentCheckDelay > 5f && ProceduralCaveComponent.Instance.IsValid() && Player.LocalPlayer.IsValid()) {
            _currentCheckDelay = 0;

            BiomeDepthMapping biomeMapping = ProceduralCaveComponent.Instance.GetBiomeMappingForDepthIndex(
                    ProceduralCaveComponent.Instance.GetIndexForDepthPosition(Player.LocalPlayer.GlobalPosition.RoundToVector3I() + Vector3I.Up * 5));
            SetFlagPoleVisible(biomeMapping == _biomeMapping);
        }
    }
    
    /// <summary>
    /// Hides the marker off this biome band; on the band it is shown only once activated.
    /// </summary>
    void SetFlagPoleVisible(bool visible) {
        if (!visible) {
            FlagPoleMarker.Enabled = false;
        } else if (IsActivated) {
            FlagPoleMarker.Enabled = true;
        }
    }
}
