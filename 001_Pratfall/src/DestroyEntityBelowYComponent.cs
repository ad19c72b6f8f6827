/*
 * On the peer whose NetworkComponent has authority, each update queues the owning RigidBody3D
 * entity for deletion once its Y position falls below YThreshold.
 */
using Godot;

[RequireComponent<NetworkComponent>]
[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class DestroyEntityBelowYComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public float YThreshold = -10.0f; // Y value below which the entity will be destroyed

    public void OnUpdate(double delta)
    {
        if (Entity.NetworkComponent.HasAuthority())
        {
            var entity = this.GetEntity<RigidBody3D>();
            // The comparison is strict; with the default of -10, a Y of -10.5 frees the entity
            // while exactly -10 does not.
            if (entity.Position.Y < YThreshold)
            {
                entity.QueueFree();
            }
        }
    }

    public override void _Notification(int what)
        => ProcessNotification(what);
}
