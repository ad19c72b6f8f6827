/*
 * Mirrors one player's inventory into a row of exported slot widgets, reachable through a static
 * Instance set on entering the tree. SetTargetPlayer moves the inventory-change subscription from
 * the old player to the new one and refreshes. After that, each change event reruns UpdateUI,
 * which highlights the selected slot and fills each slot's icon and label. The hand slot and its
 * spacer start hidden.
 */
using Godot;

public partial class InventoryUIController : Node
{
	public static InventoryUIController Instance;

	[Export] public Control HandSlotSpacer;
	[Export] public int HandSlot = 3;

	[Export] public InventorySlot[] Slots;

	/// <summary>
	/// Starts at -1, so the first highlight of any real slot plays the hover sound.
	/// </summary>
	private int _lastHighlight = -1;

	private Player _targetPlayer;

	public override void _EnterTree()
	{
		base._EnterTree();

		Instance = this;

		HandSlotSpacer.Visible = false;
		Slots[HandSlot].Visible = false;
	}

	public void SetTargetPlayer(Player player)
	{
		// Returning early for the same player avoids subscribing the handler twice.
		if (_targetPlayer == player) return;

		if (_targetPlayer.IsValid())
		{
			_targetPlayer.InventoryComponent.OnInventoryChanged -= OnInventoryChanged;
		}

		_targetPlayer = player;

		if (_targetPlayer.IsValid())
		{
			_targetPlayer.InventoryComponent.OnInventoryChanged += OnInventoryChanged;
		}

		UpdateUI();
	}

	private void OnInventoryChanged() => UpdateUI();

	private void UpdateUI()
	{
		if (!_targetPlayer.IsValid()) return;

		var inventory = _targetPlayer.InventoryComponent;
		// Starts at -1 so a selection of -1 still reaches SetSlotHighlight, which then highlights
		// no slot and hides the hand slot; SetSlotIcon ignores index -1.
		for (int i = -1; i < inventory.SlotCount; i++)
		{

			var interactable = inventory.GetInteractable(i);

			if (i == inventory.CurrentSelectedSlot)
				SetSlotHighlight(i, interactable.IsValid());

			if (interactable.IsValid())
			{
				var entity = interactable as IEntity;
				var iconComponent = entity.IconComponent;
				if (iconComponent.IsValid())
				{
					SetSlotIcon(i, iconComponent.Icon, entity.InteractableComponent.GetInteractableName());
				}
				else
				{
					// Items without an icon component show the inventory's placeholder with an
					// empty name.
					SetSlotIcon(i, inventory.PlaceholderIcon, "");
				}
			}
			else
			{
				SetSlotIcon(i, null, "");
			}
		}
	}

	private void SetSlotHighlight(int slot, bool isValidInteractable)
	{
		if (slot != _lastHighlight)
		{
			_lastHighlight = slot;
			UISoundManager.Instance.Play(UISoundType.Hover);
		}

		for (int i = 0; i < Slots.Length; i++)
		{
			if (Slots[i].IsValid())
				Slots[i].SetHighlight(i == slot);
		}
		// Example: with HandSlot 3, selecting slot 3 while it holds an item shows slot 3 and the
		// spacer; selecting slot 2 hides both.
		var visible = slot == HandSlot && isValidInteractable;
		Slots[HandSlot].Visible = visible;
		HandSlotSpacer.Visible = visible;
	}

	private void SetSlotIcon(int slot, Texture2D icon, string text)
	{
		if (slot == -1) return;

		if (Slots[slot].IsValid())
		{
			Slots[slot].Icon.Texture = icon;
			Slots[slot].Label.Text = text;
		}
	}
}
