// Stand-in for Soomla Store's Soomla.Store.IStoreAssets: the catalogue the game hands to SoomlaStore.Initialize.
namespace Soomla.Store
{
    public interface IStoreAssets
    {
        int GetVersion();
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualCategory[] GetCategories();
    }
}
