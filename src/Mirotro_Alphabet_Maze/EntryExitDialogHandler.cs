/*
 * Runs one shared dialog that first serves as a start-up prompt and later as an exit confirmation,
 * switching on the static mIsStartAdsShown flag. The first instance to start finds
 * "ElnonorExitEntryDialog" and keeps it in a static field. While the flag is set, it fills the
 * button and message text from LanguageLoader, shows a promotion image and raises the entry event.
 * buttonClicked hides the dialog, raises the entry or exit event for the pressed button and clears
 * the flag, so every later showing is handled as the exit dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class EntryExitDialogHandler : MonoBehaviour {

	// Use this for initialization
	
	public static bool mIsStartAdsShown = true;
	
	public static bool mIsSoundEnable;
	
	public TextureLoader mTextureLoader;
	
	public delegate void entryExitButtonDelegate(EEntryExitEvent aEvent);
	
	public enum EEntryExitEvent
	{
		EButtonYes,
		EButtonNo,
		EShowingDlg,
		EAdsClicked
	};
	
	public static event entryExitButtonDelegate _OnEntryButtonClickEvent;
	
	public static event entryExitButtonDelegate _OnExitButtonClickEvent;
	
	/// <summary>
	/// Invokes the event only when it has subscribers, so raising it with no listeners does
	/// nothing.
	/// </summary>
	static void RaiseEvent(entryExitButtonDelegate aEvent, EEntryExitEvent aValue)
	{
		if(aEvent != null)
		{
			aEvent(aValue);
		}
	}
	
	/// <summary>
	/// Returns false while the dialog object has not been found.
	/// </summary>
	public static bool IsDialogVisible()
	{
		return mGameObjectStatic != null && mGameObjectStatic.activeSelf;
	}
	
	void Start () {
	
		// Only the first instance finds and shows the dialog; any later instance hides the one
		// already stored.
		if(mGameObjectStatic == null)
		{
			mGameObjectStatic = GameObject.Find("ElnonorExitEntryDialog");
			showStartAds();
		}
		else
		{
			mGameObjectStatic.SetActive(false);
		}
	}
	
	public static GameObject mGameObjectStatic;
	
	 void showStartAds()
	{
			
		if(mIsStartAdsShown == false)
		{
			mGameObjectStatic.SetActive(false);
		}
		else
		{
			mGameObjectStatic.SetActive(true);
			GameObject.Find("elnonor_dialog_yes").GetComponentInChildren<Text>().text = LanguageLoader.get_translation_by_key(LanguageLoader.yes);
			GameObject.Find("elnonor_dialog_no").GetComponentInChildren<Text>().text = LanguageLoader.get_translation_by_key(LanguageLoader.no);
			GameObject.Find("EntryExitDlgText").GetComponentInChildren<Text>().text = LanguageLoader.get_translation_by_key(LanguageLoader.enable_sound);
			loadTexture();
			RaiseEvent(_OnEntryButtonClickEvent, EEntryExitEvent.EShowingDlg);
			
			
		}
	}
	
	
	/// <summary>
	/// Returns true only when this call hid a dialog that was visible.
	/// </summary>
	public bool DeactivateDialogIfActive()
	{
		
		if ( mGameObjectStatic != null  )
		{
			if (mGameObjectStatic.activeSelf)
			{
				mGameObjectStatic.SetActive(false);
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
		
		// The downloaded texture may be missing or tiny, and either case switches to the bundled
		// "ElnonorAdsDialog/promo3", e.g. a width of 8 is replaced while 30 is kept.
		Texture2D LocalTexture= mTextureLoader.GetElnonorAdvertisementTexture();
		
		if(LocalTexture == null)
		{
			LocalTexture = Resources.Load("ElnonorAdsDialog/promo3" ,typeof(Texture2D)) as Texture2D;
		}
		
		if(LocalTexture.width < 30)
			LocalTexture = Resources.Load("ElnonorAdsDialog/promo3", typeof(Texture2D)) as Texture2D;
		
		lImageObject.sprite = Sprite.Create(LocalTexture, new Rect(0.0f, 0.0f, LocalTexture.width, LocalTexture.height),
        					new Vector2(0.5f, 0.5f));
		
		// Removing before adding leaves exactly one subscription however often the dialog is
		// shown.
		mTextureLoader.mTextureLoadEvent -= TextureLoaded;
		mTextureLoader.mTextureLoadEvent += TextureLoaded;
		
	}
	
	
	
	public void ShowExitDialog()
	{
		mGameObjectStatic.SetActive(true);
		GameObject.Find("elnonor_dialog_yes").GetComponentInChildren<Text>().text = LanguageLoader.get_translation_by_key(LanguageLoader.yes);
		GameObject.Find("elnonor_dialog_no").GetComponentInChildren<Text>().text = LanguageLoader.get_translation_by_key(LanguageLoader.no);
		
		GameObject.Find("EntryExitDlgText").GetComponentInChildren<Text>().text = LanguageLoader.get_translation_by_key(LanguageLoader.exit_game);
		
		loadTexture();
		RaiseEvent(_OnExitButtonClickEvent, EEntryExitEvent.EShowingDlg);
	}
	
	
	
	public void TextureLoaded(Texture2D aTexture)
	{
			
		// Only widths above 30 replace the image, so a width of exactly 30 is ignored here
		// although loadTexture keeps it.
		if(aTexture.width > 30 )
		{
			GameObject lImageObject = GameObject.FindGameObjectWithTag("elnonor_ads_image_tag");
			Image lImage = lImageObject.GetComponent<Image>();
			
			lImage.sprite = Sprite.Create(aTexture, new Rect(0.0f, 0.0f, aTexture.width, aTexture.height), 
					
					new Vector2(0.5f, 0.5f));
			
		}
		
		
	}
	
	
	// Update is called once per frame
	void Update () {
	
	
	
	
	
	}
	
	/// <summary>
	/// Button codes are 1 for the promotion image, 2 for yes and 3 for no. In start-up mode every
	/// code, even an unknown one, clears mIsStartAdsShown after the switch, so the next click goes
	/// to the exit branch.
	/// </summary>
	public void buttonClicked(int aButtonEvent)
	{
		
		if(mIsStartAdsShown)
		{
		switch ( aButtonEvent )
		{
		
		case 1:
			// download app using url
			mGameObjectStatic.SetActive(false);
			// In start-up mode an image click only raises EAdsClicked and does not open the link
			// itself.
			RaiseEvent(_OnEntryButtonClickEvent, EEntryExitEvent.EAdsClicked);
			break;
		case 2:
			// Close dialog with sound on.
			mGameObjectStatic.SetActive(false);
			RaiseEvent(_OnEntryButtonClickEvent, EEntryExitEvent.EButtonYes);
			GameObject TextureLoadGameObject2 = GameObject.FindGameObjectWithTag("textureloadertag");
			// Asks the loader for a fresh texture for the next time the dialog is shown.
			TextureLoadGameObject2.GetComponent<TextureLoader>().reloadTexture();
			break;
		case 3:
			// Destroy dialog and play game.
			mGameObjectStatic.SetActive(false);
			RaiseEvent(_OnEntryButtonClickEvent, EEntryExitEvent.EButtonNo);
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
				mGameObjectStatic.SetActive(false);
				GameObject TextureLoadGameObject = GameObject.FindGameObjectWithTag("textureloadertag");
				// In exit mode an image click opens the link directly and raises no event.
				TextureLoadGameObject.GetComponent<TextureLoader>().OpenUrlOnClick();
				
				break;
			case 2:
				// Confirm exit.
				mGameObjectStatic.SetActive(false);
				RaiseEvent(_OnExitButtonClickEvent, EEntryExitEvent.EButtonYes);
				GameObject TextureLoadGameObject2 = GameObject.FindGameObjectWithTag("textureloadertag");
				TextureLoadGameObject2.GetComponent<TextureLoader>().reloadTexture();
		
				
				
				break;
			case 3:
				// Destroy dialog. NORMAL EXIT.
				mGameObjectStatic.SetActive(false);
				RaiseEvent(_OnExitButtonClickEvent, EEntryExitEvent.EButtonNo);
				GameObject TextureLoadGameObject3 = GameObject.FindGameObjectWithTag("textureloadertag");
				TextureLoadGameObject3.GetComponent<TextureLoader>().reloadTexture();
		
				
				break;
			}
			
		}
	}
}
