/*
 * Shows, hides or frees a 3D node in response to interactions on the mapped interactable. OnReady
 * binds three activation strategies: one sets the node visible, one hides it, and one starts
 * delayed destruction. Delayed destruction moves the node under the active world root, then
 * schedules a wait job that frees it after DestroyDelay. _delayJob is shared between activations,
 * so repeated triggers schedule only one free. OnDestroy cleans up all three strategies.
 */
using System.Runtime.CompilerServices;
using Godot;
using Godot.Collections;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class InteractableNodeVisibilityComponent : Node, IComponent, ILifecycleHandler
{
    [ExportCategory("Mappings")]
    [Export] public InteractableComponent InteractableComponent;
    [Export] public Node3D Node3D;

    [ExportCategory("Settings")]
    [Export] public float DestroyDelay;
    [Export] public ActivationStrategy VisibleActivation;
    [Export] public ActivationStrategy InvisibleActivation;
    [Export] public ActivationStrategy DelayDestroyActivation;

    private JobHandle _delayJob;

    public void OnReady()
    {
        VisibleActivation = VisibleActivation.Instantiate(Entity, InteractableComponent,
            (entity, activation) =>
            {
                // The node may already have been freed by the delayed destruction, so both
                // visibility callbacks check it first.
                if (Node3D.IsValid())
                {
                    Node3D.Visible = true;
                }
            });

        InvisibleActivation = InvisibleActivation.Instantiate(Entity, InteractableComponent,
            (entity, activation) =>
            {
                if (Node3D.IsValid())
                {
                    Node3D.Visible = false;
                }
            });

        DelayDestroyActivation = DelayDestroyActivation.Instantiate(Entity, InteractableComponent,
            (entity, activation) => { DelayDestruction(); });
    }

    public void OnDestroy()
    {
        VisibleActivation.CleanupIfNotNull();
        InvisibleActivation.CleanupIfNotNull();
        DelayDestroyActivation.CleanupIfNotNull();
    }

    private void DelayDestruction()
    {
        // A delay of zero or less makes this activation do nothing; the node is neither moved nor
        // freed.
        if (DestroyDelay > 0)
        {
            // Returns early while a job is still pending, so a second trigger cannot move the node
            // again or queue another free.
            if (_delayJob.IsValid() || !Node3D.IsValid())
            {
                return;
            }

            // A node already in the tree is moved with Reparent, which by default in Godot keeps
            // its global transform.
            if (Node3D.IsInsideTree())
            {
                if (LevelManager.GetActiveWorldRoot(out Node3D world))
                {
                    Node3D.Reparent(world);
                }
            }
            else
            {
                // A node outside the tree is detached from any parent before being added, since a
                // node can have only one parent.
                if (Node3D.GetParent().IsValid())
                {
                    Node3D.GetParent().RemoveChild(Node3D);
                }

                if (LevelManager.GetActiveWorldRoot(out Node3D world))
                {
                    world.AddChild(Node3D);
                }
            }

            // The handle is kept for the pending check above; the callback checks the node again
            // because it may be freed elsewhere during the wait.
            _delayJob = WaitJob.Create((j) =>
            {
                if (Node3D.IsValid())
                {
                    Node3D.QueueFree();
                }
            }, DestroyDelay);
        }
    }

    public override void _Notification(int what) => ProcessNotification(what);

    #region IComponent Implementation

    private IEntity __internalEntity;

    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
    public ComponentType GetComponentType() => ComponentType.InteractableNodeVisibilityComponent;

    public void RegisterComponent() => EcsHelper.RegisterComponent(this);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);

    #endregion
}
