/// <summary>
/// TGBilling saves a NonConsumable purchase (zero, the default) as owned, but never a Consumable.
/// </summary>
public enum TGPurchaseType {
	NonConsumable,
	Consumable
}
