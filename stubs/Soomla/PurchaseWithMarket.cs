// Stand-in for Soomla Store's Soomla.Store.PurchaseWithMarket: the market product and price of a pack;
// no market is reached, so neither is kept.
namespace Soomla.Store
{
    public class PurchaseWithMarket
    {
        public PurchaseWithMarket(string productId, double price)
        {
        }
    }
}
