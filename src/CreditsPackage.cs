/*
 * Credit package card holding its display fields; Buy passes the card to its owning purchase page,
 * so Owner must be set first.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsPackage : MonoBehaviour
{
    public Image Image;
    public Text Price;
    public Text Credits;
    public Text Off;
    public Text FreeText;

    public BuyCreditsPage Owner { get; set; }

    public void Buy()
    {
        Owner.Buy(this);
    }
}
