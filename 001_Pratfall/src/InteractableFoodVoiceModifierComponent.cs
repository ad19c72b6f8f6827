/*
 * When this entity's health potion is applied to another entity, the peer with authority over that
 * entity gets a timed voice change: the configured VoiceEffectType, or the AudioBus if the type is
 * Normal, for Duration.
 */
using Godot;

[RequireComponent<NetworkComponent>]
[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class InteractableFoodVoiceModifierComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public int Duration = 60;
    [Export] public StringName AudioBus = null;
    [Export] public VoiceEffectType VoiceEffectType = VoiceEffectType.Normal;

    public void OnStart()
    {
        Entity.InteractableHealthPotionComponent.OnApplyHealthPotion += (entity) =>
        {
            if (entity.NetworkComponent.HasAuthority())
            {
                // Normal means no special effect, so the AudioBus route is used instead; both
                // calls pass false and Duration.
                if (VoiceEffectType != VoiceEffectType.Normal)
                {
                    entity.NetworkVoicePlayerComponent.SetVoiceEffect(VoiceEffectType, false, Duration);
                }
                else
                {
                    entity.NetworkVoicePlayerComponent.SetAudioBus(AudioBus, false, Duration);
                }
            }
        };
    }

	public override void _Notification(int what) => this.ProcessNotification(what);
}
