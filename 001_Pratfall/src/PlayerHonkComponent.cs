/*
 * Plays a player's honk and spreads it over the network. The instance with authority honks when
 * the honk input is pressed, and when a descent crosses into a new biome. Each local honk runs
 * Honk and then sends a reliable event carrying its through-wall duration, so other peers run the
 * same Honk. Honk plays the sound and may show a HUD marker on the honking player. It also shows
 * the nearest unactivated biome flag pole through walls and schedules a dog bark there. OnReady
 * subscribes to network events, and OnDestroy unsubscribes and cancels both pending jobs.
 */
using System.Runtime.CompilerServices;
using Godot;

[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
[GlobalClass]
public partial class PlayerHonkComponent : Node3D, IComponent, ILifecycleHandler
{
    [Export]
    public AudioStreamPlayer3D SoundPlayer;
    [Export]
    public float VisibleThroughWallDuration = 5f;
    [Export]
    public float VisibleThroughWallAfterBiomeReachDuration = 10f;
    [Export]
    public float BarkDelay = 2f;

    [Export]
    public float PlayerMarkerDuration = 5f;

    [Export]
    public float PlayerMarkerMinDistance = 10f;
    [Export]
    public HudMarkerComponent PlayerHonkMarker;

    private JobHandle _barkJob;
    /// <summary>
    /// Holds the deepest rounded depth reached so far, because it is only written when the depth
    /// increases.
    /// </summary>
    private int _lastDepth;
    private JobHandle _showMarkerJob;

    public void OnReady()
    {
        // This subscription must stay paired with the removal in OnDestroy, or a freed component
        // would still receive events.
        Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
    }

    public void OnDestroy()
    {
        Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
        Job.Cancel(ref _barkJob);
        Job.Cancel(ref _showMarkerJob);
    }

    private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        // Received honks call Honk directly instead of DoHonk, so a replicated honk is never sent
        // back out.
        if (eventId == Constants.EventIdHonk)
        {
            var data = eventData.GetEvent<NetworkEvent<float>>();
            Honk(data.Value);
        }
    }

    public void OnUpdate(double delta)
    {
        // Only the owning instance reads input and tracks depth, while other peers react only to
        // network events.
        if (!Entity.NetworkComponent.HasAuthority())
        {
            return;
        }

        if (Input.IsActionJustPressed(InputActions.Honk)
            && !Entity.DeathComponent.IsDead()
            && !InputManager.IsCursorVisible)
        {
            DoHonk(VisibleThroughWallDuration);
        }

        // Depth is the negated world Y, rounded. For example, Y = -12.4 gives a depth of 12.
        var currentDepth = Mathf.RoundToInt(-GetEntity<Node3D>().GlobalPosition.Y);
        // Climbing back up and descending again does not trigger a biome check until the previous
        // maximum depth is passed.
        if (_lastDepth < currentDepth)
        {
            // Both biome lookups probe 3 units deeper than the recorded depth.
            int lastBiomeIndex = ProceduralCaveComponent.Instance
                .GetIndexForDepthPosition(new Vector3I(0, -_lastDepth - 3, 0));
            int currentBiomeIndex = ProceduralCaveComponent.Instance
                .GetIndexForDepthPosition(new Vector3I(0, -currentDepth - 3, 0));
            if (lastBiomeIndex != currentBiomeIndex)
            {
                var biomeLength = CustomGameManager.GetGameSettings(CustomGameSettings.BiomeLength, CustomGameSettingsBiomeLength.Default);
                // When biome length is set to Infinite, reaching a new biome never triggers an
                // automatic honk.
                if (biomeLength != CustomGameSettingsBiomeLength.Infinite)
                {
                    DoHonk(VisibleThroughWallAfterBiomeReachDuration);
                }
            }

            _lastDepth = currentDepth;
        }
    }

    public void DoHonk(float duration)
    {
        // The catch toggle is cleared and the horn slot equipped only on the honking peer, because
        // remote peers receive only the duration.
        Entity.PlayerCatchComponent.ClearCatchToggle();
        Entity.PlayerHandSlotComponent.SetCurrentSlot(Entity.PlayerHandSlotComponent.HornSlot);
        Honk(duration);
        Entity.NetworkComponent.SendEvent(Constants.EventIdHonk, new NetworkEvent<float>(duration), NetworkMessageSendOption.Reliable);
    }

    private void Honk(float duration)
    {
        SoundPlayer.Play();
        HandleLocalPlayerMarker();
        
        // The target flag comes from the local player's biome, not from the honking entity's
        // position.
        var nextInactiveFlag = GetNextInactiveBiomeFlag(GetCurrentPlayerBiomeMapping());
        if (nextInactiveFlag.IsValid())
        {
            nextInactiveFlag.ShowThroughWallFor(duration);
            // Cancelling first means repeated honks leave only the latest bark pending.
            Job.Cancel(ref _barkJob);
            _barkJob = WaitJob.Create(j =>
            {
                // The callback can run after this node is freed, so validity is checked before
                // anything is touched.
                if (!this.IsValid()) return;
                if (nextInactiveFlag.IsValid()
                    && WorldEntity.Instance.IsValid())
                {
                    WorldEntity.Instance.DogBarkComponent.PlayBarkAt(nextInactiveFlag.GlobalPosition);
                }
            }, BarkDelay);
        }
    }

    private void HandleLocalPlayerMarker()
    {
        var position = GetEntity<Node3D>();
        if (!Player.LocalPlayer.IsValid()) return;

        // Squared distances are compared. With the default 10, the marker appears only beyond 10
        // units (100 squared), so a player honking never marks themselves.
        if (Player.LocalPlayer.GlobalPosition.DistanceSquaredTo(position.GlobalPosition) > PlayerMarkerMinDistance * PlayerMarkerMinDistance)
        {
            // Restarting the timer keeps the marker visible for PlayerMarkerDuration after the
            // most recent honk.
            Job.Cancel(ref _showMarkerJob);
            PlayerHonkMarker.Enabled = true;
            _showMarkerJob = WaitJob.Create(j =>
            {
                if (!this.IsValid()) return;
                PlayerHonkMarker.Enabled = false;
            }, PlayerMarkerDuration);
        }
    }

    /// <summary>
    /// Returns the given biome's flag if it exists and is not activated. Otherwise it recurses into
    /// the biome at the next depth index, stopping when that index is -1 or equals the current one.
    /// </summary>
    private BiomeFlagPoleComponent GetNextInactiveBiomeFlag(BiomeDepthMapping biome)
    {
        var flag = GetBiomeFlagForBiomeMapping(biome);
        if (flag != null && !flag.IsActivated)
        {
            return flag;
        }

        if (ProceduralCaveComponent.Instance.IsValid())
        {
            int currentIndex = ProceduralCaveComponent.Instance.GetIndexForBiomeMapping(biome);
            var nextBiome = ProceduralCaveComponent.Instance.GetBiomeMappingForDepthIndex(currentIndex + 1);
            int nextIndex = ProceduralCaveComponent.Instance.GetIndexForBiomeMapping(nextBiome);
            if (nextIndex != -1 && currentIndex != nextIndex)
            {
                return GetNextInactiveBiomeFlag(nextBiome);
            }
        }

        return null;
    }
    private BiomeFlagPoleComponent GetTargetBiomeFlagPole()
    {
        var currentPlayerBiomeMapping = GetCurrentPlayerBiomeMapping();
        return GetBiomeFlagForBiomeMapping(currentPlayerBiomeMapping);
    }

    private BiomeFlagPoleComponent GetBiomeFlagForBiomeMapping(BiomeDepthMapping mapping)
    {
        if (!mapping.IsValid())
        {
            return null;
        }

        // Scans every registered flag pole, and the first valid pole whose mapping matches wins.
        foreach (var node in NodeInstanceRegistry.Instance.GetInstances(typeof(BiomeFlagPoleComponent)))
        {
            if (node is BiomeFlagPoleComponent biomeFlagPoleComponent)
            {
                if (biomeFlagPoleComponent.IsValid() && biomeFlagPoleComponent.BiomeDepthMapping == mapping)
                {
                    return biomeFlagPoleComponent;
                }
            }
        }

        return null;
    }

    private BiomeDepthMapping GetCurrentPlayerBiomeMapping()
    {
        if (!Player.LocalPlayer.IsValid()) return null;
        // The probe point is normally 5 units above the player. Within 2 units of the vertical
        // axis (squared horizontal length below 4), it is 20 units below instead, for example
        // (1,-50,1) probes Y = -70.
        var offset = 5;
        var vector = Player.LocalPlayer.GlobalPosition;
        vector.Y = 0f;
        if (vector.LengthSquared() < 4f)
        {
            offset = -20;
        }
        
        return ProceduralCaveComponent.Instance
            .GetBiomeMappingForDepthIndex(ProceduralCaveComponent.Instance
                .GetIndexForDepthPosition(Player.LocalPlayer.GlobalPosition.RoundToVector3I() + Vector3I.Up * offset));
    }

    public override void _Notification(int what)
    {
        ProcessNotification(what);
    }
}
