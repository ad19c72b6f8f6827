/*
 * Holds one biome's settings as an editor-exported resource: its procedural generators, noise
 * graph, rendering environment, background and lighting colours, ambient particles, default
 * material, worm-spawn permission and music choice.
 */
using Godot;

[GlobalClass]
public partial class BiomeConfig : Resource
{
    [Export] public string Name;
    [Export] public ProceduralGenerator[] Generators;
    [Export] public NoiseGraphResource NoiseGraph;
    [Export] public Environment Environment;
    [Export] public Texture2D BackgroundTexture;
    [Export] public Color BackgroundTextureColor = Colors.White;
    [Export] public Color FlareLightColor = Colors.White;
    [Export] public Color AmbientLight = Colors.Black;
    [Export] public PackedScene AmbientParticlesScene;
    [Export] public MaterialConfig DefaultBiomeMaterial;
    [Export] public bool AllowWormSpawn = true;
    [Export] public MusicType MusicType;

    /// <summary>
    /// Not exported, so it is not saved with the resource; it is a public slot other code can fill
    /// at runtime.
    /// </summary>
    public NoiseNodeResource CachedNode;
}
