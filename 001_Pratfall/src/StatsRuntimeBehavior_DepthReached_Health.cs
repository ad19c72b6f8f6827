/*
 * Counts a depth-reached event only when the event's entity is still alive and its normalized
 * health is at or below MaxHealthLeft.
 */
using Godot;

[Tool]
[GlobalClass]
public partial class StatsRuntimeBehavior_DepthReached_Health : StatsRuntimeBehavior_DepthReached
{
    [Export]
    public float MaxHealthLeft = 0.05f;

    protected override bool IsValidEvent(IGameEvent eventData)
    {
        if (eventData is GameEvent<IEntity, float> eventArgs1)
        {
            // An entity at zero hit points fails here, even though its normalized health of 0 is
            // below 0.05.
            if (eventArgs1.Value1.HitPointsComponent.GetHitPoints() > 0 && eventArgs1.Value1.HitPointsComponent.GetNormalizedHitPoints() <= MaxHealthLeft) 
                return true;
        }
        return false;
    }
}
