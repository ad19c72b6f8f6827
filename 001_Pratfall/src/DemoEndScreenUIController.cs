/*
 * Shows an end-of-demo screen that plays a video and waits for the player to continue. The video
 * file depends on whether the platform is handheld. ShowWithCompletion stores a callback and
 * disables the continue button for one second. The continue path, reached from the button or the
 * cancel action, hides the screen and then runs that callback. Show and Hide apply their paired
 * side effects only when visibility actually changes: the level-load subscription, video playback,
 * the cursor request, and the spatial voice setting. A level load while the screen is visible
 * hides it without running the callback.
 */
using System;
using System.Runtime.CompilerServices;
using Godot;
using Steamworks;

[GlobalClass]
public partial class DemoEndScreenUIController : UIViewControllerBase, ILifecycleHandler
{
    /// <summary>
    /// Set on entering the tree; the debug action reaches the screen through this field.
    /// </summary>
    public static DemoEndScreenUIController Instance;

    [Export]
    public VideoStreamPlayer VideoPlayer;

    [Export]
    public string FullVideoPath;

    [Export]
    public string SmallVideoPath;

    [Export]
    public Button ContinueButton;

    private Action _onComplete;

    public override void _EnterTree()
    {
        base._EnterTree();
        Instance = this;

        // A stream already set on the player is kept; one is built from a path only when none
        // exists.
        if (VideoPlayer.Stream == null)
        {
            VideoPlayer.Stream = new Godot.VideoStreamTheora
            {
                File = !Game.Platform.IsHandheld() ? FullVideoPath : SmallVideoPath
            };
        }
    }

    public override void OnUIUpdate(double delta)
    {
        base.OnUIUpdate(delta);

        if (Input.IsActionJustPressed(InputActions.UiCancel, false))
        {
            // The continue path runs one frame later and marks the viewport's input as handled
            // before continuing.
            WaitFrameJob.Create(_ =>
            {
                GetViewport().SetInputAsHandled();
                OnContinueButtonClicked();
            }, 1ul, null);
        }
    }

    public void ShowWithCompletion(Action onComplete)
    {
        _onComplete = onComplete;
        Show();
        // The wait job re-enables the button after 1.0 seconds, but only if the button is still
        // valid then.
        ContinueButton.Disabled = true;

        WaitJob.Create(_ =>
        {
            if (ContinueButton.IsValid())
            {
                ContinueButton.Disabled = false;
            }
        }, 1.0, null);
    }

    public override void Show()
    {
        if (!IsVisible())
        {
            WaitFrameJob.Create(_ =>
            {
                // The height is the width times 0.5625 (9/16), so 1920 wide gives 1080. It is
                // measured a frame after showing.
                VideoPlayer.CustomMinimumSize = new Vector2(0, VideoPlayer.Size.X * 0.5625f);
            }, 1ul, null);

            if (LevelManager.Instance.IsValid())
            {
                LevelManager.Instance.OnPostLevelLoad += OnPostLevelLoad;
            }
            
            VideoPlayer.Play();

            // If no game mode manager exists, the analytics event records -1 as the mode index.
            int currentGameModeIndex = -1;
            if (GameModeManager.Instance.IsValid())
            {
                currentGameModeIndex = GameModeManager.Instance.GetCurrentModeIndex();
            }
            Analytics.Track("DemoOver", new AnalyticsGenericGameplay(GameController.Instance.SessionId_Gameplay, GameController.Instance.SessionId_Run, currentGameModeIndex), false);

            InputManager.Instance.RequestShowCursor(this);
            
            if (PlayerManager.Instance.IsValid())
            {
                var players = PlayerManager.Instance.GetAllPlayer();
                foreach (var player in players)
                {
                    player.NetworkVoicePlayerComponent.Spatial3DEnabled = false;
                }
            }
        }
        base.Show();
    }
    
    private void OnPostLevelLoad()
    {
        Hide();
    }

    public override void Hide()
    {
        if (IsVisible())
        {
            if (LevelManager.Instance.IsValid())
            {
                LevelManager.Instance.OnPostLevelLoad -= OnPostLevelLoad;
            }
            
            // Because the callback is cleared here, a hide triggered by a level load drops it.
            _onComplete = null;
            VideoPlayer.Stop();
            InputManager.Instance.ReleaseShowCursor(this);
            if (PlayerManager.Instance.IsValid())
            {
                var players = PlayerManager.Instance.GetAllPlayer();
                foreach (var player in players)
                {
                    player.NetworkVoicePlayerComponent.Spatial3DEnabled = true;
                    player.NetworkVoicePlayerComponent.SetAudioPosition(Vector3.Zero, true, Basis.Identity);
                }
            }
        }
        base.Hide();
    }

    [DebugAction("Demo")]
    public void ShowDemoEndScreen()
    {
        if (Instance.IsValid())
        {
            Instance.Show();
        }
    }

    private void OnContinueButtonClicked()
    {
        // The callback is copied first because Hide sets the field to null.
        var callback = _onComplete;
        Hide();
        callback?.Invoke();
    }

    private void OnWishlistButtonClicked()
    {
        if (SteamClient.IsValid)
        {
            // The store overlay opens only while a Steam client is valid; otherwise the click does
            // nothing.
            SteamFriends.OpenStoreOverlay(new AppId { Value = Game.Config.Steam.AppId });
        }
    }

    public override void _Notification(int what)
    {
        ProcessNotification(what);
    }

    #region ILifecycleHandler

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType()
    {
        // None is returned, so no per-frame lifecycle update is requested.
        return LifecycleUpdateType.None;
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what)
    {
        LifecycleHelper.ProcessNotification(this, this, what);
    }

    #endregion
}
