/*
 * A Godot resource, registered with GlobalClass, that holds one material's settings: its id,
 * gameplay tuning such as friction, damage and breaking, audio clips, scenes to spawn, and shading
 * parameters. Every field is exported, so each material is set up as an editor asset rather than
 * in code.
 */
using Godot;

[GlobalClass]
public partial class MaterialConfig : Resource
{
    /// <summary>
    /// Stored as a byte, so ids range over 0 to 255.
    /// </summary>
    [Export]
    public byte MaterialId;
    [Export]
    public LocalizedString Name;
    [Export]
    public Texture2D Icon;
    [Export]
    public float Friction = 1.0f;
    [Export]
    public float MovementMultiplier = 1.0f;
    [Export]
    public float Bounce;
    [Export]
    public ushort Damage;
    [Export]
    public bool DestructibleByPickaxe = true;
    /// <summary>
    /// Nothing here stops this from being zero or negative.
    /// </summary>
    [Export]
    public int HitsNeededToBreak = 1;
    [Export]
    public float DiggableRadiusMultiplier = 1f;
    [Export]
    public bool CanBeReplacedWithOtherMaterial = true;
    [Export]
    public AudioClip HitClip;
    [Export]
    public Color DebugColor = Colors.White;
    [Export]
    public bool FallDamage = true;
    [Export]
    public bool SpawnChunkOnBreaking;
    /// <summary>
    /// Defaults to 100, and this class does not clamp the value to any range.
    /// </summary>
    [Export]
    public int SpawnChunkChance = 100;
    [Export]
    public PackedScene MaterialChunkScene;
    [Export]
    public PackedScene ExtractorChunkScene;
    [Export]
    public bool SpawnGoldOnDestruction;
    [Export]
    public AudioClip LandingSound;
    [Export]
    public AudioClip PlayerGroundHitClip;
    [Export]
    public AudioClip PlayerFootStepSoundClip;
    [Export]
    public PackedScene FootStepDecalScene;
    [Export]
    public PackedScene SlidingEffectScene;

    [Export]
    public Color ParticleColor = Colors.White;

    //Visuals
    [Export]
    public Texture2D AlbedoTexture;
    [Export]
    public Texture2D AlbedoWallTexture;
    [Export]
    public Color AlbedoColor = Colors.White;
    [Export]
    public float AlbedoScale = 1f;

    [Export]
    public Color EmissionColor = Colors.Black;
    [Export]
    public Texture2D EmissionTexture;
    [Export]
    public float EmissionScale = 1f;

    [Export]
    public Texture2D NormalTexture;
    [Export]
    public float NormalDepth = 1f;
    [Export]
    public float NormalScale = 1f;

    [Export]
    public Texture2D RoughnessTexture;
    [Export]
    public float RoughnessScale = 1f;

    [Export]
    public Color BacklightColor = Colors.White;

    /// <summary>
    /// The fourth component defaults to zero, while the first three default to one.
    /// </summary>
    [Export]
    public Vector4 NoiseScale = new(1f, 1f, 1f, 0f);
    [Export]
    public Color NoiseColor = Colors.White;
}
