/*
 * Holds references to a background image and the Degree, Name and Xp texts, with no logic.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreItem : MonoBehaviour
{
    public Image Background;

    public Text Degree;

    public Text Name;

    public Text Xp;

}
