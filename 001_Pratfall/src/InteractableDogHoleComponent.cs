/*
 * Drives an interactable hole that switches between a locked and an unlocked state depending on
 * the progression of the players currently present. OnStart hooks the unlocked interactable's
 * local interaction so that it opens one of the game-start UIs, chosen by TargetGameModeIndex, and
 * then evaluates the state once. After that, OnUpdate re-evaluates whenever more than a second of
 * frame time has accumulated. Each evaluation sets both interactables, the lid rotation, the
 * chains and the two visibility lists from a single isUnlocked value. The remaining members
 * connect the component to the entity and lifecycle helpers.
 */
using System.Runtime.CompilerServices;
using Godot;
using Godot.Collections;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
[ScriptPath("res://scripts/gameplay/interaction/interactables/InteractableDogHoleComponent.cs")]
[RequireComponent<NetworkComponent>]
public partial class InteractableDogHoleComponent : Node, IComponent, ILifecycleHandler
{
    [Export] 
    public ProgressionMode ProgressionMode;
	
    [Export] 
    public DifficultyLevel DifficultyLevel = DifficultyLevel.Normal;
    
    [Export] 
    public byte TargetGameModeIndex;

    [Export]
    public InteractableComponent InteractableLocked;

    [Export] 
    public InteractableComponent InteractableUnlocked;

    [Export] 
    public bool DisableIfDifficultyIsUnlocked;

    [Export] public Node3D Lid;
    [Export] public Vector3 LidRotationClosed;
    [Export] public Vector3 LidRotationOpen;
    [Export] public Node3D Chains;
    [Export] public Node3D[] ShowOnLocked;
    [Export] public Node3D[] ShowOnUnLocked;

    private float _updateTimer;

    public void OnStart()
    {
        // Indices 0 and 3 both open the progression start UI, and any index above 3 opens nothing.
        InteractableUnlocked.OnLocalInteraction += (component, interactableComponent) =>
        {
            if (TargetGameModeIndex == 0)
            {
                GameStartProgressionUIController.Instance.Show();
            }
            else if (TargetGameModeIndex == 1)
            {
                GameStartChallengeUIController.Instance.Show();
            }
            else if (TargetGameModeIndex == 2)
            {
                CustomGameModeUIController.Instance.Show();
            }
            else if(TargetGameModeIndex == 3)
            {
                GameStartProgressionUIController.Instance.Show();
            }
        };
        // Running the evaluation here applies the correct state right away instead of waiting for
        // the first timer tick.
        UpdateState();
    }

    public void OnUpdate(double delta)
    {
        _updateTimer += (float)delta;
        // At 60 fps, where delta is about 0.0167, the timer passes 1 after about 61 frames.
        // Resetting it to zero discards the overshoot rather than carrying it into the next
        // interval.
        if (_updateTimer > 1f)
        {
            _updateTimer = 0f;
            UpdateState();
        }
    }

    private void UpdateState()
    {
        bool isUnlocked = GetIsUnlocked();
        if (DisableIfDifficultyIsUnlocked)
        {
            foreach (var player in PlayerManager.Instance.GetAllPlayer())
            {
                if (player.IsValid() && player.PlayerProgressionComponent.IsDifficultyUnlocked(DifficultyLevel))
                {
                    // When the flag is set, any valid player having DifficultyLevel unlocked forces
                    // the hole back to the locked state, even if GetIsUnlocked returned true.
                    isUnlocked = false;
                    break;
                }
            }
        }

        // The locked interactable is only written when it is valid, so a hole can be set up
        // without one. The unlocked interactable is written unconditionally.
        if (InteractableLocked.IsValid())
        {
            InteractableLocked.IsInteractable = !isUnlocked;   
        }
        InteractableUnlocked.IsInteractable = isUnlocked;


        // The chains are shown or hidden only inside this check, so they change only when a valid
        // lid is present.
        if (Lid.IsValid())
        {
            Lid.Rotation = isUnlocked ? LidRotationOpen : LidRotationClosed;
            Chains.SetVisible(!isUnlocked);
        }

        // Null or empty lists are skipped. Every node in a list gets the same visibility, which is
        // the opposite of the ShowOnUnLocked list.
        if (ShowOnLocked != null && ShowOnLocked.IsNotNullAndEmpty())
        {
            foreach (var node3D in ShowOnLocked)
            {
                node3D.Visible = !isUnlocked;
            }
        }

        if (ShowOnUnLocked != null && ShowOnUnLocked.IsNotNullAndEmpty())
        {
            foreach (var node3D in ShowOnUnLocked)
            {
                node3D.Visible = isUnlocked;
            }
        }
    }

    private bool GetIsUnlocked()
    {
        foreach (var player in PlayerManager.Instance.GetAllPlayer())
        {
            // The loop returns as soon as one valid player has the mode unlocked. If there are no
            // players, the method returns false and the hole shows as locked.
            if (player.IsValid() && player.PlayerProgressionComponent.IsModeUnlocked(ProgressionMode))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Every engine notification is forwarded through ProcessNotification to LifecycleHelper, with
    /// this instance passed both as the node and as the lifecycle handler.
    /// </summary>
    public override void _Notification(int what) => ProcessNotification(what);

    /// <summary>
	/// The internal entity backing field.
	/// </summary>
	private IEntity __internalEntity;

	/// <summary>
	/// Gets the handled IEntity instance.
	/// </summary>
	public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);

	/// <summary>
	/// Gets the cast entity to T instance.
	/// </summary>
	public T GetEntity<T>() where T : class => Entity.CastEntityTo<T>();

	/// <summary>
	/// Gets the ComponentType of this component.
	/// </summary>
	public ComponentType GetComponentType()
	{
		// This is the fixed ComponentType tag used to identify the component within the ECS
		// helpers.
		return ComponentType.InteractableDogHoleComponent;
	}

	/// <summary>
    /// The Register Method for this component.
    /// </summary>
    public void RegisterComponent() => 
        EcsHelper.RegisterComponent<InteractableDogHoleComponent>(this);

    
    /// <summary>
    /// Gets the update type used for lifecycle.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => 
        LifecycleUpdateType.Update;


    
    /// <summary>
    /// The manual propagated notification handler method.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => 
        LifecycleHelper.ProcessNotification(this, this, what);
}
