/*
 * Writes a "page of total" label for a tutorial page at Start, from Number and
 * Tutorials.Instance.MaxPage.
 */
using UnityEngine;
using UnityEngine.UI;
using Skill.Framework;
using Skill.Framework.Text;

public class TutorialPageNumber : MonoBehaviour 
{
    public int Number = 1;

    //--------------------------------------------------------------------------------

    private void Start()
    {
        if (TextManager.MyInstance.Persian)
        {
			// The Persian order puts the total first, then the converted word, then the page
			// number; both numbers keep ASCII digits.
			GetComponent<Text>().text = string.Format("{1} {2} {0}", Number, Tutorials.Instance.MaxPage, Persian.Convert("hc"));
        }
        else
        {
            GetComponent<Text>().text = string.Format("{0} of {1}", Number, Tutorials.Instance.MaxPage);
        }
    }
}
