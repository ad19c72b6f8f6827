/// <summary>
/// Callback signature that receives a gameplay tag and its IGameEvent payload and returns nothing.
/// </summary>
public delegate void GameEventReceived(GameplayTag tag, IGameEvent eventData);
