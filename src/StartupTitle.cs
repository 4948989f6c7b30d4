/*
 * Fades the selected stage's description in and out once at level start, then deactivates its own
 * object. Awake registers the static Instance and starts the text fully transparent. Show runs the
 * sequence only while the object is active, because a coroutine cannot be started on an inactive
 * object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Skill.Framework;

public class StartupTitle : MonoBehaviour
{
    public static StartupTitle Instance { get; private set; }

    public Text Text;

    private Fading _Fading;

    public float Delay = 2f;
    public float Duration = 2f;

    //--------------------------------------------------------------------------------

    private void Awake()
    {
        Instance = this;

        _Fading = GetComponent<Fading>();
        _Fading.Alpha = 0;
    }

    private IEnumerator ShowCoroutine()
    {
        var stage = Database.GetSelectedItem(ItemType.Stage) as StageData;

        if (stage != null)
        {
            Text.text = stage.GetDescription();

            _Fading.Alpha = 0;

            // With the defaults the sequence is a 2 s wait, the fade to one, Duration 2 s plus
            // _Fading.FadeOutTime, the fade to zero, then _Fading.FadeInTime + 0.2 s before
            // deactivating. Without a stage the object is deactivated at once.
            yield return new WaitForSeconds(Delay);

            _Fading.FadeToOne(false);

            yield return new WaitForSeconds(Duration + _Fading.FadeOutTime);

            _Fading.FadeToZero(false);

            yield return new WaitForSeconds(_Fading.FadeInTime + 0.2f);
        }

        gameObject.SetActive(false);
    }

    public void Show()
    {
        if (gameObject.activeSelf)
        {
            StartCoroutine(ShowCoroutine());
        }
    }
}
