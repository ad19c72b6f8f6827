/*
 * Abstract editor resource for a game mode: subclasses supply run hooks, world seed, biome config
 * and run flags, while the base resolves a display name.
 */
using Godot;
using Godot.Collections;

[GlobalClass]
public abstract partial class GameModeBaseConfig : Resource
{
	[Export] public LocalizedString Name;
	[Export] public GameModeType ModeType;

	#region Implementation

    public abstract void OnRunStart();
    public abstract void OnRunEnd(bool success);
    public abstract int GetWorldSeed();
    public abstract BiomeGenerationConfig GetBiomeGenerationConfig();
    public abstract bool GetAllowCrowdControl();
    public abstract bool GetIsSingleBiomeRun();

    #endregion

    public string GetLocalizedName()
    {
        // Falls back to ToString when Name isn't valid, so a subclass's override supplies the
        // name.
        if (Name.IsValid())
        {
            return Name.GetLocalizedValue();
        }

        return ToString();
    }
}
