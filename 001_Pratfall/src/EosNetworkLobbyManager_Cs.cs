/*
 * Lobby manager for the EOS backend. Invite requests go to the native lobby sync, and crossplay
 * changes rewrite the current lobby's platform attribute.
 */
using Epic.OnlineServices;
using System;
using System.Buffers;
using Array = Godot.Collections.Array;

public class EosNetworkLobbyManager_Cs : EosNetworkLobbyManager
{
	public override void ShowInviteOverlay()
	{
		// Does nothing when no native lobby sync is set.
		Network.LobbyNativeSync?.ShowInviteOverlay();
	}

	public override void OnSetCrossplayAllowed(bool isAllowed)
	{
		// The attribute takes the platform Network.GetCrossplayPlatform reports, as integer text,
		// and is written through the shared one-slot buffer.
		EosLobbyManager.Attributes1[0] = new()
		{
			Key = EosConstants.PlatformKey,
			Value = ((int)Network.GetCrossplayPlatform()).ToString()
		};

		EosLobbyManager.AddAttributesToLobby(EosLobbyManager.LobbyId, EosLobbyManager.Attributes1);
	}
}
