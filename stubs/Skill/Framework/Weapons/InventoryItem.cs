// Stand-in for the framework's Skill.Framework.Weapons.InventoryItem: marks an object (a weapon)
// that an Inventory can carry.
using UnityEngine;

namespace Skill.Framework.Weapons
{
    public class InventoryItem : MonoBehaviour
    {
        public Inventory Inventory { get; internal set; }
    }
}
