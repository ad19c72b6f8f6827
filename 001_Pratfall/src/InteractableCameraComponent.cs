/*
 * Runs a timed photo sequence whenever the linked interactable is used. Interaction is switched
 * off, one job per whole second updates the countdown label and plays a tick, a screen flash is
 * scheduled just before the shot, and the photo is taken at Delay. During the flash the local
 * player's locally hidden nodes are shown, nameplates are set to None and player interaction is
 * paused, then restored. Each delayed callback first checks this.IsValid(), so jobs that fire
 * after the component is gone do nothing.
 */
using Godot;
using System.Runtime.CompilerServices;

/// <summary>
/// Camera interactable that counts down, flashes the screen and takes a photo
/// </summary>
[RequireComponent<NetworkComponent>]
[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class InteractableCameraComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public InteractableComponent Interactable;
    [Export] public AudioClip TimerSound;
    [Export] public AudioClip TakePictureSound;
    [Export] public Node3D CameraPosition;
    [Export] public Node3D Camera;
    [Export] public ColorRect WhiteFlash;
    [Export] public CanvasLayer WhiteFlashCanvas;
    [Export] public Label3D CountdownLabel;
    [Export] public float Delay = 5f;
    [Export] public float FlashDuration = 0.2f;
    [Export] public float FlashFadeDuration = 0.1f;
    [Export] public Color TargetFadeColor = Colors.White;

    /// <summary>
    /// Backing cache for the Entity property, filled through EcsHelper.GetEntityRef.
    /// </summary>
    private IEntity __internalEntity;

    public void OnStart()
    {
        CountdownLabel.Text = "";
        // The camera is placed at CameraPosition only here, once at start.
        Camera.GlobalPosition = CameraPosition.GlobalPosition;
        Interactable.OnInteraction += (_, _) =>
        {
            // Stays off until TakePicture re-enables it, so a second interaction cannot stack
            // another set of timers.
            Interactable.IsInteractable = false;
            CountdownLabel.Text = $"{Delay}";
            // With Delay 5, jobs fire at 0, 1, 2, 3 and 4 seconds, showing 5, 4, 3, 2 and 1.
            for (int i = 0; i < Delay; i++)
            {
                // Computed per iteration so each closure keeps its own number rather than the loop
                // variable.
                var intTimer = (int)(Delay - i);
                WaitJob.Create((_) =>
                {
                    if (!this.IsValid())
                    {
                        return;
                    }
                    CountdownLabel.Text = $"{intTimer}";
                    TimerSound.Play(CameraPosition.GlobalPosition);
                }, i);
            }

            WaitJob.Create((_) =>
            {
                if (!this.IsValid())
                {
                    return;
                }
                TakePicture();
            }, Delay);

            // With the defaults, the flash starts at 4.8 and fades in until 4.9. The white is then
            // held until 5.1 and fades out until 5.2, so the photo at 5.0 lands inside the full
            // flash.
            WaitJob.Create((_) =>
            {
                if (!this.IsValid())
                {
                    return;
                }
                AnimateFlash();
            }, Delay - FlashFadeDuration * 2);
        };
    }

    private void AnimateFlash()
    {
        WhiteFlashCanvas.Visible = true;
        LerpJob.Create((_, p) =>
        {
            if (!this.IsValid())
            {
                return;
            }
            WhiteFlash.Color = Colors.Transparent.Lerp(TargetFadeColor, p);
        }, null, FlashFadeDuration);

        WaitJob.Create((_) =>
        {
            if (!this.IsValid())
            {
                return;
            }
            Player.LocalPlayer.SetNodesHiddenLocally(false);
            // The prior state is saved so the restore does not enable interaction that was already
            // off.
            var wasInteractionEnabled = Player.LocalPlayer.InteractionComponent.IsEnabled;
            Player.LocalPlayer.InteractionComponent.IsEnabled = false;
            UpdatePlayerNameSize(NameTagSize.None);
            WaitJob.Create((_) =>
            {
                if (this.IsValid())
                {
                    // A dead player's nodes are left shown and the nameplates are not restored,
                    // but interaction is still put back.
                    if (!Player.LocalPlayer.DeathComponent.IsDead())
                    {
                        Player.LocalPlayer.SetNodesHiddenLocally(true);
                        UpdatePlayerNameSize();
                    }
                    Player.LocalPlayer.InteractionComponent.IsEnabled = wasInteractionEnabled;
                }
                // The fade-out runs even when the component is invalid. Only the color steps check
                // validity, and the completion callback always hides the canvas.
                LerpJob.Create((_, p) =>
                {
                    if (this.IsValid())
                    {
                        WhiteFlash.Color = TargetFadeColor.Lerp(Colors.Transparent, p);
                    }
                }, (_) =>
                {
                    WhiteFlashCanvas.Visible = false;
                }, duration: FlashFadeDuration);
            }, FlashDuration);
        }, FlashFadeDuration);
    }

    /// <summary>
    /// Calling with no argument forwards null to each player, which is the restore path used after
    /// the flash.
    /// </summary>
    private void UpdatePlayerNameSize(NameTagSize? size = null)
    {
        foreach (var player in PlayerManager.Instance.GetAllPlayer())
        {
            player.UpdateNameplateVisibility(size);
        }
    }

    private void TakePicture()
    {
        CountdownLabel.Text = "";
        Interactable.IsInteractable = true;
        TakePictureSound.Play(CameraPosition.GlobalPosition);
        // The photo call is not awaited, so this method returns before the capture finishes.
        Entity.ScreenshotComponent.TakePhotoAsync();
    }

    #region Lifecycle Management

    /// <summary>
    /// Forwards engine notifications to the lifecycle handling in ProcessNotification.
    /// </summary>
    public override void _Notification(int what)
        => this.ProcessNotification(what);
    #endregion

    #region IEntity & IComponent 
    /// <summary>
    /// The entity that holds this object as a component.
    /// </summary>
    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
    public T GetEntity<T>() where T : class // Convenience interface for base type call
        => Entity.CastEntityTo<T>();

    /// <summary>
    /// Returns the component type an enum that will be used as a key
    /// </summary> 
    public ComponentType GetComponentType()
        => ComponentType.InteractableCameraComponent;

    /// <summary>
    /// Registers the component to be looked up.
    /// </summary>
    public void RegisterComponent()
        => this.RegisterComponent<InteractableCameraComponent>();
    #endregion
    #region ILifecycleHandler & ILifecycleUpdate

    /// <summary>
    /// Returns the update frequency in the lifecycle.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType()
        => LifecycleUpdateType.None;

    /// <inheritdoc /> 
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what)
        => this.ProcessNotification(this, what);
    #endregion
}
