using System.Diagnostics.CodeAnalysis;
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class MeshRandomizerComponent : Node3D, IComponent, ILifecycleHandler
{
    private IEntity __internalEntity;

    /// <summary>
    /// Every peer seeds from the same rounded position, so all peers pick the same child without
    /// syncing the choice.
    /// </summary>
    public void OnStart()
    {
        var choices = GetChildren();
        
        //use position seeding here to determine which one is visible
        var seed = ProceduralCaveComponent.Instance.GetPositionSeed(GlobalPosition.RoundToVector3I());
        var seededRng = new Pcg32(seed);
        // Upper bound is the child count; with no children the index lookup below has nothing to
        // pick.
        var choice = seededRng.Next(0, choices.Count);

        var visibleNode = choices[choice];
        (visibleNode as Node3D).Visible = true;

        //cleanup non visible items
        Helper.IterateChildrenRecursively<CollisionShape3D>(visibleNode, _ => true, shape =>
        {
            // Colliders of the chosen variant move up to the parent so they survive outside this
            // node.
            shape.Reparent(GetParent());
        });

        for (var i = 0; i < choices.Count; i++)
        {
            if (i != choice)
            {
                (choices[i] as Node3D).Visible = false;
                // Unchosen variants keep their shapes but disabled, so hidden meshes never
                // collide.
                Helper.IterateChildrenRecursively<CollisionShape3D>(choices[i], _ => true, otherCollider =>
                {
                    otherCollider.Disabled = true;
                });
            }
            
            //cleanup existing static bodies (these do nothing in cave procgen and just crash since the cave
            //builds its own configured collider)
            var existingCollider = Helper.GetChildOfTypeRecursive<StaticBody3D>(visibleNode);
            if (existingCollider.IsValid())
            {
                existingCollider.QueueFree();
            }
        }
    }
}
