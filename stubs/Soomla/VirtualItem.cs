// Stand-in for Soomla Store's Soomla.Store.VirtualItem: the base of every store item, known by its id.
namespace Soomla.Store
{
    public abstract class VirtualItem
    {
        public string ItemId;

        protected VirtualItem(string name, string description, string itemId)
        {
            ItemId = itemId;
        }
    }
}
