/*
 * Lazily created singleton that opens the Android country picker. showCountryList marks the dialog
 * visible and calls the Java dialog with the current activity and a callback proxy. When Java
 * reports a selection, the proxy passes it to sendCallback, which raises _mEventCountryList if
 * anyone is subscribed and clears the visible flag.
 */
using UnityEngine;
using System;

public class CountryListHandler 
{
	public delegate void selectedCountry(string aCountryName);
	public static CountryListHandler mInstance;

	public event selectedCountry _mEventCountryList;

	/// <summary>
	/// Static and shared; it stays true from showCountryList until a selection arrives through
	/// sendCallback.
	/// </summary>
	private static bool mIsDialogVisible = false;
	
	public bool IsVisible()
	{
		return mIsDialogVisible;
	}

	public void sendCallback (string aName) 
	{
		if (_mEventCountryList != null)
		{
			Debug.Log("Country name is " + aName);
			
			_mEventCountryList(aName);
		}
		else
		{
			Debug.Log("Country name is abc " + aName);
		}


		mIsDialogVisible = false;
	}
	
	public static CountryListHandler GetInstance() 
	{
		if(mInstance == null)
		{
			mInstance = new CountryListHandler();
		}

		return mInstance;
	}

	public static AndroidJavaClass jc = null;

	public void showCountryList()
	{
		mIsDialogVisible = true;

		jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

		AndroidJavaObject object_outsource_alert_handler = new AndroidJavaObject("com.outsource.utility.CoutnryListHandler");

		AndroidJavaObject activity_javaObject = jc.GetStatic<AndroidJavaObject>("currentActivity");

		object_outsource_alert_handler.Call("showCountryListDialog", activity_javaObject, new CountrySelectionCallback ());
	}

	/// <summary>
	/// AndroidJavaProxy implements the Java interface named in the base call. Java calls reach
	/// selectedCountry by matching method name.
	/// </summary>
	private class CountrySelectionCallback : AndroidJavaProxy {

		public CountrySelectionCallback () : base ("com.outsource.utility.ICountryListCallback") {}
		public void selectedCountry(String aCountry) 
		{
			CountryListHandler.GetInstance().sendCallback(aCountry);
		}
	}
}
