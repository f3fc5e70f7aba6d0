/*
 * Limits ads to three per run through the static mAdCounter. Each ShowAd under the cap shows a
 * "Please wait..." dialog and starts a coroutine that ends after one frame.
 */
using UnityEngine;
using System.Collections;

public class UnityAdsManager : MonoBehaviour
{
    public static int mAdCounter = 0;
    string gameID = "YOUR_UNITY_ADS_GAME_ID";
    void Awake()
    {
    }
    public void ShowAd()
    {
        if (mAdCounter == 3)
            return;
        else
            mAdCounter++;



        AlertHandlerPlugin.GetInstance().showProgressBarDialog("Please wait...");
        StartCoroutine(WaitForAd());
    }
    void none()
    {
    }

    IEnumerator WaitForAd()
    {
        yield return null;
    }
}
