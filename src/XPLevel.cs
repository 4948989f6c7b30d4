/*
 * Shows the player's XP level and progress bar, recomputing them only when Database.Xp changes.
 */
using UnityEngine;
using UnityEngine.UI;
using Skill.Framework;

public class XPLevel : MonoBehaviour 
{
    public Text Text;
    public Image Fill;

    private long _PreXp;

    //--------------------------------------------------------------------------------
    
    private void Start()
    {
        // Sentinel value, so the first Update draws unless Database.Xp equals it.
        _PreXp = -100000;
    }

    //--------------------------------------------------------------------------------

    private void Update()
    {
        var xp = Database.Xp;

        if (xp != _PreXp)
        {
            _PreXp = xp;

            int level = Statics.GetXpLevel(_PreXp);
            long prevLevel = Statics.GetNextXpLevel(level - 1);
            long nextLevel = Statics.GetNextXpLevel(level);

            Text.text = TextManager.GetText(level);
            // Cast to float to avoid integer division. If GetNextXpLevel returns 1000 for level -
            // 1 and 3000 for level, xp 1500 fills 500 / 2000 = 0.25.
            Fill.fillAmount = (float)(xp - prevLevel) / (float)(nextLevel - prevLevel);
        }
    }
}
