/*
 * Manages the pause dialog. The first Start caches the dialog and the texture-loader object in
 * statics, and every Start hides the dialog. showGamePauseDialog shows it, sets the title and
 * fills the ad image with the loader's texture or a bundled fallback. It also subscribes
 * TextureLoaded so a later texture replaces the image. Buttons call HandleGamePauseEvents: the ad
 * opens its URL. Back, resume and play-again each reload the ad texture, raise _mHandleGameEvent
 * once and then drop all subscribers.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePauseHandler : MonoBehaviour 
{
	public static GameObject mGamePauseObject;
	public static GameObject mTextureLoader = null;

	public enum EGamePauseEvents
	{
		/// <summary>
		/// EAdsClicked is 1 and the others follow as 2, 3 and 4; the buttons pass these ints.
		/// </summary>
		EAdsClicked = 1,
		EBackKeyClicked,
		EResume,
		EPlayAgain
	}
		
	public delegate void HandleGamePauseDelegate(EGamePauseEvents aEvent);

	public static event HandleGamePauseDelegate _mHandleGameEvent;

	void Start () 
	{		
		// Only the first instance to start does the lookup; later instances reuse the cached
		// statics.
		if(mGamePauseObject == null)
		{
			mGamePauseObject = GameObject.Find("GamePauseDialog");	
			
			mTextureLoader = GameObject.Find("textureloadertag");
		}
		
		mGamePauseObject.SetActive(false);
	}

	public void TextureLoaded(Texture2D aTexture)
	{
		GameObject panel_advertisement_point =  GameObject.Find("advertisement"); 
		Image image_to_load = panel_advertisement_point.GetComponent<Image>();			
		image_to_load.sprite = Sprite.Create(aTexture, new Rect(0,0,aTexture.width,aTexture.height), new Vector2 (0.5f, 0.5f)); 		
	}

	public void showGamePauseDialog()
	{		
		mGamePauseObject.SetActive(true);

		GameObject.Find("game_pause_title").GetComponent<Text>().text = LanguageLoader.get_translation_by_key("game_pause");

		loadTexture();
	}

	private void loadTexture()
	{
		GameObject panel_advertisement_point =  GameObject.Find("advertisement"); 
		Image image_to_load = panel_advertisement_point.GetComponent<Image>();		

		GameObject mdialog_manager = GameObject.FindGameObjectWithTag("textureloadertag");
		TextureLoader textureLoader = mdialog_manager.GetComponent<TextureLoader>();

		Texture2D resourceImage = textureLoader.GetElnonorAdvertisementTexture();

		// Without a loaded ad texture, the bundled promo image from Resources is used.
		if(resourceImage == null)
		{
			resourceImage = Resources.Load("ElnonorAdsDialog/promo3", typeof(Texture2D)) as Texture2D;
		}
				
		image_to_load.sprite = Sprite.Create(resourceImage, new Rect(0,0,resourceImage.width,resourceImage.height), new Vector2 (0.5f, 0.5f));		
		// Removing before adding keeps a single subscription when the dialog is shown repeatedly.
		textureLoader.mTextureLoadEvent -= TextureLoaded;
		textureLoader.mTextureLoadEvent += TextureLoaded;
	}

	public static GamePauseHandler GetInstance()
	{
		return mGamePauseObject.GetComponentInChildren<GamePauseHandler>();
	}

	void Update () 
	{
	
	}

	public void HandleGamePauseEvents(int aEventKey)
	{
		switch(aEventKey)
		{
			case (int)EGamePauseEvents.EAdsClicked:
			{
				GameObject mdialog_manager = GameObject.FindGameObjectWithTag("textureloadertag");
				mdialog_manager.GetComponent<TextureLoader>().OpenUrlOnClick();
			}						
			break;
			
			// Unlike resume and play-again, back does not hide the dialog here; that is left to
			// the subscriber.
			case (int)EGamePauseEvents.EBackKeyClicked:
			{		
				GameObject mdialog_manager = GameObject.FindGameObjectWithTag("textureloadertag");
				mdialog_manager.GetComponent<TextureLoader>().reloadTexture();
				
				_mHandleGameEvent(EGamePauseEvents.EBackKeyClicked);	
				_mHandleGameEvent = null;
			}			
			break;
			
			case (int)EGamePauseEvents.EResume:
			{			
				GameObject mdialog_manager = GameObject.FindGameObjectWithTag("textureloadertag");
				mdialog_manager.GetComponent<TextureLoader>().reloadTexture();
				
				mGamePauseObject.SetActive(false);
				
				_mHandleGameEvent(EGamePauseEvents.EResume);	
				_mHandleGameEvent = null;
			}
			break;
			
			case (int)EGamePauseEvents.EPlayAgain:
			{			
				GameObject mdialog_manager = GameObject.FindGameObjectWithTag("textureloadertag");
				mdialog_manager.GetComponent<TextureLoader>().reloadTexture();
				
				mGamePauseObject.SetActive(false);
				
				_mHandleGameEvent(EGamePauseEvents.EPlayAgain);	
				_mHandleGameEvent = null;
			}
			break;
		}
	}
}
