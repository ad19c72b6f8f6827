/*
 * Debug panel for the local player, with exported buttons and scenes and helpers that move the
 * player, unlock achievements and spawn networked scenes in front of the camera. Show and Hide
 * request and release cursor visibility from InputManager only when visibility actually changes,
 * which keeps each request paired with one release. While the panel and cursor are visible, a
 * released cancel action hides the panel one frame later.
 */
using Godot;
using Pratfall;

[GlobalClass]
public partial class ControllerDebugUIController : UIViewControllerBase
{
    /// <summary>
    /// Set in _EnterTree, so it refers to whichever panel most recently entered the tree.
    /// </summary>
    public static ControllerDebugUIController Instance;

#pragma warning disable 0649
    [Export]
    public Button CloseButton;

    [Export]
    public Button ButtonAddGold;

    [Export]
    public Button ButtonGodMod;

    [Export]
    public Button ButtonReviveSelf;

    [Export]
    public Button ButtonUnlockAllVending;

    [Export]
    public Button ButtonClearAllVending;

    [Export]
    public Button ButtonUnlockAllProgression;

    [Export]
    public Button ButtonClearAllProgression;

    [Export]
    public Button ButtonTeleportToStart;

    [Export]
    public Button ButtonTeleportToBiome1End;

    [Export]
    public Button ButtonTeleportToBiome2;

    [Export]
    public Button ButtonTeleportToBiome2End;

    [Export]
    public Button ButtonTeleportToBiome3;

    [Export]
    public Button ButtonTeleportToBiome3End;

    [Export]
    public Button ButtonTeleportToEnd;

    [Export]
    public Button ButtonTeleportDown100;

    [Export]
    public Button ButtonSpawnFakePlayers;

    [Export]
    public Button ButtonClearAllAchievements;

    [Export]
    public Button ButtonUnlockAllAchievements;

    [Export]
    public Button ButtonUnlockParkour;

    [Export]
    public Button ButtonSpawnArchBean;

    [Export]
    public Button ButtonSpawnSproutPod;

    [Export]
    public Button ButtonSpawnSplashBerry;

    [Export]
    public Button ButtonSpawnGoldBean;

    [Export]
    public Button ButtonSpawnBoomStick;

    [Export]
    public Button ButtonSpawnMegaphone;

    [Export]
    public Button ButtonSpawnDrillLauncher;

    [Export]
    public Button ButtonSpawnThumper;

    [Export]
    public Button ButtonSpawnFlareGun;

    [Export]
    public Button ButtonSpawnFoamCannon;

    [Export]
    public Button ButtonSpawnMilk;

    [Export]
    public Button ButtonSpawnDeepDishPizza;

    [Export]
    public Button ButtonSpawnSqueakers;

    [Export]
    public Button ButtonSpawnTreasure;

    [Export]
    public StatsConfig ParkourStatsConfig;

    [Export]
    public PackedScene SceneArchBean;

    [Export]
    public PackedScene SceneSproutPod;

    [Export]
    public PackedScene SceneSplashBerry;

    [Export]
    public PackedScene SceneGoldBean;

    [Export]
    public PackedScene SceneBoomStick;

    [Export]
    public PackedScene SceneMegaphone;

    [Export]
    public PackedScene SceneDrillLauncher;

    [Export]
    public PackedScene SceneThumper;

    [Export]
    public PackedScene SceneFlareGun;

    [Export]
    public PackedScene SceneFoamCannon;

    [Export]
    public PackedScene SceneMilk;

    [Export]
    public PackedScene SceneDeepDishPizza;

    [Export]
    public PackedScene SceneSqueakers;

    [Export]
    public PackedScene SceneTreasure;

#pragma warning restore 0649

    public override void _EnterTree()
    {
        base._EnterTree();
        Instance = this;
    }

    public override void _Ready()
    {
        base._Ready();
    }

    private void TeleportDown(int depth)
    {
        // Keeps the current height and resets X and Z to 0; for example, Y = -20 and depth 100
        // give (0, -120, 0).
        Player.LocalPlayer.GlobalPosition = new Vector3(0, Player.LocalPlayer.GlobalPosition.Y - depth, 0);
    }

    private void TeleportToDepth(int depth, int targetX)
    {
        // Depth counts downward as a positive number, so depth 300 with targetX 5 gives (5, -300,
        // 0); Z is always 0.
        Player.LocalPlayer.GlobalPosition = new Vector3(targetX, -depth, 0);
    }

    private void UnlockAllAchievements()
    {
        // Walks every persistent id, and only StatsConfig entries whose Achievement is valid get
        // unlocked; other ids are skipped.
        var ids = PersistentIds.GetAllPersistendIds();

        foreach (var id in ids)
        {
            if (id is StatsConfig config && config.Achievement.IsValid())
            {
                Game.Platform.UnlockAchievement(config.Achievement);
            }
        }
    }

    private void SpawnPackedScene(PackedScene scene)
    {
        // A Godot camera looks along its basis' negative Z, so this point is one unit directly in
        // front of the camera.
        var position = Player.LocalPlayer.Camera.GlobalPosition + Player.LocalPlayer.Camera.GlobalBasis.Z * -1;
        // Spawning goes through the network component manager, and the root must be a Node3D for
        // its position to be set.
        var instance = Network.ComponentManager.SpawnNetworkPrefab(scene).RootNode as Node3D;
        instance.GlobalPosition = position;
    }

    public override void _Input(InputEvent inputEvent)
    {
        base._Input(inputEvent);

        // Input is ignored unless the panel is shown and the cursor is visible, so cancel only
        // closes an open, interactive panel.
        if (!IsVisible() || !InputManager.IsCursorVisible)
        {
            return;
        }

        if (inputEvent.IsActionReleased(InputActions.UiCancel))
        {
            // Closing is deferred a frame, and the validity check covers the panel being freed in
            // the meantime.
            // Marks the cancel as handled during this event so the same press does not also reach
            // other handlers.
            GetViewport().SetInputAsHandled();
            WaitFrameJob.Create((_) => {
                if(!this.IsValid()){
                    return;
                }
                OnCloseButtonClicked();
            });
        }
    }

    public override void Show()
    {
        // The refresh and cursor request run only on the hidden-to-visible transition, so repeated
        // Show calls do not stack cursor requests.
        if (!IsVisible())
        {
            UpdateUI();
            InputManager.Instance.RequestShowCursor(this);
        }

        base.Show();
    }

    public override void Hide()
    {
        // Releases only when the panel was visible, matching the single request made in Show.
        if (IsVisible())
        {
            InputManager.Instance.ReleaseShowCursor(this);
        }

        base.Hide();
    }

    private void UpdateUI()
    {
        
    }

    private void OnCloseButtonClicked()
    {
        // The deferred cancel path in _Input ends here, so closing always passes through Hide and
        // releases the cursor request.
        Hide();
    }
}
