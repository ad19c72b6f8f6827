/*
 * Loads all textures from an exported resource group when OnStart is called, and passes them to
 * the shared story panel UI controller to show.
 */
using Godot;

[GlobalClass, Icon("res://addons/tdd_shared_code/editor/icons/entity.svg")]
public partial class StoryPanelManager : Node, IEntity
{
    [Export]
    public ResourceGroup StoryPanelsGroup;

    public override void _Notification(int what) => this.ProcessNotification(what);
    
    public void OnStart()
    {
        var storyPanels = StoryPanelsGroup.LoadAll<Texture2D>();
        StoryPanelUIController.Instance.ShowStoryPanels(storyPanels, true);
    }
}
