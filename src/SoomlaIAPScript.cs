/// <summary>
/// The store's assets: one lifetime product that unlocks buses 2 to 4.
/// </summary>
public class SoomlaIAPScript : Soomla.Store.IStoreAssets {

	public const string NO_ADS_LIFETIME_PRODUCT_ID = "no_ads_lifetime";
}
