/*
 * Static helpers that reach the Android side of a Unity app through JNI wrappers: they look up the
 * current Unity activity, ask its package manager about packages and about the app's own package
 * name and label, and open the system share sheet. GetUnityActivity fetches the activity once and
 * caches it in a static field, which IsPackageInstalled and GetPackageName reuse, while
 * GetGameName and the share coroutine look the activity up again themselves. Sharing runs as a
 * coroutine on a MonoBehaviour the caller supplies, and mIsProcessing keeps ShareApUrl from
 * starting a second one while one is pending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class ElnonorUtilityAndroid
{
    /// <summary>
    /// Set while ShareAppUrlHandler is between building the message and finishing, so ShareApUrl
    /// ignores taps during that frame wait.
    /// </summary>
    private static bool mIsProcessing = false;

    static AndroidJavaObject m_unityActivity = null;

    static AndroidJavaObject GetUnityActivity()
    {
        // A failed lookup leaves the cache null, so the next call tries again instead of keeping
        // the failure.
        if (m_unityActivity == null)
        {
            try
            {
                AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                m_unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            }
            catch (AndroidJavaException e)
            {
                Debug.Log("AndroidJavaException : " + e.Message);
                m_unityActivity = null;
            }
        }

        return m_unityActivity;
    }

    public static bool IsPackageInstalled(string aPackageName)
    {
        AndroidJavaObject currentActivity = GetUnityActivity();

        if (currentActivity != null)
        {
            AndroidJavaClass jc = new AndroidJavaClass("android.content.pm.PackageManager");
            AndroidJavaObject pm = currentActivity.Call<AndroidJavaObject>("getPackageManager");
            int GET_ACTIVITIES = jc.GetStatic<int>("GET_ACTIVITIES");

            try
            {
                // getPackageInfo throws when no package has that name, and the catch turns that
                // into false; the returned info itself is not needed.
                pm.Call<AndroidJavaObject>("getPackageInfo", aPackageName, GET_ACTIVITIES);
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }
        return false;
    }

    public static string GetPackageName()
    {
        // Returned unchanged when there is no activity or the Java call throws, so callers always
        // get a string back.
        string pkg_code = "Not Set";
        AndroidJavaObject currentActivity = GetUnityActivity();
        if (currentActivity != null)
        {
            try
            {
                pkg_code = currentActivity.Call<string>("getPackageName");
            }
            catch (AndroidJavaException e)
            {
                Debug.Log("AndroidJavaException : " + e.Message);
            }
        }

        return pkg_code;
    }

    public static string GetGameName()
    {
        string str = "Not found";

        // Attach Unity Activity
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        if (jo != null)
        {
            try
            {
                string pkg_code = GetPackageName();
                AndroidJavaObject packageManager = jo.Call<AndroidJavaObject>("getPackageManager");
                // Reads this app's own package; flags 0 asks for the basic package info, which
                // still carries applicationInfo for the label lookup.
                AndroidJavaObject packageInfo = packageManager.Call<AndroidJavaObject>("getPackageInfo", pkg_code, 0);
                AndroidJavaObject applicationInfo = packageInfo.Get<AndroidJavaObject>("applicationInfo");
                AndroidJavaObject jLabel = packageManager.Call<AndroidJavaObject>("getApplicationLabel", applicationInfo);
                str = jLabel.Call<string>("toString");
            }
            catch (AndroidJavaException e)
            {
                Debug.Log("AndroidJavaException : " + e.Message);
                // An AndroidJavaException anywhere in the chain gives an empty string, unlike the
                // "Not found" returned when there is no activity.
                str = string.Empty;
            }
        }

        return str;
    }

    public static void ShareApUrl(MonoBehaviour aMonoBehavior)
    {
            if (!mIsProcessing)
            {
                aMonoBehavior.StartCoroutine(ShareAppUrlHandler());
            }
    }

    public static IEnumerator ShareAppUrlHandler()
    {
        string subject = "Game for You";
        // Name and package are read before the frame wait; the body ends with a Google Play store
        // address built from the package name.
        string body = "Hi! sharing you awesome game " + GetGameName() + ". https://play.google.com/store/apps/details?id=" + GetPackageName();
        mIsProcessing = true;

        // Waits one frame before launching the intent; in the editor nothing is sent and the flag
        // is simply cleared after this wait.
        yield return new WaitForEndOfFrame();
        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");

            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), "Share Via");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

            currentActivity.Call("startActivity", intentObject);

        }
        mIsProcessing = false;

    }
}
