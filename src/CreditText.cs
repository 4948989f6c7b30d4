/*
 * Shows the player's credit balance, reformatting the text only when the balance changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditText : MonoBehaviour
{
    private Text _Text;
    private int _PreBalance;

    void Start()
    {
        _Text = GetComponent<Text>();
        // A sentinel, so the first Update writes the text unless the balance is exactly this
        // value.
        _PreBalance = -100000;
    }

    void Update()
    {
        var bal = Database.Credits;
        if (bal != _PreBalance)
        {
            _PreBalance = bal;
            _Text.text = TextManager.GetFormatedPrice(_PreBalance);
        }
    }
}
