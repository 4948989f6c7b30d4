// Stand-in for the wrapper Skill.Ads.TapsellDeveloper over the Tapsell ad and payment service: the
// service is never reached. Checks answer "not connected" at once, no purchase is ever notified.
using System;

namespace Skill.Ads
{
    public class TapsellDeveloper
    {
        public static readonly TapsellDeveloper Instance = new TapsellDeveloper();

        // Never called back: nothing is ever bought.
        public void setPurchaseNotifier(Action<string, string> notifier)
        {
        }

        // The answer is (checkResponse, connected, purchaseId).
        public void isProductPurchasedAndNotConsumed(string sku, Action<bool, bool, string> callback)
        {
            callback(false, false, null);
        }

        // The answer is (consumed, connected).
        public void consumeProduct(string sku, Action<bool, bool> callback)
        {
            callback(false, false);
        }

        public void setCurrentProduct(string sku)
        {
        }

        public void startTapsell()
        {
        }
    }
}
