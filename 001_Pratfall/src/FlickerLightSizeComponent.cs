/*
 * Grows the mapped Light3D's size around its size at ready time, mixing a sine wave with random
 * noise on each OnUpdate call.
 */
using Godot;

[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class FlickerLightSizeComponent : Node, IComponent, ILifecycleHandler
{
    [ExportCategory("Mappings")]
    [Export] public Light3D Light;

    [ExportCategory("Settings")]
    [Export] public float FlickerAmount = 0.5f;
    [Export] public float FlickerSpeed = 5f;
    [Export] public float RandomFlicker = 0.5f;

    private float _startSize;
    private float _timer;
    private float _flickerMulti;

    public override void _Ready()
    {
        _startSize = Light.LightSize;
    }

    public void OnUpdate(double delta)
    {
        // The sine term spans 0.5 to 1.5, so with the defaults the size ranges from 1.25 to 2.25
        // times the start size, and it never drops below the start size while the settings stay
        // non-negative.
        Light.LightSize = _startSize + ((1 + Mathf.Sin(_timer) * 0.5f) * FlickerAmount + GD.Randf() * RandomFlicker) * _startSize;

        _timer += (float)delta * FlickerSpeed;
    }

    public override void _Notification(int what) => this.ProcessNotification(what);
}
