/*
 * Lets the player whose entity holds network authority ping a spot by pressing the ping action.
 * OnUpdate checks authority and input, then Ping casts a ray forward from the camera. On a ground
 * or player hit, Ping spawns a networked marker there, turned to face along the surface, and
 * schedules it for removal.
 */
using Godot;

[GlobalClass, Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class PlayerPingingComponent : Node3D, IComponent
{
    [Export]
    public float Range = 40;
    [Export]
    public float PingDuration = 3;

    [Export]
    public PackedScene PingScene;

    public void OnUpdate(double delta)
    {
        // Remote copies of the player skip input entirely, so only the authoritative entity spawns
        // pings.
        if (!Entity.NetworkComponent.HasAuthority())
        {
            return;
        }
        if (Input.IsActionJustPressed(InputActions.Ping))
        {
            Ping();
        }
    }

    private void Ping()
    {
        var rayOrigin = Entity.FirstPersonMovementComponent.Camera.GlobalPosition;
        // The ray runs Range units along the camera's forward direction (-Z). With the default of
        // 40, it ends 40 units ahead of the camera.
        var result = PhysicsHelper.RaycastGround(
            GetWorld3D().DirectSpaceState,
            rayOrigin,
            rayOrigin + (-Entity.FirstPersonMovementComponent.Camera.GlobalBasis.Z) * Range,
            out Vector3 position,
            out Vector3 normal,
            out _,
            collideEverything: false,
            collidePlayers: true);
        // Hits whose position is not finite spawn nothing.
        if (result && position.IsFinite())
        {
            // Spawn.
            var pingGoBehaviour = Network.ComponentManager.SpawnNetworkPrefab(PingScene, null);
            var pingGo = pingGoBehaviour.RootNode as Node3D;
            pingGo.GlobalPosition = position;
            // The marker faces outward along the surface normal. The camera's forward direction
            // serves as the orientation hint.
            pingGo.LookAtSafe(position + normal, -Entity.FirstPersonMovementComponent.Camera.GlobalBasis.Z);

            // After PingDuration seconds (3 by default), the marker is removed.
            DeferredManager.Instance.ScheduleDestroy(PingDuration, pingGo);
        }
    }
}
