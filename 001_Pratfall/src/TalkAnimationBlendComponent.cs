/*
 * Each frame, reads the entity's normalized voice level, adds a random offset while it exceeds
 * MinVolume, clamps it to 0..1, smooths it and writes it, remapped to -1..1, into the talk blend
 * of both animation trees.
 */
using Godot;

/// <summary>
/// Drives the talk blend of the AnimationTree from the player's voice level,
/// adding random motion while the player is speaking.
/// </summary>
[GlobalClass, Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class TalkAnimationBlendComponent : Node, IComponent
{
    [Export] public AnimationTree TargetTree;
    [Export] public AnimationTree SpectatorTargetTree;
    [Export] public float RandomIntensity = 0.7f;
    [Export] public float LerpSpeed = 30;
    [Export] public float MinVolume = 0.1f;
    [Export] public float RandomizeInterval = 0.05f;
    [Export] public Vector2 DelayRange = new Vector2(0.00f, 0.05f);

    public bool ShowMouthOpenABit;

    private float _currentTarget = 0f;
    private float _currentBlend = 0.0f;
    private float _time = 0.0f;

    private static readonly StringName BlendAmountParam = new StringName("parameters/talk/blend_position");

    public override void _Process(double delta)
    {
        base._Process(delta);

        _time += (float)delta;
        if (_time > RandomizeInterval)
        {
            // Subtracting instead of zeroing keeps overshoot, and the extra random delay drives
            // _time negative, so with interval 0.05 and delay 0.03 the next target arrives after
            // about 0.08s.
            _time -= RandomizeInterval;
            _currentTarget = (float)GD.RandRange(-1.0, 1.0) * RandomIntensity;
            _time -= (float)GD.RandRange(DelayRange.X,DelayRange.Y);
        }

        float currentVolume = Entity.NetworkVoicePlayerComponent.NormalizedVoiceLevel;
        // The random offset applies only above MinVolume, so a quiet voice gets no random motion.
        if (currentVolume > MinVolume)
            currentVolume += _currentTarget;

        currentVolume = Mathf.Clamp(currentVolume, 0.0f, 1.0f);

        // The weight scales with frame time: at 60 fps and LerpSpeed 30 it is 0.5, closing half
        // the gap per frame.
        _currentBlend = Mathf.Lerp(_currentBlend, currentVolume, (float)delta * LerpSpeed);
        currentVolume = _currentBlend;
        // The 0.3 floor is applied after smoothing, so it never enters _currentBlend.
        if(ShowMouthOpenABit)
            currentVolume = Mathf.Max(0.3f, currentVolume);

        // For example, a value of 0.3 remaps to a blend position of -0.4.
        TargetTree.Set(BlendAmountParam, Mathf.Remap(currentVolume, 0.0f, 1.0f, -1.0f, 1.0f));
        SpectatorTargetTree.Set(BlendAmountParam, Mathf.Remap(currentVolume, 0.0f, 1.0f, -1.0f, 1.0f));
    }

    #region Boilerplate

    public IEntity Entity 
    { 
        get => EcsHelper.GetEntityRef(ref __internalEntity, this); 
    }
    private IEntity __internalEntity;

    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);

    public ComponentType GetComponentType() => ComponentType.TalkAnimationBlendComponent;

    public void RegisterComponent()
    {
        EcsHelper.RegisterComponent(this);
    }

    #endregion
}
