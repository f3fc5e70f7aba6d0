/*
 * Keeps a promotional image alive across scenes. In the free build it downloads a list of package
 * names, drops installed ones and downloads the image for the current entry. The list position is
 * stored in PlayerPrefs under counter, so reloadTexture advances it and the next run resumes
 * there. In the paid build the bundled paid texture stays, and clicks open a fixed store page.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class TextureLoader : MonoBehaviour {

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject);
		mLoadedTexture = Resources.Load( "ElnonorAdsDialog/paid") as Texture2D;
		


		// Because the flag is static, only the first TextureLoader instance to start in a session
		// begins the download.
		if(mIsExecuteStart == false)
		{ 
		 if(!PaidFileHandler.IsFilePaid())
		 {
             mLoadedTexture = null;
			mIsExecuteStart = true;
			WWW	wwwForItems = new WWW (ADS_IMAGE_BASE_URL + "getPromoDetails.xml");
			StartCoroutine(StartLoadingAds());
		 }
		}

	}
	
	IEnumerator StartLoadingAds()
	{
		WWW www = new WWW (ADS_IMAGE_BASE_URL + "getPromoDetails.xml");
		yield return StartCoroutine(StartParsingXML(www));
		
		
		if (mClickUrl.Count > 0) {
			
			int counter = PlayerPrefs.GetInt ("counter", 0);
			mIndexOfAds = counter;
			
			// A stored counter past the end of a shorter new list is reset to 0, e.g. counter 5
			// with 3 entries restarts at entry 0.
			if (mIndexOfAds >= mClickUrl.Count) {
				PlayerPrefs.SetInt ("counter", 0);
				mIndexOfAds = 0;
			}
			
			yield return StartCoroutine (LoadTextureOfAds ());
		}
	}

	IEnumerator LoadTextureOfAds()
	{
		string packname = (string) mClickUrl [mIndexOfAds];
		packname = packname.TrimStart ().TrimEnd () + ".png";
		string url = ADS_IMAGE_BASE_URL + packname;
		WWW www = new WWW (url);
		yield return www;
		if (www.error == null) {
			Texture2D tempTexture = new Texture2D (400, 344, TextureFormat.ARGB32, false);
			www.LoadImageIntoTexture (tempTexture);
			mLoadedTexture = tempTexture;
			
			if (GameObject.Find ("elnonor_ads_image") != null) {
				if(GameObject.Find ("elnonor_ads_image").activeSelf == true)
				{
					SetTextureOnGameObject("elnonor_ads_image");	}
			}
		}
	}
	public delegate void TextureLoaded(Texture2D aTexture);
	
	public event TextureLoaded mTextureLoadEvent;
	public Texture2D mLoadedTexture;
	private ArrayList mClickUrl;
	private int mIndexOfAds;
	private string[] mPromoAdsName= new string[10];
	public static bool mIsExecuteComplete;
	public static bool mIsExecuteStart = false;
	private const string ADS_IMAGE_BASE_URL = "http://promo.example/storyatoz_app_content_v4/promotion/appsdialog/LargeAdsPromo/";
	
	

	
	public	void SetTextureOnGameObject(string aGameobject)
	{
		if( mLoadedTexture != null)
		{
			GameObject.Find(aGameobject).GetComponent<Image> ().sprite = Sprite.Create(mLoadedTexture, new UnityEngine.Rect (0, 0, mLoadedTexture.width, mLoadedTexture.height), new Vector2 (0.5f, 0.5f) );
		}
	}
	
	public Texture2D GetElnonorAdvertisementTexture()
	{
		return mLoadedTexture;
	}
	
	public void OpenUrlOnClick()
	{	
	
		if(PaidFileHandler.IsFilePaid())
		{
			AlertHandlerPlugin.GetInstance().OpenUrl("https://play.google.com/store/apps/dev?id=0000000000000000000");
			return;
		}
		
		string url= string.Empty;
		try
		{
		 url = (string) mClickUrl[mIndexOfAds];
		 // Without a loaded image the fixed fallback target is used. The same fallback covers a
		 // null list or an out-of-range index.
		 if(mLoadedTexture == null)
		 url = "com.meltevo.johnyjohny";
		}
		catch(Exception e)
		{
         url = "com.meltevo.johnyjohny";
		}
		
		AlertHandlerPlugin.GetInstance().OpenUrl(url);
	}
	
	public void reloadTexture()
	{
		if(PaidFileHandler.IsFilePaid())
		{
			return;
		}
	   try
		{
		 mTextureLoadEvent = null;
         mIndexOfAds ++;
         mLoadedTexture = null;
		
		// Wraps past the end, e.g. index 2 with 3 entries becomes 3 and resets to 0. The new index
		// is saved before loading.
		if(mIndexOfAds >= (mClickUrl.Count))
		{
			mIndexOfAds = 0;
		}
        PlayerPrefs.SetInt("counter",mIndexOfAds);
		if(mClickUrl.Count > 0)
		{
			StartCoroutine(LoadTextureOfAds());
		}
		}
		catch(Exception e)
		{}
	}
	
	IEnumerator StartParsingXML(WWW www)
	{
		yield return www;
		
		
		mClickUrl = new ArrayList();
		if (www.error == null) {
			string xmlData = www.text;
			// Turns each closing ClickUrl tag into #, strips the other tags and all spaces, then
			// splits on #. E.g.
			// <xml><ClickUrl>com.example.one</ClickUrl><ClickUrl>short</ClickUrl></xml> yields
			// com.example.one, short and an empty last entry.
			xmlData = xmlData.Replace("</ClickUrl>", "#");
			xmlData = xmlData.Replace("<ClickUrl>", string.Empty);
			xmlData = xmlData.Replace("<xml>", string.Empty);
			xmlData = xmlData.Replace("</xml>", string.Empty);
			xmlData = xmlData.TrimStart().TrimEnd();
			xmlData = xmlData.Replace(" ", string.Empty);
			
			ArrayList tempArray = new ArrayList(xmlData.Split('#'));
			for (int i = 0; i < tempArray.Count; i++) 
			{
				string tempPack =  ((string)tempArray[i]).TrimStart().TrimEnd();
				
				// Skips packages already installed on the device and entries of 10 characters or
				// fewer, so in the example only com.example.one can remain.
				if((AlertHandlerPlugin.GetInstance().IsPackageInstalled(tempPack) == false)
				   && tempPack.Length > 10)
				{	
					mClickUrl.Add(tempPack);
				}
				
			}
			
		}
	}
	
	
}
