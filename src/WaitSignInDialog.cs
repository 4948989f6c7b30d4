/*
 * Dialog that closes itself, while it is on top, as soon as the Database stops authenticating.
 */
using UnityEngine;
using Skill.Framework;

public class WaitSignInDialog : Dialog 
{
    protected override void Update()
    {
        if (Menu.TopDialog == this)
        {
            if (!Database.Authenticating)
            {
                Menu.Back();
            }
        }

        base.Update();
    }
}
