using System;

#if TOOLS
using Godot;
#endif

public class OfflineNetworkConnectionManager : NetworkConnectionManagerBase
{
    public override NetworkConnectionBackendType GetBackendType() => NetworkConnectionBackendType.Offline;
    public override string GetLocalUserId() => "offline";
    public override bool IsInitialized() => true;

    public override void Connect(INetworkLobbyMember member, Action<bool, INetworkLobbyMember> onComplete = null) => onComplete?.Invoke(true, member);
    public override void Disconnect(INetworkLobbyMember member, Action<bool> onComplete = null) => onComplete?.Invoke(true);
    protected override void InternalSendData(NetworkMessageSendParams sendParams) { }
}
