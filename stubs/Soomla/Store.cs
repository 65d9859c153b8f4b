// Stand-in for the Soomla store plug-in (billing): it answers unpaid. No balance is ever held and
// no purchase completes; OnItemPurchased is raised by nothing here.
using System;

namespace Soomla.Store {

	public interface IStoreAssets {
	}

	public static class SoomlaStore {
		public static bool Initialized { get; private set; }

		public static void Initialize (IStoreAssets storeAssets) {
			Initialized = true;
			if (StoreEvents.OnSoomlaStoreInitialized != null)
				StoreEvents.OnSoomlaStoreInitialized ();
		}
	}

	public static class StoreInventory {

		public static int GetItemBalance (string itemId) {
			return 0;
		}

		public static void BuyItem (string itemId) {
			Console.WriteLine ("StoreInventory.BuyItem " + itemId + ": not paid");
		}
	}

	public static class StoreEvents {
		public static Action OnSoomlaStoreInitialized;
		public static Action<PurchasableVirtualItem, string> OnItemPurchased;
	}

	public class PurchasableVirtualItem {
		public string ItemId { get; private set; }

		public PurchasableVirtualItem (string itemId) {
			ItemId = itemId;
		}
	}
}
