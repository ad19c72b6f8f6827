/*
 * Defines a crowd-control effect that hands triggering and run checks to CrowdControlEffects,
 * passing its Id and its two inspector flags.
 */
using Godot;

[GlobalClass]
public partial class CCGenericEffect : CCEffect
{
	[Export] public bool AllowedInHub;
	[Export] public bool AllowedWhileUnconscious;

	public override CCEffectResult Trigger(string username)
	{
		return CrowdControlEffects.OnEffectTriggered(Id, username, DisplayName);
	}

	public override bool CanRun()
	{
		return CrowdControlEffects.CanEffectBeRun(Id, AllowedInHub, AllowedWhileUnconscious);
	}
}
