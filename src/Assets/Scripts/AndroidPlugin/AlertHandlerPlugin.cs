/*
 * Wraps a Java utility class and Android framework calls so game code can show messages, progress
 * and alert dialogs, open links, share the app, check connectivity and installed packages, and
 * read package details. GetInstance creates the shared instance, stores the current Unity activity
 * in the static jo and registers that activity with the Java side. Most instance methods then
 * build a new UtilityHandler Java object per call and pass jo, so GetInstance must run before
 * them. A static flag and event let other code record and announce whether a dialog is showing.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

public class AlertHandlerPlugin : MonoBehaviour
{
	/// <summary>
	/// Holds the current Unity activity and is set only in GetInstance, so every call that passes
	/// jo to Java sends null until then.
	/// </summary>
	private static AndroidJavaObject jo;
	
	public static AndroidJavaClass jc = null;
	
	private string mClickUrl;
	

	
	public static AlertHandlerPlugin mSingletonInstance;
	
	/// <summary>
	/// Written only through SetDialogStatus, so it holds whatever callers last reported.
	/// </summary>
	private static bool mIsAppShowingDialog = false;
	
	
	/*
	 * Event to be raised when 
	 * the app dialog will be 
	 * pop up. true when window pops up
	 * false when dialog disappears.
	*/ 
	public delegate void DialogOpenedDelegate (bool aStatus);
	public static event DialogOpenedDelegate _mRateUsDialogEvent;


    public static void SetDialogStatus(bool aStatus)
	{
		
		mIsAppShowingDialog = aStatus;
	}
	
	public static bool IsAppShowingDialog()
	{
		return mIsAppShowingDialog;
	}
	
	
	public void generateEvent(bool aStatus)
	{
		if(_mRateUsDialogEvent != null)
		{
			_mRateUsDialogEvent(aStatus);
		}
		
	}
	
	
	public ArrayList GetArrayList1() {
		AndroidJavaObject jo = new AndroidJavaObject ("com.outsource.alerthandler.UtilityHandler");
		
		return new ArrayList (AndroidJNIHelper.ConvertFromJNIArray<string[]> (jo.Call<AndroidJavaObject> ("GetArrayList").GetRawObject ()));
	}
	
	
	/// <summary>
	/// Builds its own activity reference, so unlike the methods that use jo it does not depend on
	/// GetInstance having run.
	/// </summary>
	public string getApplicationVersionCode()
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"); 
		
		AndroidJavaObject interfaceobj = new AndroidJavaObject ("com.outsource.alerthandler.UtilityHandler");				
		
		return interfaceobj.CallStatic<string>("getApplicationVersion",jo);
	}
	
	public  void showInterface ()
	{
		 AndroidJavaObject interfaceobj = new AndroidJavaObject ("com.outsource.alerthandler.UtilityHandler");
		
		interfaceobj.CallStatic ("testInterface", jo, new DateCallback ());
	}
	
	public  void showInterface1 ()
	{
		AndroidJavaObject interfaceobj = new AndroidJavaObject ("com.outsource.alerthandler.UtilityHandler");

		interfaceobj.Call ("testInterface1", jo, new arraycallback1 ());

	}
	
	public void sendEmail (){
		
		AndroidJavaObject interfaceobj = new AndroidJavaObject ("com.outsource.alerthandler.UtilityHandler");
		
		
		interfaceobj.CallStatic ("sendEmail",jo);


	}

	/// <summary>
	/// Creates the shared instance lazily. On the first call only, it also stores the activity in
	/// jc and jo and hands the activity to the Java side's SetInstance, so later calls return the
	/// cached object without touching Java.
	/// </summary>
	public static AlertHandlerPlugin GetInstance ()
	{
		if (object.Equals(mSingletonInstance, null)) {			
			mSingletonInstance = new AlertHandlerPlugin ();
			jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			AndroidJavaObject interfaceobj = new AndroidJavaObject ("com.outsource.alerthandler.UtilityHandler");
			interfaceobj.CallStatic ("SetInstance", jo);
		}

		return mSingletonInstance;
	}
	
	
	class DateCallback : AndroidJavaProxy {
		public DateCallback() : base("com.outsource.alerthandler.IHttpTextReaderCallback") {
		}
		
		public void dataReceived(string aData) {
			
		}
		
		public void failedToReceiveData(){
			
		}
		

	}



	class arraycallback : AndroidJavaProxy {
		public  arraycallback () : base ("com.outsource.alerthandler$callback") {
		}
		
		public void result (string[] arg0) {
			
		}
	}

	class arraycallback1 : AndroidJavaProxy {
		public  arraycallback1 () : base ("com.outsource.alerthandler.callback3") {
		}
		
		public void result (string str) {

			
		}

		public void result (AndroidJavaObject str) {
			
			
		}
	}
	
	/// <summary>
	/// Copies the strings from the Java GetData1 result into a new ArrayList. A null Java array
	/// yields an empty list, and the array and class references are disposed before returning.
	/// </summary>
	public ArrayList GetArray ()
	{
		ArrayList arrStr = new ArrayList();
		AndroidJavaClass jc = new AndroidJavaClass ("com.outsource.alerthandler.UtilityHandler");
		AndroidJavaObject jo = new AndroidJavaObject ("com.outsource.alerthandler.UtilityHandler");
		AndroidJavaObject arr = jo.Call<AndroidJavaObject> ("GetData1");
		if (arr.GetRawObject() != IntPtr.Zero) {
			
			string[] items = AndroidJNIHelper.ConvertFromJNIArray<string[]> (arr.GetRawObject());
			foreach (string item in items) {
				
				arrStr.Add(item);
			}
			
		} else {
		}
		arr.Dispose ();
		jc.Dispose ();
		return arrStr;
	}
	
	
	public void OpenUrl (string aUrl)
	{
		// Every occurrence of the literal text mmitand becomes an ampersand before the link goes
		// to Java, e.g. a?x=1mmitandy=2 becomes a?x=1&y=2.
		aUrl = aUrl.Replace("mmitand", "&");

		mClickUrl = aUrl;

		runOnUiThread ();
		
	}

	
 private void runOnUiThread(){
		AndroidJavaObject interfaceobj = new AndroidJavaObject ("com.outsource.alerthandler.UtilityHandler");
		
		interfaceobj.Call ("OpenUrl", jo, mClickUrl);
		
	}

	public void showMsg (string aMsg)
	{


		AndroidJavaObject interfaceobj = new AndroidJavaObject ("com.outsource.alerthandler.UtilityHandler");				
		interfaceobj.Call ("ShowMsg", jo, aMsg);


	}
	
	public void ExitApp(){


		AndroidJavaObject interfaceobj = new AndroidJavaObject ("com.outsource.alerthandler.UtilityHandler");				
		interfaceobj.Call ("ExitAppAndFinish", jo);
		
		
	}
	
	public void showMsg (string aMsg, int aTimeInSec)
	{
		AndroidJavaObject interfaceobj = new AndroidJavaObject ("com.outsource.alerthandler.UtilityHandler");				
		interfaceobj.Call ("ShowMsg", jo, aMsg, aTimeInSec);
	}
	
	public void showMsgInLoop (string aMsg)
	{
		AndroidJavaObject interfaceobj = new AndroidJavaObject ("com.outsource.alerthandler.UtilityHandler");				
		interfaceobj.Call ("ShowMsgInLoop", jo, aMsg);
	}
	
	public bool IsConnected ()
	{
		AndroidJavaObject interfaceobj = new AndroidJavaObject ("com.outsource.alerthandler.UtilityHandler");				
		return interfaceobj.Call<bool> ("IsConnected", jo);
	}	

	/// <summary>
	/// Maps an x from a 480-wide design space to screen pixels. The multiply and divide by 100
	/// cancel, so this equals Screen.width * x / 480, e.g. x = 240 on a 1080-wide screen gives 540.
	/// </summary>
	public static float ScaleX(float x) 
	{
		
		return Screen.width * ((x * 100f) / 480f) / 100f;
	}
	
	/// <summary>
	/// Same mapping for y against an 800-tall design space, e.g. y = 400 on a 1600-tall screen
	/// gives 800.
	/// </summary>
	public static float ScaleY(float y) 
	{
		return Screen.height * ((y * 100f) / 800f) / 100f;
	}
      
    /// <summary>
    /// Asks Java's GetshuffledArray for aTotalElements entries and copies them the way GetArray
    /// does, returning an empty list when the Java array is null.
    /// </summary>
    public ArrayList GetShuffledArray(int aTotalElements)
	{
		ArrayList arrStr = new ArrayList();
		
		AndroidJavaClass jc = new AndroidJavaClass ("com.outsource.alerthandler.UtilityHandler");
		AndroidJavaObject jo = new AndroidJavaObject ("com.outsource.alerthandler.UtilityHandler");
		AndroidJavaObject arr = jo.Call<AndroidJavaObject> ("GetshuffledArray", aTotalElements);
		if (arr.GetRawObject() != IntPtr.Zero) {
			
			string[] items = AndroidJNIHelper.ConvertFromJNIArray<string[]> (arr.GetRawObject());
			foreach (string item in items) {
				
				arrStr.Add(item);
			}
			
		} else {
		}
		arr.Dispose ();
		jc.Dispose ();
		return arrStr;
	}
	
	
	
	
	/// <summary>
	/// Reassigns the shared static jc. An unknown package makes getPackageInfo throw, and the bare
	/// catch turns that into false. A null activity also yields false.
	/// </summary>
	public bool IsPackageInstalled(string aPackageName)
	{
		jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		if (currentActivity != null)
		{
			AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
			
			int iFlag = new AndroidJavaClass("android.content.pm.PackageManager").GetStatic<int>("GET_ACTIVITIES");
			try {
				packageManager.Call<AndroidJavaObject>("getPackageInfo", aPackageName, iFlag);
				
				
				return true;
			} catch  {
				return false;
			}
		}
		return false;
	}
	
	
	public void shareApp()	{

		
		ShareAppUrlHandler();
	}
	
	
	public void ShareAppUrlHandler()
	{	
		string subject = "Game for You" ;
		string body = "Hi! sharing you awesome game " + ElnonorUtilityAndroid.GetGameName() +  ". https://play.google.com/store/apps/details?id=" + ElnonorUtilityAndroid.GetPackageName();
		
		// The editor has no Android runtime, so there the share intent is skipped and the call
		// does nothing.
		if(!Application.isEditor)
		{
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			// Builds a plain-text ACTION_SEND intent with a title, subject and body, then starts
			// it from the current activity so Android offers the apps that can send it.
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			intentObject.Call<AndroidJavaObject>("setType", "text/plain");
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), "Share Via");
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"),subject);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			currentActivity.Call("startActivity",intentObject);
		}
		
	}
	
	public string GetPackageName()
	{
		// Returns Not Set when there is no activity or when the Java call throws; the exception is
		// only logged.
		string packageName = "Not Set";
		
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		if(currentActivity != null)
		{
			try
			{
				packageName = currentActivity.Call<string> ("getPackageName");
			}
			catch(AndroidJavaException e)
			{
				Debug.Log("AndroidJavaException : " + e.Message);
			}
		}
		
		
	
		return packageName;
		
	}

	public void showProgressBarDialog (string aMsg)
	{
		AndroidJavaObject interfaceobj = new AndroidJavaObject ("com.outsource.alerthandler.UtilityHandler");
		interfaceobj.Call ("showProgressBarDialog", jo, aMsg);
		
		
	}
	
	public void cancelProgressBar ()
	{
		
		AndroidJavaObject interfaceobj = new AndroidJavaObject ("com.outsource.alerthandler.UtilityHandler");
		interfaceobj.Call ("cancelProgressBar", jo);
	}

	public void showAlertDialog (string aButtonTitle, string aTitle, string aMsg)
	{
		AndroidJavaObject interfaceobj = new AndroidJavaObject ("com.outsource.alerthandler.UtilityHandler");
		
		
		interfaceobj.Call ("showAlertDialog",jo, aButtonTitle ,aTitle, aMsg);
		
		
		
	}

	public string getInstallerAppName(){

		AndroidJavaObject interfaceobj = new AndroidJavaObject ("com.outsource.alerthandler.UtilityHandler");		
		// Gets the package name through the shared instance and passes it, together with jo, to
		// the Java helper.
		return interfaceobj.CallStatic<string> ("GetAppNameWhoDownloadedMyImage",jo,GetInstance().GetPackageName());

	}

	public string GetGameName()
	{
		// Falls back to Not found when there is no activity, and to an empty string when any Java
		// call in the lookup throws.
		string gameName = "Not found";
		
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		if(currentActivity != null)
		{
			try
			{
				string packageName = GetPackageName();

				AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");

				AndroidJavaObject packageInfo = packageManager.Call<AndroidJavaObject>("getPackageInfo", packageName, 0);
				AndroidJavaObject applicationInfo = packageInfo.Get<AndroidJavaObject>("applicationInfo");
				// getApplicationLabel returns a CharSequence, so toString is called to get a C#
				// string.
				AndroidJavaObject packageLabel = packageManager.Call<AndroidJavaObject>("getApplicationLabel", applicationInfo);

				gameName = packageLabel.Call<string> ("toString");
			}
			catch(AndroidJavaException e)
			{
				Debug.Log("AndroidJavaException : " + e.Message);
				gameName = string.Empty;
			}
		}
		
		
		
		return gameName;
		
	}

	/// <summary>
	/// Acts only when the named object exists and is active. The resource at aFileWithPath must
	/// load as a Texture2D. The sprite spans the whole texture with a centred pivot and goes to the
	/// first Image found on the object or its children.
	/// </summary>
	public void ChangeIcon(string aGameObjectName, string aFileWithPath)
	{
		if (GameObject.Find (aGameObjectName) != null) {
			
			
			if(GameObject.Find (aGameObjectName).activeSelf == true)
			{
				
				Texture2D texture = Resources.Load (aFileWithPath) as Texture2D;
				
				GameObject.Find (aGameObjectName).GetComponentInChildren<Image> ().sprite =

					Sprite.Create(texture, new UnityEngine.Rect (0, 0, texture.width, texture.height), new Vector2 (0.5f, 0.5f) );
				
				
			}
		}

	}





			

}
