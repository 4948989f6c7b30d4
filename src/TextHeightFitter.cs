using UnityEngine;
using UnityEngine.UI;

///////////////////////////////////////////////////////////////////////////////
//  NOTES:
//      Place this script on an empty GameObject that is the child of a
//      the text holder GameObject.
//      As example:
//          This script placed on an Empty Game Object --> text child
//          of ScrollView that has a Vertical Layout Group component
//          and uses a Vertical Scrollbar to control it. Necessary for the
//          text to be viewable in the GUI.

///////////////////////////////////////////////////////////////////////////////

[RequireComponent (typeof(Text))]
[ExecuteInEditMode]
public class TextHeightFitter : MonoBehaviour
{
    Text _Text;

    void Start()
    {
        // RequireComponent ensures a Text exists, so the lookup is done once and cached here.
        _Text = GetComponent<Text>();
    }

    void Update()
    {
        //this updates the height of the text gameobject based
        //on the text object's height
        Vector2 textBoxSize = _Text.rectTransform.sizeDelta;
        // sizeDelta.y equals the height only when the anchors share the same y; with stretched
        // anchors the height grows by the parent's span instead.
        textBoxSize.y = _Text.preferredHeight;
        _Text.rectTransform.sizeDelta = textBoxSize;
    }
}
