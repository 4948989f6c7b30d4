// Stand-in for Soomla Store's Soomla.Store.StoreInventory: balances kept in memory, 0 unless a test
// gives an item. Buying answers unpaid: the request is remembered and nothing is given.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
    public static class StoreInventory
    {
        static readonly Dictionary<string, int> _Balances = new Dictionary<string, int>();
        internal static string PendingItemId;
        internal static string PendingPayload;

        public static int GetItemBalance(string itemId)
        {
            int balance;
            return _Balances.TryGetValue(itemId, out balance) ? balance : 0;
        }

        public static void BuyItem(string itemId, string payload)
        {
            PendingItemId = itemId;
            PendingPayload = payload;
        }

        public static void TakeItem(string itemId, int amount)
        {
            Change(itemId, -amount);
        }

        // Test only (the game never calls it): gives amount of a currency, or amount packs of its currency.
        public static void GiveItem(string itemId, int amount)
        {
            var pack = SoomlaStore.FindItem(itemId) as VirtualCurrencyPack;
            if (pack != null)
                Change(pack.CurrencyItemId, pack.CurrencyAmount * amount);
            else
                Change(itemId, amount);
        }

        static void Change(string itemId, int amount)
        {
            int balance = Math.Max(0, GetItemBalance(itemId) + amount);
            _Balances[itemId] = balance;
            var currency = SoomlaStore.FindItem(itemId) as VirtualCurrency;
            if (currency != null)
                StoreEvents.CurrencyBalanceChanged(currency, balance, amount);
        }
    }
}
