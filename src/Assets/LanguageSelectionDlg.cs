/*
 * Runs the language picker dialog. The first Start finds "LanguageSelectDialog", keeps it in a
 * static field and hides it, and the static methods then show or hide that shared object.
 * showCountryListDialog highlights the button for the saved "LangIndex". languageSelected maps a
 * zero-based button index to a language, saves it, swaps the flag image and has LanguageLoader
 * reload the strings. Start must have filled the static field before the other methods are used.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageSelectionDlg : MonoBehaviour {

		
	// Use this for initialization
	void Start () {
		
		
		if(mLanguageSelectionDlg == null)
		{
			mLanguageSelectionDlg = GameObject.Find("LanguageSelectDialog");
			mLanguageSelectionDlg.SetActive(false);
		}

	}
	
	public static GameObject mLanguageSelectionDlg = null;
	
	
	public static GameObject getInstance()
	{
		return mLanguageSelectionDlg;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public static void cancelDialog()
	{
		// Any exception, such as the dialog not having been found yet, is swallowed, so closing
		// does not interrupt the caller.
		try
		{
			LanguageSelectionDlg.mLanguageSelectionDlg.SetActive(false);
		}
		catch (System.Exception ex)
		{
			
		}
	}
	
	public void cancelDialogFromDialog()
	{
		try
		{
			LanguageSelectionDlg.mLanguageSelectionDlg.SetActive(false);
		}
		
		catch (System.Exception ex)
		{
			
		}
	}
	
	
	public static void showCountryListDialog()
	{
		LanguageSelectionDlg.mLanguageSelectionDlg.SetActive(true);
		GameObject btns = GameObject.Find("LanguagePanelContent");
		Button[] lItemButtonArray = btns.GetComponentsInChildren<Button>();
		
		for(int i=0;i<lItemButtonArray.Length;i++)
		{
			// LangIndex holds a one-based code, so the button at LangIndex-1 turns blue; with
			// nothing saved, the default ENGLISH (1) highlights button 0.
			if(i == PlayerPrefs.GetInt("LangIndex", LanguageLoader.ENGLISH )-1)
			{
				lItemButtonArray[i].GetComponentInChildren<Text>().color = Color.blue;
			}
			else
			{
				lItemButtonArray[i].GetComponentInChildren<Text>().color = Color.black;
			}
		}
		
		
	}
	
	public void languageSelected(int aLanguage)
	{
		
		// UI indices start at 0 while the language codes start at 1, e.g. button 2 becomes 3,
		// which is DUTCH.
		aLanguage = aLanguage + 1;
		switch(aLanguage)
		{
		
		
		
		case LanguageLoader.ENGLISH:
			
			LanguageLoader.mCurrentLanguage = LanguageLoader.ENGLISH_text;
			
			break;
			
		case LanguageLoader.FRENCH:
			
			LanguageLoader.mCurrentLanguage = LanguageLoader.FRENCH_text;
			break;
			
		case LanguageLoader.DUTCH:
			
			LanguageLoader.mCurrentLanguage = LanguageLoader.DUTCH_text;
			break;
			
			
		case LanguageLoader.PORTUGUESE:
			
			LanguageLoader.mCurrentLanguage = LanguageLoader.PORTUGUESE_text;
			
			
			break;
			
		case LanguageLoader.SPANISH:
			
			LanguageLoader.mCurrentLanguage = LanguageLoader.SPANISH_text;
			break;
			
		case LanguageLoader.POLISH:
			
			LanguageLoader.mCurrentLanguage = LanguageLoader.POLISH_text;
			break;
			
		case LanguageLoader.RUSSIAN:
			
			LanguageLoader.mCurrentLanguage = LanguageLoader.RUSSIAN_text;
			
			
			break;
			
		case LanguageLoader.GERMAN:
			
			LanguageLoader.mCurrentLanguage = LanguageLoader.GERMAN_text;
			break;
			
			
		case LanguageLoader.ROMANIAN:
			
			LanguageLoader.mCurrentLanguage = LanguageLoader.ROMANIAN_text;
			break;
			
		case LanguageLoader.TURKISH:
			
			LanguageLoader.mCurrentLanguage = LanguageLoader.TURKISH_text;
			break;
			
		case LanguageLoader.DANISH:
			
			LanguageLoader.mCurrentLanguage = LanguageLoader.DANISH_text;
			break;
			
		// 98 and 100 return without saving or reloading, while 99 falls through and saves whatever
		// mCurrentLanguage already holds.
		case 98:
			return;
		case 99:
			break;
		
		case 100:
			return;
			
		}
		
		
		// The display name becomes the new selection, e.g. "Dutch", which the reload turns into
		// "xml/lang_Dutch".
		PlayerPrefs.SetString("language_selected", LanguageLoader.mCurrentLanguage); 
		PlayerPrefs.SetInt("LangIndex",aLanguage);
		
		
		try
		{
			// A missing flag resource gives null, and the exception from reading its width is
			// caught, so the language change still completes.
			Texture2D lFlagTexture = Resources.Load("ElnonorAdsDialog/CountrySelectionDialog/" + LanguageLoader.getCountryName()) as Texture2D;
			GameObject.Find("LanguageSelector").GetComponent<Image>().sprite = Sprite.Create(lFlagTexture, new Rect(0.0f, 0.0f, lFlagTexture.width, lFlagTexture.height),
				new Vector2(0.5f, 0.5f));
		}
		catch (System.Exception ex)
		{
			
		}
		
		// Cleared before the reload, which sets it again.
		LanguageLoader.mIsLangLoaded = false;
		LanguageSelectionDlg.mLanguageSelectionDlg.SetActive(false);
		
		
		LanguageLoader.LoadInternationalizationLanguage2();
	}
	
	
	
}
