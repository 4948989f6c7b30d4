// Stand-in for Soomla Store's Soomla.Store.StoreEvents: the store's events. Only Initialize, a balance
// change and a test's own SoomlaStore.CompletePurchase raise them; billing itself never does.
using System.Collections.Generic;

namespace Soomla.Store
{
    public static class StoreEvents
    {
        public delegate void Action();

        public static event Action OnSoomlaStoreInitialized;
        public static event System.Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
        public static event System.Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;

        internal static void SoomlaStoreInitialized()
        {
            OnSoomlaStoreInitialized?.Invoke();
        }

        internal static void MarketPurchase(PurchasableVirtualItem item, string payload)
        {
            OnMarketPurchase?.Invoke(item, payload, new Dictionary<string, string>());
        }

        internal static void CurrencyBalanceChanged(VirtualCurrency currency, int balance, int amountAdded)
        {
            OnCurrencyBalanceChanged?.Invoke(currency, balance, amountAdded);
        }
    }
}
