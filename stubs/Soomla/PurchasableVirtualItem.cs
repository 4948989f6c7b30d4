// Stand-in for Soomla Store's Soomla.Store.PurchasableVirtualItem: an item bought through the market.
namespace Soomla.Store
{
    public abstract class PurchasableVirtualItem : VirtualItem
    {
        protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseWithMarket purchaseType)
            : base(name, description, itemId)
        {
        }
    }
}
