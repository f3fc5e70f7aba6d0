/*
 * Holds static values shared with other scripts: paid-version flags, the scene name that
 * LoadingScriptOnAdd loads, the default ad unit ids that StartAdsHandler falls back to, and server
 * URL strings. Its Unity callbacks do nothing.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class InitializeAddHandler : MonoBehaviour
{
    public static bool mHandlerPaidAppVersion;
    public static bool mIsApplicationFullVersion;//paid version
    /// <summary>
    /// LoadingScriptOnAdd loads this scene once its _isLoadingScene flag is raised, so it must be
    /// set before then.
    /// </summary>
    public static string _Screen = string.Empty;
    public static string _FullScreenGoogleId = "YOUR_FULLSCREEN_AD_UNIT_ID";
    public static string _BannerAddGoogleId = "YOUR_BANNER_AD_UNIT_ID";
    public static string URL_TO_GET_INSTALLER_NAME = "http://www.ads-server.example/full_file_ads/get_installer_name.php?p=";
    public static string URL_TO_HIT_ON_SERVER = "http://www.ads-server.example/app_content/promotion/installed_confirmation.php?papp=com.example.partnerapp&ccode=91&platform=android&capp=";
    public static int mBeginingTiming = 1;

    void Awake()
    {
    }

    void GetGoogleRequest()
    {
    }

    void Update()
    {
        try
        {
        }
        catch (System.Exception) { }
    }
}
