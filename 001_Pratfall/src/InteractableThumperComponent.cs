/*
 * Once its entity sticks to something, it stops the entity from being interactable, and on the
 * peer with level authority it claims entity authority and sets a reliable networked flag, which
 * starts the thumping animation wherever the change arrives. While active on that peer, it counts
 * elapsed seconds, triggers the worm once when no quake is running, and frees the entity when time
 * runs out or WormReached is called.
 */
using Godot;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class InteractableThumperComponent : Node, IComponent, ILifecycleHandler
{
    #region Exports

    [Export] public float Duration = 30f;
    [Export] public InteractableComponent Interactable;
    [Export] public AnimationPlayer AnimationPlayer;

    #endregion


    #region StringNames

    private readonly StringName _animation = new StringName("thumping");

    #endregion


    #region Network Variables

    private NetworkVarBool _isActive = new NetworkVarBool(false);

    #endregion


    #region Normal Variables

    private bool _hasTriggeredWorm;
    /// <summary>
    /// Seconds accumulated while active; with Duration 30 at 60 updates per second, the entity is
    /// freed after about 1800 updates.
    /// </summary>
    private float _duration;

    #endregion

    public void OnReady()
    {
        //* Networked values
        Entity.NetworkComponent.RegisterVar(_isActive, NetworkMessageSendOption.Reliable);

        _isActive.OnValueChanged += (b) =>
        {
            // Only a change to true plays the animation; a change to false leaves it running.
            if (!b)
                return;
            
            AnimationPlayer.Play(_animation);
        };
    }

    public void OnDestroy()
    {
        NodeInstanceRegistry.Instance.UnregisterNode(this);
    }

    #region Events
    
    public void OnStart()
    {
        Entity.StickyComponent.OnStuck += (StickyComponent stickyComponent) =>
        {
            // Only the level-authority peer requests entity authority; every peer still disables
            // interaction below.
            if (GodotExtensions.IsValid(LevelManager.Instance) && LevelManager.Instance.NetworkComponent.HasAuthority())
            {
                Entity.NetworkComponent.RequestAuthority((byte index) =>
                {
                    if (Entity.NetworkComponent.HasAuthority())
                    {
                        // Locks ownership so no other peer takes over the active timer.
                        Entity.NetworkComponent.CanChangeOwner = false;
                        _isActive.Value = true;

                        NodeInstanceRegistry.Instance.RegisterNode(this);
                    }
                });
            }
                
            
            //* Disable interactable.
            Interactable.IsInteractable = false;
        };
    }
    
    #endregion

    public void WormReached()
    {
        if (Entity.NetworkComponent.HasAuthority())
        {
            GetEntity<Node3D>().QueueFree();
        }
    }

    public void OnUpdate(double delta)
    {
        if (Entity.NetworkComponent.HasAuthority() && GodotExtensions.IsValid(LevelManager.Instance) && LevelManager.Instance.NetworkComponent.HasAuthority() && _isActive.Value)
        {
            _duration += (float)delta;

            if (_duration >= Duration)
            {
                GetEntity<Node3D>().QueueFree();
                
                return;
            }
            else if (!_hasTriggeredWorm && !WorldEntity.Instance.WormSpawnComponent.IsQuakeRunning)
            {
                WorldEntity.Instance.WormSpawnComponent.TriggerWorm();
                _hasTriggeredWorm = true;
            }
        }
    }
}
