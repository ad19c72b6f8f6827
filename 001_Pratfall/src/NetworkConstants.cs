/*
 * Shared constants for the handshake, voice, messaging and component code, plus a comparer that
 * orders components by priority.
 */
using System.Collections.Generic;

public static class NetworkConstants
{
    public const double HANDSHAKE_TIMEOUT_CHECK_INTERVAL = 3.0;
    public const byte INVALID_MEMBER_INDEX = 255;
    public const byte SCENE_OBJECT_PREFAB_INDEX = 255;
    public const int DEFAULT_UPDATE_RATE = 30;
    
    // NetworkVoiceManager
    public const int MAX_JITTER_BUFFER_SIZE = 2;
    public const double VOICE_PROCESS_TICK_INTERVAL = 0.02;
    public const double VOICE_PING_CHECK_INTERVAL = 5.0;

    // NetworkMessageManager
    public const byte SERVER_MESSAGE_RECEIVER_ID = 0;
    /// <summary>
    /// Together with SERVER_MESSAGE_RECEIVER_ID = 0, this reserves both ends of the byte range as
    /// special receiver ids.
    /// </summary>
    public const byte SEND_TO_ALL_MESSAGE_RECEIVER_ID = 0xFF;
    public const double PING_INTERVAL = 5.0; // seconds

    // NetworkComponent
    public const int DEFAULT_BUFFER_SIZE = 10 * 1024; // 10 KB
    public const ushort NETWORK_COMPONENT_DESTROYED_EVENT_ID = 1;

    /// <summary>
    /// Sorts by Priority from highest to lowest, so priorities 1, 5, 3 come out as 5, 3, 1.
    /// </summary>
    public static readonly Comparer<NetworkComponent> NetworkComponentPriorityDescComparer = Comparer<NetworkComponent>.Create(
        (a, b) => b.Priority.CompareTo(a.Priority)
        );
}
