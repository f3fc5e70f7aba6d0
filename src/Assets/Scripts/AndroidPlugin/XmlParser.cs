/*
 * Starts XML parsing on the Java side, either from a URL or from a string, and delivers the
 * resulting tag and value lists to C# through events. There are two cached instances: GetInstance
 * serves URL parsing and GetInstanceForXmlLocalization serves string parsing. Each callback proxy
 * raises events on its own instance but reads the arrays through GetInstance. Either accessor sets
 * the static jc, which both start methods need before they can read the current activity.
 */
using UnityEngine;
using System;
using System.Collections;

public class XmlParser : MonoBehaviour
{
	public static XmlParser mInstance = null;
	public static XmlParser mInstanceForLangTranslator = null;
	
	public static AndroidJavaClass jc = null;
	private static AndroidJavaObject jo;
	
	public delegate void XmlParsingComlete(ArrayList aTagArray ,ArrayList aElementArray);
	/// <summary>
	/// Invoked directly by the callbacks, so a handler must be attached before completion or
	/// failure is reported.
	/// </summary>
	public event XmlParsingComlete mParsingEvent;
	
	public delegate void XmlParsingFailed();
	public event XmlParsingFailed mParsingFailed;
	



	public void startParsing(string aUrl){
		
		
		AndroidJavaObject interfaceobj = new AndroidJavaObject ("com.outsource.alerthandler.UtilityHandler");		
		jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		// The activity is re-read from jc on each call, so the latest current activity goes to
		// Java with the URL and the callback proxy.
		interfaceobj.Call ("FetchXmlAndParse", aUrl, jo, new XMlParsingCallback (),false);
		
	}



//	to parse xml to decide the translation dynamically 
	public void startParsingFromData(string aData){
		
		
		AndroidJavaObject interfaceobj = new AndroidJavaObject ("com.outsource.alerthandler.UtilityHandler");		
		jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		interfaceobj.Call ("FetchXmlAndParseFromString", aData, jo, new XMlParsingCallback1 (),false);
		
	}
	
	/// <summary>
	/// Copies the strings from a new Java UtilityHandler's getTagArray into a new ArrayList. A null
	/// array returns an empty list, and all three JNI references are disposed.
	/// </summary>
	private ArrayList GetTagArray()
	{
		ArrayList arrStr = new ArrayList();

		AndroidJavaClass jc = new AndroidJavaClass ("com.outsource.alerthandler.UtilityHandler");
		AndroidJavaObject jo = new AndroidJavaObject ("com.outsource.alerthandler.UtilityHandler");
		AndroidJavaObject arr = jo.Call<AndroidJavaObject> ("getTagArray");
		if (arr.GetRawObject() != IntPtr.Zero) {
			
			string[] items = AndroidJNIHelper.ConvertFromJNIArray<string[]> (arr.GetRawObject());
			foreach (string item in items) {
				
				arrStr.Add(item);
			}
			
		} else {
		}
		arr.Dispose ();
		jc.Dispose ();
		jo.Dispose ();
		return arrStr;
	}
			
	/// <summary>
	/// Same as GetTagArray, but reads getValueArray.
	/// </summary>
	private ArrayList GetValueArray ()
	{
		ArrayList arrStr = new ArrayList();
		
		AndroidJavaClass jc = new AndroidJavaClass ("com.outsource.alerthandler.UtilityHandler");
		AndroidJavaObject jo = new AndroidJavaObject ("com.outsource.alerthandler.UtilityHandler");
		AndroidJavaObject arr = jo.Call<AndroidJavaObject> ("getValueArray");
		if (arr.GetRawObject() != IntPtr.Zero) {
			
			string[] items = AndroidJNIHelper.ConvertFromJNIArray<string[]> (arr.GetRawObject());
			foreach (string item in items) {
				
				arrStr.Add(item);
			}
			
		} else {
		}
		arr.Dispose ();
		jc.Dispose ();
		jo.Dispose ();
		return arrStr;
	}

	/// <summary>
	/// The first call creates the instance, stores the activity in jc and jo and registers it with
	/// Java's SetInstance. Later calls return the cached instance.
	/// </summary>
	public static XmlParser GetInstance ()
	{
		if (object.Equals(mInstance, null)) {			
			mInstance = new XmlParser ();
			jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			AndroidJavaObject interfaceobj = new AndroidJavaObject ("com.outsource.alerthandler.UtilityHandler");
			interfaceobj.CallStatic ("SetInstance", jo);

		}
		
		return mInstance;
	}

	/// <summary>
	/// Keeps a second, independent instance so localization parsing has its own event subscribers;
	/// it repeats the same Java setup when first created.
	/// </summary>
	public static XmlParser GetInstanceForXmlLocalization()
	{
		if (object.Equals(mInstanceForLangTranslator, null)) {			
			mInstanceForLangTranslator = new XmlParser ();
			jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			AndroidJavaObject interfaceobj = new AndroidJavaObject ("com.outsource.alerthandler.UtilityHandler");
			interfaceobj.CallStatic ("SetInstance", jo);
			
		}

		
		return mInstanceForLangTranslator;

	}

	private class XMlParsingCallback : AndroidJavaProxy {
		
		public XMlParsingCallback() : base("com.outsource.alerthandler.IXmlParsingCompleted") {
		}
		
		public void completed() {
			GetInstance().mParsingEvent(GetInstance().GetTagArray(), GetInstance().GetValueArray());			
			
		}
		public void failedToLoad() {
			
			GetInstance().mParsingFailed();
		}
				
	}

	private class XMlParsingCallback1 : AndroidJavaProxy {
		
		public XMlParsingCallback1() : base("com.outsource.alerthandler.IXmlParsingCompleted") {
		}
		
		public void completed() {

			// Raises events on the localization instance but reads the arrays via GetInstance,
			// which creates the main instance if it does not exist yet.
			GetInstanceForXmlLocalization().mParsingEvent(GetInstance().GetTagArray(), GetInstance().GetValueArray());			
			
		}

		public void failedToLoad() {

			GetInstanceForXmlLocalization().mParsingFailed();
		}
		
	}
	
}
