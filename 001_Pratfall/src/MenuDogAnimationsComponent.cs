/*
 * This component sets the menu dog's animation tree conditions and looping sounds from a
 * DogAnimationState, and turns stick changes or mouse movement during petting into a petting
 * velocity. That velocity switches the heart particles on or off and decides whether
 * LookAtMousePosition looks forward. OnReady stores the component in the static Instance, so other
 * code can call PlayAnimation, and PlayAnimation remembers the last non-pet state so gamepad
 * petting can return to it.
 */
using System.Runtime.CompilerServices;
using Godot;

[GlobalClass]
public partial class MenuDogAnimationsComponent : Node3D, ILifecycleHandler
{
    private static readonly StringName Condition_Idle = new("parameters/conditions/idle");
    private static readonly StringName Condition_Happy = new("parameters/conditions/happy");
    private static readonly StringName Condition_Sad = new("parameters/conditions/sad");
    private static readonly StringName Condition_Pet = new("parameters/conditions/pet");
    
    public static MenuDogAnimationsComponent Instance;
    
    [Export] public AnimationTree DogAnimationTree;
    [Export] public GpuParticles3D HeartParticles;
    [Export] public LookAtMousePositionComponent LookAtMousePosition;
    [Export] public AudioClip SwitchedToHappySound;
    [Export] public float HappySoundCooldown = 1f;
    [Export] public AudioStreamPlayer HappyAudioPlayer;
    [Export] public AudioStreamPlayer SadAudioPlayer;
    [Export] public AudioStreamPlayer PetAudioPlayer;
    
    private Vector2 _lastMousePosition = Vector2.Zero;
    private Vector2 _lastControllerPetPosition = Vector2.Zero;
    private DogAnimationState _lastDogAnimationState;
    /// <summary>
    /// This holds the state to go back to when gamepad petting stops.
    /// </summary>
    private DogAnimationState _lastNotPetAnimation;
    /// <summary>
    /// This holds accumulated pointer speed in pixels per second. It decays while no petting input
    /// arrives.
    /// </summary>
    private float _mouseVelocity;
    private double  _lastHappySoundPlayTime;

    #region Lifecycle

    public void OnReady()
    {
        Instance = this;
    }

    public void OnStart()
    {
        PlayAnimation(DogAnimationState.Idle);
    }

    public void OnUpdate(double delta)
    {
        var petVector = Input.GetVector(InputActions.LookLeft, InputActions.LookRight, InputActions.LookUp, InputActions.LookDown);
        
        var controllerAnimating = false;
        if (!petVector.IsEqualApprox(_lastControllerPetPosition))
        {
            _lastControllerPetPosition = petVector;
            // A changed stick vector forces the velocity high, and controllerAnimating skips this
            // frame's decay. Decaying from 10000 at 0.9 per frame takes about 132 frames to fall
            // below 0.01.
            _mouseVelocity = 10000f;
            PlayAnimation(DogAnimationState.Pet);
            controllerAnimating = true;
        }

        var mousePosition = GetViewport().GetMousePosition();

        // Mouse speed only counts while already in Pet. The delta > 0 check keeps the division
        // defined. A 5 px move over 0.016 s adds 312.5.
        if (_lastDogAnimationState == DogAnimationState.Pet && !mousePosition.IsEqualApprox(_lastMousePosition) && delta > 0)
        {
            _mouseVelocity += (float)((_lastMousePosition - mousePosition).Length() / delta);
            _lastMousePosition = mousePosition;
        }
        else if (!controllerAnimating)
        {
            _mouseVelocity *= 0.9f;
        }

        if (_mouseVelocity > 0.01f)
        {
            HeartParticles.Emitting = true;
            
            LookAtMousePosition.LookForward = InputManager.LastInputType == InputType.Gamepad;
        }
        else
        {
            HeartParticles.Emitting = false;
            LookAtMousePosition.LookForward = false;

            // Only gamepad petting reverts here. Mouse petting keeps the Pet state after the
            // velocity decays.
            if (_lastDogAnimationState == DogAnimationState.Pet && InputManager.LastInputType == InputType.Gamepad)
            {
                PlayAnimation(_lastNotPetAnimation);
            }
        }
    }

    #endregion

    public void PlayAnimation(DogAnimationState state)
    {
        // The state and the happy cue only change on a real transition, while the audio and tree
        // updates below run on every call.
        if (_lastDogAnimationState != state)
        {
            _lastDogAnimationState = state;
                    
            // Ticks are in milliseconds and the cooldown is in seconds, so a cooldown of 1 needs
            // more than 1000 ms since the last cue.
            if (state == DogAnimationState.Happy && Time.GetTicksMsec() - _lastHappySoundPlayTime > HappySoundCooldown * 1000f)
            {
                _lastHappySoundPlayTime = Time.GetTicksMsec();
                SwitchedToHappySound.Play(-1);
            }
        }
        // Each player plays only while its state is current and is stopped otherwise. Checking
        // IsPlaying avoids restarting a sound that is already playing.
        if (state == DogAnimationState.Happy && !HappyAudioPlayer.IsPlaying())
        {
            HappyAudioPlayer.Play();
        }
        else if (state != DogAnimationState.Happy && HappyAudioPlayer.IsPlaying())
        {
            HappyAudioPlayer.Stop();
        }

        if (state == DogAnimationState.Sad && !SadAudioPlayer.IsPlaying())
        {
            SadAudioPlayer.Play();
        }
        else if (state != DogAnimationState.Sad && SadAudioPlayer.IsPlaying())
        {
            SadAudioPlayer.Stop();
        }

        if (state == DogAnimationState.Pet && !PetAudioPlayer.IsPlaying())
        {
            PetAudioPlayer.Play();
        }
        else if (state != DogAnimationState.Pet && PetAudioPlayer.IsPlaying())
        {
            PetAudioPlayer.Stop();
        }

        if (state != DogAnimationState.Pet)
        {
            _lastNotPetAnimation = state;
        }
        
        if (DogAnimationTree.IsValid())
        {
            // At most one condition is true, so the tree sees exactly the requested state.
            DogAnimationTree.Set(Condition_Idle, state == DogAnimationState.Idle);
            DogAnimationTree.Set(Condition_Happy, state == DogAnimationState.Happy);
            DogAnimationTree.Set(Condition_Sad, state == DogAnimationState.Sad);
            DogAnimationTree.Set(Condition_Pet, state == DogAnimationState.Pet);
        }
    }

    #region LifecycleHandler

    public override void _Notification(int what)
    {
        ProcessNotification(what);
    }
    
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType()
    {
        return LifecycleUpdateType.Update;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what)
    {
        LifecycleHelper.ProcessNotification(this, this, what);
    }

    #endregion
}
