/*
 * At startup, deactivates the whole GameObject in Premium builds; other builds leave it untouched.
 */
using UnityEngine;

public class HideIfPremium : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

        if (TGBuildConfig.BUILD_TYPE == TGBuildType.Premium)
        {
            gameObject.SetActive(false);
        }

    }
}
