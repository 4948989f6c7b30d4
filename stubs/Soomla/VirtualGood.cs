// Stand-in for Soomla Store's Soomla.Store.VirtualGood: the game sells none, it only names the type.
namespace Soomla.Store
{
    public abstract class VirtualGood
    {
    }
}
