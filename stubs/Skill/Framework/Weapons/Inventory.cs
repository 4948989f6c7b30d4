// Stand-in for the framework's Skill.Framework.Weapons.Inventory: the items a character carries,
// held under its transform; DropAll lets them go.
using System.Collections.Generic;
using UnityEngine;

namespace Skill.Framework.Weapons
{
    public class Inventory : MonoBehaviour
    {
        private readonly List<InventoryItem> _Items = new List<InventoryItem>();

        public void Pickup(InventoryItem item)
        {
            if (item == null || _Items.Contains(item))
            {
                return;
            }
            if (item.Inventory != null)
            {
                item.Inventory.Drop(item);
            }
            _Items.Add(item);
            item.Inventory = this;
            item.transform.SetParent(transform, false);
        }

        public void Drop(InventoryItem item)
        {
            if (_Items.Remove(item))
            {
                item.Inventory = null;
                if (item != null)
                {
                    item.transform.SetParent(null, true);
                }
            }
        }

        public void DropAll()
        {
            foreach (var item in _Items.ToArray())
            {
                Drop(item);
            }
        }
    }
}
