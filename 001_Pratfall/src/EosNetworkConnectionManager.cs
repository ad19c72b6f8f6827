/*
 * Carries game messages between lobby members as EOS peer-to-peer packets. The constructor
 * subscribes to EosP2PManager's packet event, and each packet goes to Network.MessageManager once
 * its sender is a known lobby member; until then it waits in a cache. Poll must be called
 * regularly: it delivers cached packets whose senders have since joined, then asks EosP2PManager
 * to receive new ones. Sending looks up each peer's EOS user id and maps the send option to a
 * packet reliability.
 */
using System;
using System.Collections.Generic;
using Epic.OnlineServices;
using Epic.OnlineServices.P2P;

public class EosNetworkConnectionManager : NetworkConnectionManagerBase
{
	/// <summary>
	/// Copy of a packet whose sender was not yet a lobby member, keyed by the sender id's string
	/// form so GetMemberByUserId can match it later.
	/// </summary>
	public struct CachedPacket {
		public string SenderId;
		public ReadOnlyMemory<byte> Data;
		public override string ToString() {
			return $"SenderId: {SenderId}, Data: {Data.Length}";
		}
	}

	private EosNetworkLobbyManager _eosLobbyManager = null;
	private readonly List<CachedPacket> _cachedPackets = new List<CachedPacket>(16);

	public override NetworkConnectionBackendType GetBackendType() {
		return NetworkConnectionBackendType.Eos;
	}

	public override string GetLocalUserId() {
		return EosManager.LocalUserId;
	}

	public override bool IsInitialized() {
		return EosManager.LocalUser != null;
	}
	
	public int CachedPacketsCount {
		get { return _cachedPackets.Count; }
	}

	public List<CachedPacket> CachedPackets {
		get { return _cachedPackets; }
	}

	public EosNetworkConnectionManager()
	{
		EosP2PManager.OnPacketReceived += OnPacketReceived;
	}
	
	public override void Cleanup() {
		base.Cleanup();
		// Dropping the cache keeps packets cached before cleanup from being delivered by a later
		// Poll.
		_cachedPackets.Clear();
		EosP2PManager.Cleanup();
	}

	~EosNetworkConnectionManager() {
		EosP2PManager.OnPacketReceived -= OnPacketReceived;
	}

	private void OnPacketReceived(ProductUserId senderId, byte channel, SocketId socket, ReadOnlyMemory<byte> data) {
		if (_eosLobbyManager == null) {
			// Cast once and kept; an InvalidCastException is thrown here if the lobby manager is
			// not the EOS one.
			_eosLobbyManager = (EosNetworkLobbyManager)Network.LobbyManager;
		}
		
		var lobbyMember = _eosLobbyManager.GetMember(senderId);
		if (lobbyMember == null) {
			// Add the raw packet to our cache - we haven't received the lobby attributes yet. data
			// is a view of the P2P manager's receive buffer, which the next packet overwrites, so
			// the cache keeps a copy.
			_cachedPackets.Add(new CachedPacket() {
				SenderId = senderId.ToString(),
				Data = data.ToArray()
			});
			return;
		}

		Network.MessageManager.ReceivedMessage(lobbyMember, data);
	}

	public override void Poll() {
		// Cached packets go first, so older packets from a sender who has just joined arrive
		// before that sender's new packets from this Receive.
		ApplyCachedPackets();
		EosP2PManager.Receive();
	}

	private void ApplyCachedPackets() {
		for (var i = 0; i < _cachedPackets.Count; ++i) {
			CachedPacket packet = _cachedPackets[i];
			var member = Network.LobbyManager.GetMemberByUserId(packet.SenderId);
			if (member == null)
				continue;

            // Stepping i back keeps the next packet at this index, so none is skipped; packets
            // whose sender is still unknown stay for a later Poll.
            _cachedPackets.RemoveAt(i--);
			Network.MessageManager.ReceivedMessage(member, packet.Data);
		}
	}

	/// <summary>
	/// A null member returns without calling onComplete. The true passed to onComplete only means
	/// the handshake was requested, and the member is left Connecting here.
	/// </summary>
	public override void Connect(INetworkLobbyMember member, Action<bool, INetworkLobbyMember> onComplete = null) {
		if (member == null) return;
		if (member.IsLocal) {
			onComplete?.Invoke(false, null);
			return;
		}

		if (member.Status != NetworkConnectionStatus.NotConnected) {
			onComplete?.Invoke(false, null);
			return;
		}

		// Handshake packet requires us to have all lobby attributes available
		// So we should not just connect here and instead wait till we have all attributes
		member.Status = NetworkConnectionStatus.Connecting;
		Network.HandshakeHandler.RequestHandshake(member, ProcessHandshakeResponse);

		onComplete?.Invoke(true, member);
	}

	/// <summary>
	/// Only resets the member's status, with no EosP2PManager call; a null member returns without
	/// calling onComplete.
	/// </summary>
	public override void Disconnect(INetworkLobbyMember member, Action<bool> onComplete = null) {
		if (member == null) return;
		if (member.IsLocal) {
			onComplete?.Invoke(false);
			return;
		}

		if (member.Status == NetworkConnectionStatus.NotConnected) {
				onComplete?.Invoke(false);
				return;
		}

		member.Status = NetworkConnectionStatus.NotConnected;
		onComplete?.Invoke(true);
	}

	protected override void InternalSendData(NetworkMessageSendParams sendParams)
	{
		var reliability = ConvertSendOptionToReliability(sendParams.SendOption);
		// A null Receiver means broadcast to every non-local EOS member, skipping unconnected ones
		// unless AllowSendToNotConnectedConnections is set.
		if (sendParams.Receiver == null) {
			var connectedMembers = (Network.LobbyManager.LobbyMembers);
			foreach (var connectedMember in connectedMembers) {
				if (connectedMember.Status != NetworkConnectionStatus.Connected &&
					!sendParams.AllowSendToNotConnectedConnections) continue;
					
				if (!connectedMember.IsLocal) {
					if (connectedMember is EosNetworkLobbyMember eosConnectedMember) {
						EosP2PManager.SendPackage(
							eosConnectedMember.UserId, reliability,
							sendParams.Data);
					}
				}
			}
		} else {
			if (sendParams.Receiver.Status != NetworkConnectionStatus.Connected &&
				!sendParams.AllowSendToNotConnectedConnections) return;
				
			if (!sendParams.Receiver.IsLocal) {
				if (sendParams.Receiver is EosNetworkLobbyMember eosConnection) {
					EosP2PManager.SendPackage(eosConnection.UserId, reliability,sendParams.Data);
				}
			}
		}
	}

	public override void UpdateNatType(Action<NetworkNatType> onComplete = null) {
		// A known NAT type is returned at once; Unknown or NotSupported starts a fresh query
		// through EosP2PManager.
		if (NatType != NetworkNatType.Unknown && NatType != NetworkNatType.NotSupported) {
        	onComplete?.Invoke(NatType);
        	return;
		}

		EosP2PManager.GetNatType((NATType natType) =>
        {
        	onComplete?.Invoke(ConvertNatType(natType));
        });
	}
	
	public static NetworkNatType ConvertNatType(NATType natType) {
		return natType switch {
			NATType.Strict => NetworkNatType.Strict,
			NATType.Moderate => NetworkNatType.Moderate,
			NATType.Open => NetworkNatType.Open,
			_ => NetworkNatType.Unknown
		};
	}
	
	/// <summary>
	/// Only Reliable maps to ReliableOrdered; every other option is sent unreliable and unordered.
	/// </summary>
	private static PacketReliability ConvertSendOptionToReliability(NetworkMessageSendOption sendOption) {
		if (sendOption == NetworkMessageSendOption.Reliable)
		{
			return PacketReliability.ReliableOrdered;
		}
		return PacketReliability.UnreliableUnordered;
	}
}
