/*
 * Runs the start-up flow before the menu. A paid copy loads mSceneName at once; otherwise a
 * 7-second fallback timer starts and ad settings are fetched from a server into PlayerPrefs. The
 * scene then loads when the interstitial closes or when the timer fires first. mStopStartAds and
 * the nulled mSceneName keep it from loading twice.
 */
using UnityEngine;
using System.Collections;

public class StartAdsHandler : MonoBehaviour
{
    public static bool mStopStartAds;
    /// <summary>
    /// Set to null once loaded, and being static it stays null for the rest of the run.
    /// </summary>
    public static string mSceneName = "Main_Menu_Scene";
    IEnumerator mAdsStatusEnumerator;
    void Start()
    {
        if (!PaidFileHandler.IsFilePaid())
        {
            RequestElnonorAdsFull._mClosedAd += new RequestElnonorAdsFull.AdClosedDelegate(callBackFromGoogleAds);
            StartCoroutine("StartTimer");
            mAdsStatusEnumerator = ReadSeverAdsId();
            StartCoroutine(mAdsStatusEnumerator);
        }
        else
        {
            InitializeAddHandler.mIsApplicationFullVersion = true;
            Application.LoadLevel(mSceneName);
        }
    }

    IEnumerator ReadSeverAdsId()
    {
        WWW www;
        string version = null;
        string mPackage = AlertHandlerPlugin.GetInstance().GetPackageName();
        version = AlertHandlerPlugin.GetInstance().getApplicationVersionCode();
        string url = "http://ads-server.example/admin/status_files/get_ads_visibility_status.php?urlversion=1&p=" + mPackage + "&v=" + version;
        www = new WWW(url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
        }
        else
        {
            Debug.Log(www.text);
            string wText = www.text.Trim();
            // A lone 4 sets mBeginingTiming to 1 and a lone 3 marks the full version. A text
            // holding # and "valtano" is parsed as settings, and anything else is ignored.
            if (wText.Contains("4") && wText.Length < 2)
            {
                InitializeAddHandler.mBeginingTiming = 1;
            }
            else if (wText.Contains("3") && wText.Length < 2)
            {
                InitializeAddHandler.mIsApplicationFullVersion = true;
            }
            else if (wText.Contains("#") && (wText.Contains("valtano")))
            {
                try
                {
                    // Fields are '#'-separated key=value pairs, except field 2, which is stored
                    // whole and untrimmed as the Facebook id. The fields, in order, are wall
                    // status, Facebook status, Facebook id, Google id, wait flag, two Mobvista ids
                    // and an integer percentage. A missing field or a non-numeric percentage
                    // throws into the empty catch, so settings saved before it stay.
                    string[] mSplitterMain = www.text.Split('#');
                    string mWallStatus = mSplitterMain[0].Split('=')[1].TrimStart().TrimEnd();
                    SetWallShowStatus(mWallStatus);
                    string mFBStatus = mSplitterMain[1].Split('=')[1].TrimStart().TrimEnd();
                    SetShowFacebook(mFBStatus);

                    SetFacebookId(mSplitterMain[2]);

                    string mGoogleId = mSplitterMain[3].Split('=')[1].TrimStart().TrimEnd();
                    // An id of two characters or fewer counts as absent, and the stored value is
                    // kept.
                    if (mGoogleId.Length > 2)
                    {
                        SetGoogleId(mGoogleId);
                    }
                    string mShowGoogleAd = mSplitterMain[4].Split('=')[1].TrimStart().TrimEnd();
                    if (mShowGoogleAd.Length > 2)
                    {
                        SetWaitForGoogleAd(mShowGoogleAd);
                    }
                    string mMobvistaUnitId = mSplitterMain[5].Split('=')[1].TrimStart().TrimEnd();
                    SetMobivistaUnitId(mMobvistaUnitId);
                    string mAppId = mSplitterMain[6].Split('=')[1].TrimStart().TrimEnd();
                    SetMVAppId(mAppId);
                    int mGooglePer = int.Parse(mSplitterMain[7].Split('=')[1].TrimStart().TrimEnd());
                    SetGoogleShowPercentage(mGooglePer);
                }
                catch (System.Exception) { }
            }
        }
    }

    public void adsLoaded()
    {
        // Whichever of adsLoaded and StartTimer runs first claims mStopStartAds. If the timer
        // wins, no ad is shown; if the ad wins, the scene waits for the close callback.
        if (!mStopStartAds)
        {
            mStopStartAds = true;
            RequestElnonorAdsFull.GetInstance().ShowInterstitial();
        }
    }

    public void callBackFromGoogleAds()
    {
        if (mSceneName != null)
        {
            Application.LoadLevel(mSceneName);
            mSceneName = null;
        }
    }

    IEnumerator StartTimer()
    {
        yield return new WaitForSeconds(7);
        if (!mStopStartAds)
        {
            mStopStartAds = true;
            if (mSceneName != null)
            {
                Application.LoadLevel(mSceneName);
                mSceneName = null;
            }
        }
    }

    void Update()
    {
    }

    void OnDestroy()
    {
        // _mClosedAd is static, so without this it would keep calling the destroyed instance.
        RequestElnonorAdsFull._mClosedAd -= callBackFromGoogleAds;
    }

    public static string GetGoogleId()
    {
        // Falls back to InitializeAddHandler._FullScreenGoogleId until a server reply stores an
        // id.
        return PlayerPrefs.GetString("GOOGLE_AD", InitializeAddHandler._FullScreenGoogleId);
    }

    public static void SetGoogleId(string aId)
    {
        PlayerPrefs.SetString("GOOGLE_AD", aId);
    }

    public static string GetFacebookId()
    {
        return PlayerPrefs.GetString("FACEBOOK_ID", "YOUR_FACEBOOK_PLACEMENT_ID");
    }

    public static void SetFacebookId(string aId)
    {
        PlayerPrefs.SetString("FACEBOOK_ID", aId);
    }

    public static string IsShowGift()
    {
        return PlayerPrefs.GetString("WALL_SHOW_STATUS", "1");
    }

    public static void SetWallShowStatus(string aId)
    {
        PlayerPrefs.SetString("WALL_SHOW_STATUS", aId);
    }

    public static string IsShowFacebook()
    {
        return PlayerPrefs.GetString("FACEBOOK_SHOW_STATUS", "1");
    }

    public static void SetShowFacebook(string aId)
    {
        PlayerPrefs.SetString("FACEBOOK_SHOW_STATUS", aId);
    }

    public static bool IsWaitForGoogleAd()
    {
        // Any stored text containing 1 counts as true, such as "1" or "10", and the default "1"
        // makes it true before any reply.
        if (PlayerPrefs.GetString("WAIT_FOR_GOOGLE_AD", "1").Contains("1"))
            return true;
        else
            return false;
    }

    public static void SetWaitForGoogleAd(string aId)
    {
        PlayerPrefs.SetString("WAIT_FOR_GOOGLE_AD", aId);
    }

    public static string GetMobivistaUnitId()
    {
        return PlayerPrefs.GetString("WALL_APP_MOBVISTA", "YOUR_MOBVISTA_UNIT_ID");
    }

    public static void SetMobivistaUnitId(string aId)
    {
        PlayerPrefs.SetString("WALL_APP_MOBVISTA", aId);
    }

    public static string GetMVAppId()
    {
        return PlayerPrefs.GetString("MOBVISTA_APP_ID", "YOUR_MOBVISTA_APP_ID");
    }

    public static void SetMVAppId(string aId)
    {
        PlayerPrefs.SetString("MOBVISTA_APP_ID", aId);
    }

    public static int GetGoogleShowPercentage()
    {
        // 11 is used until the server's eighth field has been parsed.
        return PlayerPrefs.GetInt("GOOGLE_PERCENTAGE", 11);
    }

    public static void SetGoogleShowPercentage(int aPercentage)
    {
        PlayerPrefs.SetInt("GOOGLE_PERCENTAGE", aPercentage);
    }
}
