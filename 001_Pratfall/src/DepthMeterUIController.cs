/*
 * Drives a HUD depth gauge. Each frame it sizes a bar to the local player's deepest reached depth
 * and moves an indicator to the current depth, using the spectator camera when one exists. The
 * indicator and label are rewritten only when the whole-unit depth changes. Biome spacers and
 * markers are rebuilt a few frames after ready or a level load, once the cave exists and the
 * reference control has been laid out. Depths map to pixels linearly against the cave's bottom
 * depth, clamped to the reference height.
 */
using Godot;
using System.Collections.Generic;

[GlobalClass, ScriptPath("res://scripts/ui/hud/DepthMeterUIController.cs")]
public partial class DepthMeterUIController : Node, ILifecycleHandler
{
    public static DepthMeterUIController Instance;
    
    [Export] public Control Parent;
    [Export] public Control Bar;
    [Export] public Control HeightReference;
    [Export] public Control BiomeMarker;
    [Export] public Control BiomeSpacer;
    [Export] public Control Indicator;
    [Export] public int IndicatorSizeY = 50;
    [Export] public Label DepthLabel;
    [Export] public int IndicatorOffset = 7;
    
    private readonly List<Control> _spawnedControls = new();
    /// <summary>
    /// Resetting this to int.MaxValue makes the next OnUpdate treat the depth as changed, so the
    /// indicator and label (including its unit suffix) are redrawn.
    /// </summary>
    private int _lastDepth = int.MaxValue;
    /// <summary>
    /// -1 means no rebuild is pending, and a positive value counts the frames left before
    /// UpdateBiomes runs. It only counts down on frames where the cave is valid and HeightReference
    /// is taller than 20 pixels.
    /// </summary>
    private int _framesUntilDirty = -1;
    
    public void OnReady()
    {
        Instance = this;
        MarkDirty();
        
        LevelManager.Instance.OnPostLevelLoad += MarkDirty;
        SettingsManager.OnSettingsSaved += OnSettingsSaved;
    }
    
    public void OnDestroy()
    {
        LevelManager.Instance.OnPostLevelLoad -= MarkDirty;
        SettingsManager.OnSettingsSaved -= OnSettingsSaved;
    }

    private void MarkDirty()
    {
        _framesUntilDirty = 3;
    }

    private void OnSettingsSaved()
    {
        _lastDepth = int.MaxValue;
    }

    private void UpdateBiomes()
    {
        // Cleared first so OnUpdate does not trigger this rebuild again until MarkDirty is called.
        _framesUntilDirty = -1;
        
        if (WorldEntity.Instance.IsValid() && WorldEntity.Instance.IsHub)
        {
            Parent.Visible = false;
        }
        else
        {
            Parent.Visible = true;
        }
        
        // Duplicates from the previous rebuild are freed so that repeated level loads do not stack
        // extra spacers and markers.
        foreach (Control spawnedControl in _spawnedControls)
        {
            spawnedControl.QueueFree();
        }
        _spawnedControls.Clear();
        // The template marker stays hidden unless the first entry shows it for a multi-biome run.
        BiomeMarker.Visible = false;

        BiomeDepthMapping[] biomeDepths = ProceduralCaveComponent.Instance.GetBiomeConfigDepths();

        float previousBiomeDepth = 0;
        int biomeCounter = 1;
        // The loop stops one short of the end, so the last mapping never gets a spacer or marker.
        for (int i = 0; i < biomeDepths.Length - 1; i++)
        {
            BiomeDepthMapping biomeDepth = biomeDepths[i];

            if (i == 0)
            {
                // The first spacer covers depth 0 to the first biome's max depth plus 4. For
                // example, with a max depth of 100, a bottom of 1000 and a reference height of
                // 500, the height is 104 * 0.5 = 52 pixels.
                BiomeSpacer.CustomMinimumSize = new Vector2(BiomeSpacer.CustomMinimumSize.X, GetDepthInPixels(biomeDepth.MaxWorldDepth - previousBiomeDepth + 4));
                previousBiomeDepth = biomeDepth.MaxWorldDepth;
                if (GameModeManager.Instance.GetCurrentMode().IsValid() && !GameModeManager.Instance.GetCurrentMode().GetIsSingleBiomeRun())
                {
                    BiomeMarker.Visible = true;
                }
                continue;
            }

            if (biomeDepth.IsMarkedAsBiome)
            {
                Control newSpacer = (Control)BiomeSpacer.Duplicate();
                BiomeSpacer.GetParent().AddChild(newSpacer);
                // Each height spans from the previous marked biome's max depth plus biomeCounter,
                // which grows by one per marker. Unmarked entries leave previousBiomeDepth
                // unchanged, so the next spacer also spans them.
                newSpacer.CustomMinimumSize = new Vector2(newSpacer.CustomMinimumSize.X, GetDepthInPixels(biomeDepth.MaxWorldDepth - previousBiomeDepth + biomeCounter));
                _spawnedControls.Add(newSpacer);
                biomeCounter++;

                Control newBiomeMarker = (Control)BiomeMarker.Duplicate();
                BiomeMarker.GetParent().AddChild(newBiomeMarker);
                _spawnedControls.Add(newBiomeMarker);

                previousBiomeDepth = biomeDepth.MaxWorldDepth;
            }
        }
    }

    private float GetDepthInPixels(float depth)
    {
        if (!ProceduralCaveComponent.Instance.IsValid())
        {
            return 0;
        }
        
        float maxDepth = ProceduralCaveComponent.Instance.GetBottomDepth();
        // With a height of 400 and a bottom of 800, a depth of 1000 gives 500, which is clamped to
        // 400. Negative depths clamp to 0.
        return Mathf.Clamp(((HeightReference.Size.Y / maxDepth) * depth), 0, HeightReference.Size.Y);
    }

    private float GetCurrentIndicatedDepth()
    {
        if (Player.LocalPlayer.IsValid())
        {
            PlayerSpectateOnDeathComponent playerSpectateOnDeathComponent = Player.LocalPlayer.PlayerSpectateOnDeathComponent;
            if (playerSpectateOnDeathComponent.SpectatorCamera.IsValid())
            {
                // World Y decreases going down, so negating it gives a positive depth.
                return -playerSpectateOnDeathComponent.SpectatorCamera.GlobalPosition.Y;
            }
            return -Player.LocalPlayer.GlobalPosition.Y;
        }

        return 0;
    }
    
    public void OnUpdate(double delta)
    {
        // The height check waits until layout has given the reference a real size, otherwise the
        // pixel mapping would collapse.
        if (_framesUntilDirty > 0 && ProceduralCaveComponent.Instance.IsValid() && HeightReference.Size.Y > 20)
        {
            _framesUntilDirty--;
            if (_framesUntilDirty == 0)
            {
                UpdateBiomes();
            }
        }
        
        float depth = 0;
        if (Player.LocalPlayer.IsValid())
        {
            // The bar shows the deepest depth reached, while the indicator below follows the
            // current depth.
            depth = Player.LocalPlayer.DepthScoreComponent.MaxDepth;
        }

        Bar.CustomMinimumSize = new Vector2(Bar.CustomMinimumSize.X, GetDepthInPixels(depth));

        float indicatedDepth = GetCurrentIndicatedDepth();
        int depthNumber = Helper.ConvertMetersToUserUnits(indicatedDepth);
        if (depthNumber != _lastDepth)
        {
            _lastDepth = depthNumber;
            
            // Subtracting the pivot's Y places the indicator's pivot, rather than its top edge, at
            // the depth pixel, and IndicatorOffset then nudges it.
            Indicator.Position = new Vector2(0, GetDepthInPixels(indicatedDepth) - Indicator.PivotOffset.Y + IndicatorOffset);
            Indicator.Size = new Vector2(Indicator.Size.X, IndicatorSizeY);
            
            if (SettingsManager.Current.General.UseMetricUnits)
            {
                DepthLabel.Text = $"{depthNumber}m";
            }
            else
            {
                DepthLabel.Text = $"{depthNumber}ft";
            }
        }
    }

    public override void _Notification(int what) => this.ProcessNotification(what);
}
