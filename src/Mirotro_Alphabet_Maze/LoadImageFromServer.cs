/*
 * Downloads an image with WWW on a coroutine run by a caller's MonoBehaviour. It hands the
 * resulting Texture2D, or null on failure, to the _mTextureLoaderEvent subscribers.
 */
using UnityEngine;
using System.Collections;

public class LoadImageFromServer {
	
	
	// Use this for initialization
	void Start () {
	
	}

	public Vector2 mSizeOfImage;
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// The caller that runs the coroutine; it is used again to stop the coroutine when the download
	/// ends.
	/// </summary>
	MonoBehaviour mMonoBehaviour;
	
	public delegate void ImageLoaderDelegate(Texture2D aData);
	
	public event ImageLoaderDelegate _mTextureLoaderEvent;
	
	
	public void LoadImage (string aUrl, MonoBehaviour aObject, Vector2 aDimensionOfImage)  
	{
		try
		{
		
			mMonoBehaviour = aObject;
			mSizeOfImage = aDimensionOfImage;
			WWW www = new WWW(aUrl);
			aObject.StartCoroutine( DownloadStaticTexture(www) ); 
		
		}
		catch ( System.Exception e )
		{
			if ( _mTextureLoaderEvent != null )
			{
				// If the request cannot be started, subscribers get null right away.
				_mTextureLoaderEvent( null );
			}
		}
		
	}
		IEnumerator DownloadStaticTexture(WWW www)
		{ 
			Texture2D texture=null;
			
			// Wait for download to complete 
			yield return www; 
			
			try
			{
			if(www.error==null)
			{
			// The texture is created at the caller's requested size before the downloaded image is
			// loaded into it.
			texture=new Texture2D((int)mSizeOfImage.x,(int)mSizeOfImage.y,TextureFormat.ARGB32,false);
			www.LoadImageIntoTexture(texture);
			}
			}
			catch
			{
			
			}
			if ( _mTextureLoaderEvent != null )
			{
				_mTextureLoaderEvent( texture );
				// Subscribers are dropped after one delivery, so each load needs new
				// subscriptions.
				_mTextureLoaderEvent = null;
				
			}
			
			www.Dispose();
			mMonoBehaviour.StopCoroutine("DownloadStaticTexture");
				
		} 
}
