using System.ComponentModel;
using Godot;
using Godot.Bridge;

[RequireComponent<NetworkComponent>]
[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class InteractableActivateFreezeBootComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public int Duration = 60;
    
    public void OnStart()
    {
        Entity.InteractableHealthPotionComponent.OnApplyHealthPotion += (entity) =>
        {
            if (entity.NetworkComponent.HasAuthority())
            {
                // Returning false for every node searches the whole tree; only the authority
                // starts boot effects. Only boots tagged Curse_Lollypop are turned on for Duration
                // seconds.
                Helper.IterateChildrenRecursively<PlayerMaterialBootComponent>(entity as Node3D, (node) =>
                {
                    return false;
                },(cmp) =>
                {
                    if(cmp.GameplayTag == GameplayTags.Curse_Lollypop)
                        cmp.EnableForSeconds(Duration);
                });
            }
        };
    }
    
    /// <summary>
    /// Implementation of the _Notification method.
    /// <para>You must call this in the _Notification (for non-base components: _Notification(what)) method of Godot for your nodes.</para>
    /// </summary>
    /// <param name="what">What notification is reported by Godot</param>
    public override void _Notification(int what) => ProcessNotification(what);
}
