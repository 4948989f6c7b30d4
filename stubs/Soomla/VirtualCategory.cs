// Stand-in for Soomla Store's Soomla.Store.VirtualCategory: the game has none, it only names the type.
namespace Soomla.Store
{
    public class VirtualCategory
    {
    }
}
