/*
 * Removes an authority-owned entity once it has stayed outside every area on one collision layer
 * for too long. This is skipped in non-hub worlds. A physics tick counter runs a sphere probe
 * every CheckInterval seconds, which sets the shared out-of-bounds flag. While the flag is set, a
 * second counter builds up, and the parent entity is freed once it passes Delay. OnStart must
 * create the probe shape before the first check.
 */
using Godot;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg"), RequireComponent<NetworkComponent>]
public partial class DestroyWhenOutOfBoundsComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public float Delay = 10f;
    [Export] public float CheckInterval = 5f;
    /// <summary>
    /// Seconds spent out of bounds since the last check that found the entity inside; it is reset
    /// to zero while inside.
    /// </summary>
    float _currentDelay;
    float _timer;
    bool _isOutOfBounds;
    SphereShape3D _shape;
    
    public void OnStart()
    {
        _shape = new SphereShape3D();
        _shape.Radius = 0.1f;
    }
    
    public override void _PhysicsProcess(double delta)
    {
        var parent = this.GetEntity<Node3D>();
        if (!Entity.NetworkComponent.HasAuthority()) return;
        if (WorldEntity.Instance.IsValid() && !WorldEntity.Instance.IsHub) return;
        _timer += (float)delta;
        if (_timer >= CheckInterval)
        {
            // Subtracting keeps the overshoot, so checks stay spaced CheckInterval apart on
            // average instead of drifting by a frame each time.
            _timer -= CheckInterval;
            CheckIfOutOfBounds();
        }

        if (_isOutOfBounds)
        {
            _currentDelay += (float)delta;
            // With CheckInterval 5 and Delay 10, leaving is noticed up to 5 s late, and freeing
            // follows after more than 10 s, so between 10 and 15 s after leaving.
            if (_currentDelay > Delay)
            {
                parent.QueueFree();
                return;
            }
        }
        else
        {
            _currentDelay = 0;
        }
    }
    
    void CheckIfOutOfBounds()
    {
        var mineBagNode = this.GetEntity<Node3D>();
        var state = mineBagNode.GetWorld3D().DirectSpaceState;
        var query = new PhysicsShapeQueryParameters3D()
        {
            CollideWithAreas = true,
            CollideWithBodies = false,
            CollisionMask = 4096,
            Transform = mineBagNode.GlobalTransform,
            Shape = _shape
        };
        // One hit is enough. Overlapping any area on mask 4096 counts as inside, and no overlap
        // counts as out of bounds.
        var results = state.IntersectShape(query, 1);
        
        if (results.Count == 0)
        {
            _isOutOfBounds = true;
            return;
        }
        
        _isOutOfBounds = false;
    }
    
    public override void _Notification(int what)
    {
        ProcessNotification(what);
    }
}
