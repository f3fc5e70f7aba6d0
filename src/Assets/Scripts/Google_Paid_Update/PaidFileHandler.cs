/*
 * Decides whether this copy counts as paid or blocked. On the first Start with IS_FILE_PAID at 1,
 * it asks a server about the installer and stores the answer in the paid_prefeb PlayerPrefs key.
 * Otherwise it hands off to an installed "full" package and quits, or asks another server whether
 * to block this copy and raises _EventOfPaidFileHandler if so.
 */
using UnityEngine;

public class PaidFileHandler : MonoBehaviour
{
    public delegate void BlockerCallBack();
    public static event BlockerCallBack _EventOfPaidFileHandler;

    public static bool mHandlerPaidAppVersion;
    public static string URL_TO_GET_INSTALLER_NAME = "http://www.ads-server.example/full_file_ads/get_installer_name.php?p=";
    public static string URL_TO_HIT_ON_SERVER = "http://www.ads-server.example/app_content/promotion/installed_confirmation.php?papp=com.example.partnerapp&ccode=91&platform=android&capp=";

    public static string PAID_PREFEB = "paid_prefeb";
    /// <summary>
    /// This is the default for the paid_prefeb key, and only 1 selects the installer check in
    /// Start.
    /// </summary>
    public static int IS_FILE_PAID;
    LoadTextFromServer mTextServer;
    string mInstallerPackage;
    public static bool mIsFileIsBlocked;
    void Start()
    {
        // mHandlerPaidAppVersion is static, so the installer check runs at most once per run, and
        // later Starts take the else branch.
        if (!mHandlerPaidAppVersion && IS_FILE_PAID == 1)
        {
            mHandlerPaidAppVersion = true;
            mTextServer = new LoadTextFromServer();
            mTextServer._mTextLoaderEvent += new LoadTextFromServer.TextureLoaderDelegate(handleTextFromServer);
            mInstallerPackage = AlertHandlerPlugin.GetInstance().getInstallerAppName();
            if (mInstallerPackage == null)
                mInstallerPackage = "none";
            mTextServer.StartTextLoading(URL_TO_GET_INSTALLER_NAME + mInstallerPackage, this);
        }
        else
        {
            // The companion package name is this app's package plus "full"; if it is installed,
            // OpenUrl gets that name and this app quits.
            if (IsPackageInstalled(AlertHandlerPlugin.GetInstance().GetPackageName() + "full"))
            {
                AlertHandlerPlugin.GetInstance().OpenUrl(AlertHandlerPlugin.GetInstance().GetPackageName() + "full");
                AlertHandlerPlugin.GetInstance().showMsg("Opening full file...");
                Application.Quit();
            }
            else
            {

                mTextServer = new LoadTextFromServer();
                mTextServer._mTextLoaderEvent += new LoadTextFromServer.TextureLoaderDelegate(BlockStatsFromServer);

                mTextServer.StartTextLoading("http://www.ads-backup.example/adsserver/get_ads_visibility_status.php?urlversion=1&p="
                    + AlertHandlerPlugin.GetInstance().getApplicationVersionCode() + "&p=" + AlertHandlerPlugin.GetInstance().GetPackageName(), this);
            }

        }
    }

    public void BlockStatsFromServer(string aText)
    {
        // Any reply containing 3, such as "3" or "13", marks the copy blocked, and other replies
        // change nothing.
        if (aText.Contains("3"))
        {
            mIsFileIsBlocked = true;
            if (_EventOfPaidFileHandler != null)
            {
                _EventOfPaidFileHandler.Invoke();
            }
        }
    }

    public static bool IsFilePaid()
    {
        // A blocked copy reports as paid, so StartAdsHandler skips its ad flow and loads the menu
        // directly.
        if (mIsFileIsBlocked)
            return true;
        if (PlayerPrefs.GetInt(PAID_PREFEB, IS_FILE_PAID) == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    void Update()
    {
    }

    public void handleTextFromServer(string aText)
    {
        // Any reply containing 0, such as "0" or "10", stores 0, and every other reply stores 1.
        if (aText.Contains("0"))
        {
            PlayerPrefs.SetInt(PAID_PREFEB, 0);
        }
        else
        {
            PlayerPrefs.SetInt(PAID_PREFEB, 1);
        }
        // BuyNotified limits the installer report to once per device, and it is set before the
        // request is sent.
        if (PlayerPrefs.GetInt("BuyNotified", 0) == 0)
        {
            PlayerPrefs.SetInt("BuyNotified", 1);
            mTextServer.StartTextLoadingWithoutEvent(URL_TO_HIT_ON_SERVER + mInstallerPackage + "_installer_name", this);
        }

    }

    public static bool IsPackageInstalled(string aPackageName)
    {
        AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");

        if (currentActivity != null)
        {
            AndroidJavaClass packageManagerClass = new AndroidJavaClass("android.content.pm.PackageManager");
            int PERMISSION_GRANTED = packageManagerClass.GetStatic<int>("GET_META_DATA");

            AndroidJavaObject PackageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
            int flag = new AndroidJavaClass("android.content.pm.PackageManager").GetStatic<int>("GET_ACTIVITIES");
            try
            {
                // getPackageInfo throws for a package that isn't installed, and the catch turns
                // that into false.
                AndroidJavaObject packageInfo = PackageManager.Call<AndroidJavaObject>("getPackageInfo", aPackageName, flag);
                return true;
            }
            catch
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }
}
