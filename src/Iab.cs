using Billing;

/// <summary>
/// In-app billing through the phone's store. The store answers on a later frame to the mLeftRightLeft
/// object: mPremiumFromAndroid("true" or "false"), and SetmPremiumToTrueFromAndroid after a purchase.
/// </summary>
public class Iab {
	public const string premiumItem = "premium";
	
	public static void init() {
		Store.Connect("mLeftRightLeft", "SetmPremiumToTrueFromAndroid");
		Store.QueryOwned(premiumItem, "mPremiumFromAndroid");
	}
	
	public static void BuyPremium() {
		Store.Purchase(premiumItem);
	}
}
