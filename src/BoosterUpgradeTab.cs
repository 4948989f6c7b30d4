/*
 * Booster tab of the upgrade screen. On the first Show it creates one row per booster under
 * ItemRoot and keeps those rows, and it refreshes every row's equip state whenever one row equips
 * a booster.
 */
using UnityEngine;
using Skill.Framework;

public class BoosterUpgradeTab : UpgradeTab {

    public GameObject ItemPrefab;
    public Transform ItemRoot;

    BoosterUpgradeItem[] _Items;

    public override void Show() {
        base.Show();
        if (_Items == null) {
            // The array is sized by GetCount and filled from GetItems, so both must agree on the
            // number of boosters.
            _Items = new BoosterUpgradeItem[Database.GetCount(ItemType.Booster)];
            int i = 0;
            foreach (var item in Database.GetItems(ItemType.Booster)) {
                var g = Instantiate(ItemPrefab);
                _Items[i] = g.GetComponent<BoosterUpgradeItem>();
                _Items[i].Owner = this;
                _Items[i].SetData(item.Id);
                g.transform.SetParent(ItemRoot, false);
                i++;
            }
        }
    }

    /// <summary>
    /// Nothing to write here, because the rows call Database directly when a booster is bought,
    /// upgraded or equipped.
    /// </summary>
    public override void Save() {
    }

    public void UpdateEquipStates() {
        foreach (var item in _Items) {
            item.UpdateEquipState();
        }
    }
}
