/// <summary>
/// Slot an interactable occupies: Default, RightHand or LeftHand, numbered zero to two.
/// </summary>
public enum InteractableSlotType
{
	Default   = 0,
	RightHand = 1,
	LeftHand  = 2,
}
