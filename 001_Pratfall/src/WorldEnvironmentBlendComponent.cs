using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class WorldEnvironmentBlendComponent : Node, IComponent
{
    /// <summary>
    /// The flare colour while no biome is known: in the hub and before the local player is placed.
    /// </summary>
    [Export] public Color FlareColor = Colors.White;
    [Export] public float BlendDuration = 3f;

    private BiomeConfig _lastBiome;
    private JobHandle _blendJob;

    public void OnUpdate(double delta)
    {
        // The hub keeps its own environment and menu music.
        if (GetEntity<WorldEntity>().IsHub || !Player.LocalPlayer.IsValid()) return;

        int biomeIndex = ProceduralCaveComponent.Instance.GetIndexForDepthPosition(Player.LocalPlayer.GlobalPosition.RoundToVector3I());
        BiomeDepthMapping biomeMapping = ProceduralCaveComponent.Instance.GetBiomeMappingForDepthIndex(biomeIndex);
        if (biomeMapping == null || biomeMapping.Biome == _lastBiome) return;

        // The first biome of a level is taken at once; later ones blend in over BlendDuration.
        bool isFirstBiome = _lastBiome == null;
        _lastBiome = biomeMapping.Biome;
        MusicManager.Instance.FadeToMusic(_lastBiome.MusicType);
        BlendTo(_lastBiome, isFirstBiome);
    }

    public void OnDestroy()
    {
        Job.Cancel(ref _blendJob);
    }

    /// <summary>
    /// Lerps the world's environment toward the biome's own environment, with the biome's ambient
    /// light as its ambient colour. The adjustment values are left alone, since they hold the
    /// brightness setting.
    /// </summary>
    private void BlendTo(BiomeConfig biome, bool immediately)
    {
        Job.Cancel(ref _blendJob);

        Environment environment = GetEntity<Node3D>().GetWorld3D().Environment;
        Environment target = biome.Environment;

        // Starting values are captured so a blend cut short by the next biome goes on from where
        // it stopped.
        Color backgroundColor = environment.BackgroundColor;
        Color ambientLightColor = environment.AmbientLightColor;
        float ambientLightEnergy = environment.AmbientLightEnergy;
        Color fogLightColor = environment.FogLightColor;
        float fogLightEnergy = environment.FogLightEnergy;
        float fogDensity = environment.FogDensity;

        void Blend(float p)
        {
            environment.BackgroundColor = backgroundColor.Lerp(target.BackgroundColor, p);
            environment.AmbientLightColor = ambientLightColor.Lerp(biome.AmbientLight, p);
            environment.AmbientLightEnergy = Mathf.Lerp(ambientLightEnergy, target.AmbientLightEnergy, p);
            environment.FogLightColor = fogLightColor.Lerp(target.FogLightColor, p);
            environment.FogLightEnergy = Mathf.Lerp(fogLightEnergy, target.FogLightEnergy, p);
            environment.FogDensity = Mathf.Lerp(fogDensity, target.FogDensity, p);
        }

        if (immediately)
        {
            Blend(1f);
            return;
        }

        _blendJob = LerpJob.Create((j, p) => Blend(p), null, BlendDuration);
    }

    /// <summary>
    /// The colour flares take on in the local player's current biome.
    /// </summary>
    public Color GetFlareColor()
    {
        return _lastBiome != null ? _lastBiome.FlareLightColor : FlareColor;
    }
}
