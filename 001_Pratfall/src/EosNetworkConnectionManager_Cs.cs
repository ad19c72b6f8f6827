/*
 * Connects the EOS peer-to-peer layer to the shared connection manager. Packets raised by
 * EosP2PManager are forwarded to the base class without their socket id. NAT type queries go to
 * EosP2PManager, and the result is translated into NetworkNatType.
 */
using System;
using Epic.OnlineServices;
using Epic.OnlineServices.P2P;

public class EosNetworkConnectionManager_Cs : EosNetworkConnectionManager
{
	public EosNetworkConnectionManager_Cs()
	{
		// Because it subscribes in the constructor, each instance receives every packet
		// EosP2PManager raises from then on.
		EosP2PManager.OnPacketReceived += OnPacketReceived_Cs;
	}

	~EosNetworkConnectionManager_Cs()
	{
		EosP2PManager.OnPacketReceived -= OnPacketReceived_Cs;
	}
	
	private void OnPacketReceived_Cs(ProductUserId senderId, byte channel, SocketId socket, ReadOnlyMemory<byte> data)
	{
		OnPacketReceived(senderId, channel, data);
	}

	public override void UpdateNatType(Action<NetworkNatType> onComplete = null)
	{
		// A Strict, Moderate or Open value is returned without a new query. Unknown and
		// NotSupported start a fresh query.
		if (NatType != NetworkNatType.Unknown && NatType != NetworkNatType.NotSupported)
		{
			onComplete?.Invoke(NatType);
			return;
		}
		
		EosP2PManager.GetNatType(natType => onComplete?.Invoke(ConvertNatType(natType)));
	}
	
	/// <summary>
	/// Any NATType other than the three known ones maps to Unknown.
	/// </summary>
	public static NetworkNatType ConvertNatType(NATType natType) => natType switch
    {
        NATType.Strict => NetworkNatType.Strict,
        NATType.Moderate => NetworkNatType.Moderate,
        NATType.Open => NetworkNatType.Open,
        _ => NetworkNatType.Unknown
    };
}
