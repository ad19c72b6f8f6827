/// <summary>
/// Chooses the channel, the target player and whether a full state frame is built for one send.
/// Both defaults target player 255 and send only changes; they differ in channel.
/// </summary>
public struct NetworkFrameUpdateParams
{
        public NetworkMessageSendOption SendOption;
        public byte TargetPlayer;
        public bool SendFullState;

        public static readonly NetworkFrameUpdateParams DefaultReliable = new()
        {
                SendOption = NetworkMessageSendOption.Reliable,
                TargetPlayer = 255,
                SendFullState = false,
        };

        public static readonly NetworkFrameUpdateParams DefaultUnreliable = new()
        {
                SendOption = NetworkMessageSendOption.Unreliable,
                TargetPlayer = 255,
                SendFullState = false,
        };
}
