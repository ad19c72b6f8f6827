/// <summary>
/// Vending machine animations: none, or a pull with no money, with a price or with a cosmetic.
/// </summary>
public enum VendingMachineAnimation
{
	None,
	PullNoMoney,
	PullPrice,
	PullCosmetic
}
