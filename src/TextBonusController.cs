/*
 * Plays the "Bonus" animator trigger on request; the name is hashed once in Awake, so each Bonus
 * call skips the string lookup.
 */
using UnityEngine;

public class TextBonusController : MonoBehaviour 
{
    private Animator _Animator;
    private int _BonusId;

    //--------------------------------------------------------------------------------

    private void Awake()
    {
        _Animator = GetComponent<Animator>();
        _BonusId = Animator.StringToHash("Bonus");
    }

    //--------------------------------------------------------------------------------

    public void Bonus()
    {
        _Animator.SetTrigger(_BonusId);
    }
}
