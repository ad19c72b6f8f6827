/*
 * Shows toast messages locally and over the network, where each event carries the text and a
 * target player id, with -1 meaning all players. The authority side shows its toast at once and
 * broadcasts only for all players; other peers send the event and show the toast themselves only
 * for all players.
 */
using Godot;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class PlayerToastComponent : Node, IComponent
{
	private IEntity __internalEntity;

	public void OnStart()
	{
		Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
	}

	public void OnDestroy()
	{
		Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
	}

	private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
	{
		if (eventId == Constants.EventIdShowToast)
		{
			var data = eventData.GetEvent<NetworkEvent<string, int>>();
			// Shown when addressed to everyone or to the local player's id.
			if (data.Value2 == -1 || data.Value2 == Player.LocalPlayer.GetPlayerId())
			{
				ToastUIController.Instance.Show(data.Value1, -1);
			}
		}
	}

	public void ShowToast(bool allPlayers, string message)
	{
		if (Entity.NetworkComponent.HasAuthority())
		{
			ToastUIController.Instance.Show(message);
			if (allPlayers)
			{
				Entity.NetworkComponent.SendEvent(Constants.EventIdShowToast,
					new NetworkEvent<string, int>(message, -1), NetworkMessageSendOption.Reliable);
			}
		}
		else
		{
			Entity.NetworkComponent.SendEvent(Constants.EventIdShowToast,
				new NetworkEvent<string, int>(message, allPlayers ? -1 : GetEntity<Player>().GetPlayerId()));
			if (allPlayers)
			{
				ToastUIController.Instance.Show(message);
			}
		}
	}

}
