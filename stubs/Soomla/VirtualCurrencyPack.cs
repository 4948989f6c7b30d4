// Stand-in for Soomla Store's Soomla.Store.VirtualCurrencyPack: a market pack that gives an amount of a currency.
namespace Soomla.Store
{
    public class VirtualCurrencyPack : PurchasableVirtualItem
    {
        public int CurrencyAmount;
        public string CurrencyItemId;

        public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseWithMarket purchaseType)
            : base(name, description, itemId, purchaseType)
        {
            CurrencyAmount = currencyAmount;
            CurrencyItemId = currencyItemId;
        }
    }
}
