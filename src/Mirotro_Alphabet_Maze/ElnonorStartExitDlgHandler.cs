using UnityEngine;
using UnityEngine.UI;

public class ElnonorStartExitDlgHandler : MonoBehaviour {

	// Use this for initialization
	
	public static bool mIsStartAdsShown = true;
	
	public TextureLoader mTextureLoader;
	
	public delegate void soundButtonDelegate(EAudioEvents aEvent);
	
	public delegate void exitButtonDelegate(bool aStatus);
	
	public enum EAudioEvents
	{
		ESoundOn,
		ESoundOff,
		EDialogExit
	};
	
	public static event soundButtonDelegate mSoundDialogEvent;
	
	public static event exitButtonDelegate mExitDialogEvent;
	
	void Start () {
	
		if(mEntryExitDialog == null)
		{
			mEntryExitDialog = GameObject.Find("ElnonorExitEntryDialog");
			showStartAds();
		}
		else
		{
			mSoundDialogEvent( EAudioEvents.EDialogExit );
			mEntryExitDialog.SetActive(false);
		}
	}
	
	public static GameObject mEntryExitDialog;
	
	 void showStartAds()
	{
			
		if(mIsStartAdsShown == false)
		{
			mEntryExitDialog.SetActive(false);
			mSoundDialogEvent( EAudioEvents.EDialogExit );
		}
		else
		{
			mEntryExitDialog.SetActive(true);
			GameObject.Find("elnonor_dialog_yes").GetComponentInChildren<Text>().text = LanguageLoader.get_translation_by_key(LanguageLoader.yes);
			GameObject.Find("elnonor_dialog_no").GetComponentInChildren<Text>().text = LanguageLoader.get_translation_by_key(LanguageLoader.no);
			GameObject.Find("EntryExitDlgText").GetComponentInChildren<Text>().text = LanguageLoader.get_translation_by_key(LanguageLoader.enable_sound);
			loadTexture();
			
			
		}
	}
	
	
	public bool DeactivateDialogIfActive()
	{
		
		if ( mEntryExitDialog != null  )
		{
			if (mEntryExitDialog.activeSelf)
			{
				mEntryExitDialog.SetActive(false);
				return true;
			}
			else
			{
				return false;
			}
		}
		
		return false;
		
	}
	
	void loadTexture()
	{
		GameObject lURLAdvertisementTexture = GameObject.FindGameObjectWithTag("elnonor_ads_image_tag");
		Image lImageObject = lURLAdvertisementTexture.GetComponent<Image>();
		GameObject TextureLoadGameObject = GameObject.FindGameObjectWithTag("textureloadertag");
		mTextureLoader = TextureLoadGameObject.GetComponent<TextureLoader>();
		
		Texture2D LocalTexture= mTextureLoader.GetElnonorAdvertisemetTexture();
		
		if(LocalTexture == null)
		{
			LocalTexture = Resources.Load("ElnonorAdsDialog/promo3" ,typeof(Texture2D)) as Texture2D;
		}
		
		if(LocalTexture.width < 30)
			LocalTexture = Resources.Load("ElnonorAdsDialog/promo3", typeof(Texture2D)) as Texture2D;
		
		lImageObject.sprite = Sprite.Create(LocalTexture, new Rect(0.0f, 0.0f, LocalTexture.width, LocalTexture.height),
        					new Vector2(0.5f, 0.5f));
		
		mTextureLoader.mTextureLoadEvent += TextureLoaded;
		
	}
	
	
	
	public void showExitAds()
	{
		mEntryExitDialog.SetActive(true);
		GameObject.Find("elnonor_dialog_yes").GetComponentInChildren<Text>().text = LanguageLoader.get_translation_by_key(LanguageLoader.yes);
		GameObject.Find("elnonor_dialog_no").GetComponentInChildren<Text>().text = LanguageLoader.get_translation_by_key(LanguageLoader.no);
		
		GameObject.Find("EntryExitDlgText").GetComponentInChildren<Text>().text = LanguageLoader.get_translation_by_key(LanguageLoader.exit_game);
		
		loadTexture();
	}
	
	
	
	public void TextureLoaded(Texture2D aTexture)
	{
			
		if(aTexture.width > 30 )
		{
			GameObject lURLAdvertisementTexture = GameObject.FindGameObjectWithTag("elnonor_ads_image_tag");
			GameObject lImageObject = GameObject.FindGameObjectWithTag("elnonor_ads_image_tag");
			Image iOBJ = lImageObject.GetComponent<Image>();
			
			iOBJ.sprite = Sprite.Create(aTexture, new Rect(0.0f, 0.0f, aTexture.width, aTexture.height), 
					
					new Vector2(0.5f, 0.5f));
			
		}
		
		
	}
	
	
	// Update is called once per frame
	void Update () {
	
	
	
	
	
	}
	
	public void buttonClicked(int aButtonEvent)
	{
		
		if(mIsStartAdsShown)
		{
		switch ( aButtonEvent )
		{
		
		case 1:
			// download app using url
			mEntryExitDialog.SetActive(false);
			GameObject TextureLoadGameObject = GameObject.FindGameObjectWithTag("textureloadertag");
			TextureLoadGameObject.GetComponent<TextureLoader>().OpenUrlOnClick();
			break;
		case 2:
			// Close dialog with sound on.
			mEntryExitDialog.SetActive(false);
			mSoundDialogEvent( EAudioEvents.ESoundOn );
			GameObject TextureLoadGameObject2 = GameObject.FindGameObjectWithTag("textureloadertag");
			TextureLoadGameObject2.GetComponent<TextureLoader>().reloadTexture();
			break;
		case 3:
			// Destroy dialog and play game.
			mEntryExitDialog.SetActive(false);
			mSoundDialogEvent( EAudioEvents.ESoundOff );
			GameObject TextureLoadGameObject3 = GameObject.FindGameObjectWithTag("textureloadertag");
			TextureLoadGameObject3.GetComponent<TextureLoader>().reloadTexture();			
			break;
		}
		
		mIsStartAdsShown = false;
		}
		else
		{
			switch ( aButtonEvent )
			{
			
			case 1:
				// download app using url
				mEntryExitDialog.SetActive(false);
				GameObject TextureLoadGameObject = GameObject.FindGameObjectWithTag("textureloadertag");
				TextureLoadGameObject.GetComponent<TextureLoader>().OpenUrlOnClick();
				
				break;
			case 2:
				// Confirm exit.
				mEntryExitDialog.SetActive(false);
				mExitDialogEvent( true );
				GameObject TextureLoadGameObject2 = GameObject.FindGameObjectWithTag("textureloadertag");
				TextureLoadGameObject2.GetComponent<TextureLoader>().reloadTexture();
		
				
				
				break;
			case 3:
				// Destroy dialog. NORMAL EXIT.
				mEntryExitDialog.SetActive(false);
				mExitDialogEvent( false );
				GameObject TextureLoadGameObject3 = GameObject.FindGameObjectWithTag("textureloadertag");
				TextureLoadGameObject3.GetComponent<TextureLoader>().reloadTexture();
		
				
				break;
			}
			
		}
	}
}
