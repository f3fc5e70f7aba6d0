/*
 * Shows native Android alert dialogs through Java classes and reports the chosen button back
 * through a C# event on a lazily created singleton. Each show method gets the current Unity
 * activity and passes in a new callback proxy. The proxy's methods raise _mDialogEvent with true
 * for the positive button and false for the negative one.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElnonorDialogHandler {
	
	
	public static ElnonorDialogHandler mInstance;

	public delegate void dialogHandler(bool aPositiveOrNegative);
   	public static AndroidJavaClass jc = null;
	
	public event dialogHandler _mDialogEvent;
	
	public static ElnonorDialogHandler getInstance()
	{
		
		
		if(mInstance == null)
		{
			mInstance = new ElnonorDialogHandler();
			
		}
		
		return mInstance;
	}
	
	
	public void showAlertDialogOneButton(string aButtonTitle, string aTitle, string aMsg)
	{
		
		jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = new AndroidJavaObject ("com.outsource.utility.AlertDialogHandler");
		AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call ("showAlertDialogOneButton", currentActivity, new ElnonorDialogHandlerCallback() , aButtonTitle, aTitle, aMsg);
		
	}
	
	public void showAlertDialogTwoButton(string aPositiveTitle, string aNegativeTitle, string aMsgTitle, string aMsg)
	{
		jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = new AndroidJavaObject ("com.outsource.utility.AlertDialogHandler");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject> ("currentActivity");
        jo.Call ("showAlertDialogTwoButton", currentActivity, new ElnonorDialogHandlerCallback() , aPositiveTitle, aNegativeTitle, aMsgTitle, aMsg) ;
	
	}
	
  
   /// <summary>
   /// Implements the Java callback interface and always reports to the singleton; the event is
   /// invoked without a null check, so a handler must be subscribed before the user answers.
   /// </summary>
   private class ElnonorDialogHandlerCallback : AndroidJavaProxy {
	
	public ElnonorDialogHandlerCallback () : base ("com.outsource.utility.IAlertDialogCallback") { 		 
	}
	
	public void positiveButtonClicked()
	{
		ElnonorDialogHandler.getInstance()._mDialogEvent( true );
	}
	
		public void negativeButtonClicked()
	{
		ElnonorDialogHandler.getInstance()._mDialogEvent( false );
	}
	
	}
}
