// Stand-in for Soomla Store's Soomla.Store.IStoreAssets: the catalogue the game hands to SoomlaStore.Initialize
// (of it, the stand-in reads the currencies and the packs).
namespace Soomla.Store
{
    public interface IStoreAssets
    {
        VirtualCurrency[] GetCurrencies();
        VirtualCurrencyPack[] GetCurrencyPacks();
    }
}
