// Stand-in for Soomla Store's Soomla.Store.SoomlaStore: initialises with the game's assets and raises
// the initialised event; there is no billing service to start or stop.
namespace Soomla.Store
{
    public static class SoomlaStore
    {
        static IStoreAssets _Assets;

        public static bool Initialize(IStoreAssets storeAssets)
        {
            _Assets = storeAssets;
            StoreInventory.PendingItemId = null;
            StoreEvents.SoomlaStoreInitialized();
            return true;
        }

        public static void StartIabServiceInBg()
        {
        }

        public static void StopIabServiceInBg()
        {
        }

        // Test only (neither the game nor the start calls it): the market answers "paid" for the last
        // StoreInventory.BuyItem request: the pack's currency is given, then the purchase event raised.
        // False when no request is pending.
        public static bool CompletePurchase()
        {
            var item = FindItem(StoreInventory.PendingItemId) as PurchasableVirtualItem;
            if (item == null)
                return false;
            StoreInventory.PendingItemId = null;
            StoreInventory.GiveItem(item.ItemId, 1);
            StoreEvents.MarketPurchase(item, StoreInventory.PendingPayload);
            return true;
        }

        internal static VirtualItem FindItem(string itemId)
        {
            if (_Assets == null || itemId == null)
                return null;
            foreach (var c in _Assets.GetCurrencies())
                if (c.ItemId == itemId)
                    return c;
            foreach (var p in _Assets.GetCurrencyPacks())
                if (p.ItemId == itemId)
                    return p;
            return null;
        }
    }
}
