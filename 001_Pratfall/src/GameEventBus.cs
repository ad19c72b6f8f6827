/*
 * Godot node that relays tagged event payloads to static subscribers.
 */
using Godot;

public partial class GameEventBus : Node {
    public static GameEventBus Instance { get; private set; }

    public override void _EnterTree() {
        base._EnterTree();
        // Whichever node entered the tree last becomes Instance.
        Instance = this;
    }

    public static event GameEventReceived OnGameEventReceived;

    public void SendEvent<T>(GameplayTag tag, T gameEvent) where T : struct, IGameEvent {
        OnGameEventReceived?.Invoke(tag, gameEvent);
    }
}
