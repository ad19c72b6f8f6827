/*
 * Holds exported data for one difficulty choice: its level, localized name and description, icons,
 * cosmetic rewards, preset settings, and a gold percentage defaulting to 100 with a flat gold
 * bonus.
 */
using Godot;
using Godot.Collections;

[GlobalClass]
public partial class DifficultyMode : Resource
{
	[Export] public DifficultyLevel Difficulty;
	[Export] public LocalizedString Name;
	[Export] public LocalizedString Description;
	[Export] public bool IsConsecutive;
	[Export] public Texture2D Icon;
	[Export] public Texture2D HudIcon;
	[Export] public CosmeticConfig[] Rewards;
	[Export] public CustomGamePresetEntry[] Settings;
	[Export] public int GoldPercentage = 100;
	[Export] public LocalizedString GoldPercentageDescription;
	[Export] public int GoldBonus = 0;
}
