/*
 * Each update, this component eases EyeTarget toward a point in front of the camera, along the ray
 * through the mouse cursor or through the centre of the focused control. When LookForward is set,
 * it eases EyeTarget toward ForwardEyeTarget instead. OnStart starts the physical bone simulation,
 * and Godot notifications are handed to LifecycleHelper with update type Update.
 */
using System.Runtime.CompilerServices;
using Godot;

[GlobalClass]
public partial class LookAtMousePositionComponent : Node, ILifecycleHandler
{
    [Export] public Node3D EyeTarget;

    [Export] public Node3D ForwardEyeTarget;

    [Export] public float Distance = 2f;

    [Export] public PhysicalBoneSimulator3D BoneSimulator;

    [Export] public float LerpSpeed = 20f;

    public bool LookForward = false;

    public void OnStart()
    {
        BoneSimulator.PhysicalBonesStartSimulation();
    }

    public void OnUpdate(double delta)
    {
        if (LookForward)
        {
            // The lerp weight is LerpSpeed times delta, so at 20 and 0.016 s the target moves 32%
            // of the remaining gap each frame.
            EyeTarget.GlobalPosition = EyeTarget.GlobalPosition.Lerp(ForwardEyeTarget.GlobalPosition, LerpSpeed * (float)delta);
            return;
        }

        var camera = GetViewport().GetCamera3D();
        var position = GetViewport().GetMousePosition();

        // If using controller, instead look at focused button
        if (InputManager.LastInputType == InputType.Gamepad)
        {
            var focusOwner = GetViewport().GuiGetFocusOwner();
            if (focusOwner.IsValid())
            {
                // GlobalPosition is the control's top-left corner, so adding half its Size gives
                // the centre: a button at (100,200) of size (80,40) gives (140,220). Without a
                // valid focus owner, the mouse position is kept.
                position = focusOwner.GlobalPosition + (focusOwner.Size * 0.5f);
            }
        }

        if (camera.IsValid())
        {    
            var from = camera.ProjectRayOrigin(position);
            var normal = camera.ProjectRayNormal(position);
            // The target is Distance units from the ray origin along the unit ray direction, for
            // example 2 units into the scene.
            var target = from + (normal * Distance);

            EyeTarget.GlobalPosition = EyeTarget.GlobalPosition.Lerp(target, LerpSpeed * (float)delta);
        }
        
    }

    #region LifecycleHandler

    public override void _Notification(int what)
    {
        ProcessNotification(what);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType()
    {
        return LifecycleUpdateType.Update;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what)
    {
        LifecycleHelper.ProcessNotification(this, this, what);
    }

    #endregion
}
