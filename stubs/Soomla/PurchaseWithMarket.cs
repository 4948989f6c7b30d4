// Stand-in for Soomla Store's Soomla.Store.PurchaseWithMarket: the market product and price of a pack.
namespace Soomla.Store
{
    public class PurchaseWithMarket
    {
        public string ProductId;
        public double Price;

        public PurchaseWithMarket(string productId, double price)
        {
            ProductId = productId;
            Price = price;
        }
    }
}
