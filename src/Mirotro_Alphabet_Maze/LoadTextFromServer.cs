/*
 * Fetches text over WWW on a coroutine run by a caller's MonoBehaviour and delivers it to two
 * events, which are cleared after a successful delivery.
 */
using UnityEngine;
using System.Collections;

public class LoadTextFromServer {

	// Use this for initialization
	void Start () {
	
	}
	
	#region member_variables
	
	public MonoBehaviour mMonoBehaviour;
	
	/// <summary>
	/// Starts as true; once the three-argument overload sets it to false, it stays false for later
	/// loads on this instance.
	/// </summary>
	bool mGetFailureCallback = true;
	
	#endregion
	
	#region delegates_events
	public delegate void TextureLoaderDelegate(string aData);
	
	public event TextureLoaderDelegate _mTextLoaderEvent;
	
	public event TextureLoaderDelegate _mTextLoaderEvent2;
	
	#endregion
	
	#region public_functions
	
	public void StartTextLoading (string aUrl, MonoBehaviour aObject)  
	{
		mMonoBehaviour = aObject;
		WWW www = new WWW(aUrl);
		aObject.StartCoroutine( WaitForRequest(www) ); 
		
	}
	
	public void StartTextLoadingWithoutEvent (string aUrl, MonoBehaviour aObject)  
	{
		// Clears both events, so the response is fetched but given to no one.
		_mTextLoaderEvent = null;
		_mTextLoaderEvent2 = null;
		mMonoBehaviour = aObject;
		WWW www = new WWW(aUrl);
		aObject.StartCoroutine( WaitForRequest(www) ); 
		
	}
	
	public void StartTextLoading (string aUrl, MonoBehaviour aObject, bool aGetFailureCallback)  
	{
		mGetFailureCallback = aGetFailureCallback;
		mMonoBehaviour = aObject;
		WWW www = new WWW(aUrl);
		aObject.StartCoroutine( WaitForRequest(www) ); 
		
	}
	
	
	
	IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
	
		// On success each event gets the text and is then cleared. On failure only
		// _mTextLoaderEvent gets the literal "exception", and only when failure callbacks are on;
		// neither event is cleared.
		if((www.error ==null))
		{
			
		if ( _mTextLoaderEvent != null )
			{
				_mTextLoaderEvent( www.text );
				_mTextLoaderEvent = null;
			}
		if (_mTextLoaderEvent2!=null)
			{
			 _mTextLoaderEvent2( www.text );
					_mTextLoaderEvent2 = null;
				
			}
			
			}
		
		else if( mGetFailureCallback && _mTextLoaderEvent != null )
		{
			// send callback for exception in case of failure
			_mTextLoaderEvent( "exception" );
		}
		
		www.Dispose();
		mMonoBehaviour.StopCoroutine("WaitForRequest");
	}
	
	
	#endregion
}
