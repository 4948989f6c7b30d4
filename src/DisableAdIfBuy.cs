/*
 * Deactivates its GameObject each time it is enabled while ads are off.
 */
using UnityEngine;

public class DisableAdIfBuy : MonoBehaviour
{
    void OnEnable()
    {
        if (!Database.IsAdsEnable)
            gameObject.SetActive(false);
    }
}
