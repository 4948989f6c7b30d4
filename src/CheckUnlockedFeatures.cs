/*
 * Detects features unlocked during play by comparing against a snapshot taken at Start. Start
 * records whether the grenade, the mortar and each area were unlocked. Check, run later, raises
 * the matching flag for each one unlocked since then. Separately, Check grants character id 10010
 * when the selected stage id is 11003 or above and the player is alive. GetText joins one
 * localized line per raised flag, listing areas first.
 */
using System.Text;
using UnityEngine;

public class CheckUnlockedFeatures : MonoBehaviour
{
    private bool _Grenade;
    private bool _Mortar;
    private bool[] _Areas;

    public bool NewCharacter { get; private set; }
    public bool Grenade { get; private set; }
    public bool Mortar { get; private set; }
    public bool NewLocation { get; private set; }

    public bool HasUnlock { get { return NewCharacter || Grenade || Mortar || NewLocation; } }

    private void Start()
    {
        _Grenade = Database.IsGrenadeUnlocked();
        _Mortar = Database.IsMortarUnlocked();
        // Room for 10 areas; the area list is expected to have no more than that.
        _Areas = new bool[10];
        int i = 0;
        foreach (var item in Database.GetItems(ItemType.Area))
        {
            _Areas[i++] = Database.IsUnlocked(item as AreaData);
        }
    }


    public void Check()
    {
        // Granted at most once, because the id is added to the bought list right after.
        if (!Database.IsBougthById(10010) && Database.GetSelectedItem(ItemType.Stage).Id >= 11003 && !ActorManager.Player.Health.IsDead)
        {
            NewCharacter = true;
            Database.AddToBought(10010);
            // If character 1001 is selected, the switch-character prompt on SelectCharacterPage is
            // turned off.
            if (Database.GetSelectedItemId(ItemType.Character) == 1001)
            {
                SelectCharacterPage.ShowSwitchChar = false;
            }
        }
        if (!_Grenade && Database.IsGrenadeUnlocked())
        {
            Grenade = true;
        }
        if (!_Mortar && Database.IsMortarUnlocked())
        {
            Mortar = true;
        }

        // Walks the areas in the same order as Start, so index i matches its snapshot; stops at
        // the first newly unlocked area.
        int i = 0;
        foreach (var item in Database.GetItems(ItemType.Area))
        {
            if (!_Areas[i] && Database.IsUnlocked(item as AreaData))
            {
                NewLocation = true;
                break;
            }
            i++;
        }
    }

    public string GetText()
    {
        // Flags stay raised once set, since nothing here clears them.
        if (HasUnlock)
        {
            var sb = new StringBuilder();
            if (NewLocation)
            {
                sb.AppendLine(TextManager.GetText("NewAreaUnlocked"));
            }
            if (NewCharacter)
            {
                sb.AppendLine(TextManager.GetText("NewCharUnlocked"));
            }
            if (Grenade)
            {
                sb.AppendLine(TextManager.GetText("GrenadeUnlocked"));
            }
            if (Mortar)
            {
                sb.AppendLine(TextManager.GetText("MortarUnlocked"));
            }
            return sb.ToString();
        }
        return string.Empty;
    }
}
