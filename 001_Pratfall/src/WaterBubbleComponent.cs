using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class WaterBubbleComponent : Node3D, IComponent
{
    [Export] public Area3D Trigger;

    public void OnEnterTree()
    {
        Trigger.BodyEntered += TriggerOnBodyEntered;
        Trigger.BodyExited += TriggerOnBodyExited;
    }

    public void OnExitTree()
    {
        if (Trigger.IsValid())
        {
            Trigger.BodyEntered -= TriggerOnBodyEntered;
            Trigger.BodyExited -= TriggerOnBodyExited;
        }
    }

    /// <summary>
    /// A bubble freed with the local player inside no longer keeps the effect on. The manager may
    /// already be gone during teardown.
    /// </summary>
    public void OnDestroy()
    {
        if (WaterAudioManager.Instance.IsValid())
        {
            WaterAudioManager.Instance.UnregisterWaterArea(this);
        }
    }

    /// <summary>
    /// The underwater sound is local, so only the local player's own body switches it.
    /// </summary>
    private void TriggerOnBodyEntered(Node3D body)
    {
        if (body is Player player && player.IsLocalPlayer())
        {
            WaterAudioManager.Instance.RegisterWaterArea(this);
        }
    }

    private void TriggerOnBodyExited(Node3D body)
    {
        if (body is Player player && player.IsLocalPlayer())
        {
            WaterAudioManager.Instance.UnregisterWaterArea(this);
        }
    }
}
