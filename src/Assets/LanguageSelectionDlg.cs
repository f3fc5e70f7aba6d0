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
			if(i == PlayerPrefs.GetInt("LangIndex", 1 )-1)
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
		
		aLanguage = aLanguage + 1;
		switch(aLanguage)
		{
		
		
		
		case 1:
			
			LanguageLoader.mCurrentLanguage = LanguageLoader.ENGLISH_text;
			
			break;
			
		case 2:
			
			LanguageLoader.mCurrentLanguage = LanguageLoader.FRENCH_text;
			break;
			
		case 3:
			
			LanguageLoader.mCurrentLanguage = LanguageLoader.DUTCH_text;
			break;
			
			
		case 4:
			
			LanguageLoader.mCurrentLanguage = LanguageLoader.PORTUGUESE_text;
			
			
			break;
			
		case 5:
			
			LanguageLoader.mCurrentLanguage = LanguageLoader.SPANISH_text;
			break;
			
		case 6:
			
			LanguageLoader.mCurrentLanguage = LanguageLoader.POLISH_text;
			break;
			
		case 7:
			
			LanguageLoader.mCurrentLanguage = LanguageLoader.RUSSIAN_text;
			
			
			break;
			
		case 8:
			
			LanguageLoader.mCurrentLanguage = LanguageLoader.GERMAN_text;
			break;
			
			
		case 9:
			
			LanguageLoader.mCurrentLanguage = LanguageLoader.ROMANIAN_text;
			break;
			
		case 10:
			
			LanguageLoader.mCurrentLanguage = LanguageLoader.TURKISH_text;
			break;
			
		case 11:
			
			LanguageLoader.mCurrentLanguage = LanguageLoader.DANISH_text;
			break;
			
		case 98:
			return;
		case 99:
			break;
		
		case 100:
			return;
			
		}
		
		
		PlayerPrefs.SetString("language_selected", LanguageLoader.mCurrentLanguage); 
		PlayerPrefs.SetInt("LangIndex",aLanguage);
		
		
		try
		{
			Texture2D lFlagTexture = Resources.Load("ElnonorAdsDialog/CountrySelectionDialog/" + LanguageLoader.getCountryName()) as Texture2D;
			GameObject.Find("LanguageSelector").GetComponent<Image>().sprite = Sprite.Create(lFlagTexture, new Rect(0.0f, 0.0f, lFlagTexture.width, lFlagTexture.height),
				new Vector2(0.5f, 0.5f));
		}
		catch (System.Exception ex)
		{
			
		}
		
		LanguageLoader.mIsLangLoaded = false;
		LanguageSelectionDlg.mLanguageSelectionDlg.SetActive(false);
		
		
		LanguageLoader.LoadInternationalizationLanguage2();
	}
	
	
	
}
