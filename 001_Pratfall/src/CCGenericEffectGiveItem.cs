/*
 * Triggering forwards the effect's Id, exported item scene, username and display name to a shared
 * give-item handler.
 */
using Godot;

[GlobalClass]
public partial class CCGenericEffectGiveItem : CCGenericEffect
{
    [Export] public PackedScene ItemScene;

    public override CCEffectResult Trigger(string username)
    {
        return CrowdControlEffects.OnEffectTriggeredGiveItem(Id, ItemScene, username, DisplayName);
    }
}
