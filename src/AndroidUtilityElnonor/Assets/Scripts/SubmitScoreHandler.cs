/*
 * Runs a submit-score dialog: it prefills player name and country from PlayerPrefs, checks the
 * fields, saves them, sends the score to a score server as a GET request through WWW, and reports
 * the rank from the reply in a one-button alert from ElnonorDialogHandler. The country can also be
 * picked from CountryListHandler, with a coroutine polling until that list closes and then copying
 * the saved choice into the field. Leaving the dialog, by cancel or by the alert's button, is
 * announced through _mSubmitScoreExitEvent, and each finished request sets the static
 * mIsRefetchData flag.
 */
using UnityEngine;
using System;
using System.Collections;

public class SubmitScoreHandler : MonoBehaviour {

    public delegate void submitScoreExit();
    public event submitScoreExit _mSubmitScoreExitEvent;
    public static event submitScoreExit _CountryListSelected;

    /// <summary>
    /// Found once in Start and kept static, because GameObject.Find no longer sees the dialog after
    /// it is hidden.
    /// </summary>
    public static GameObject mSubmitScoreObject;

    public static string mGameCode = "Spinner_Game";

    private CountryListHandler mCountryListObj;

    private GameObject mSubDialog;

    public static string mPlayerName;
    public static string mCountryName;

    private const string PLAYER_NAME_PREFEB = "player_name";

    private const string PLAYER_COUNTRY_NAME = "country_name";

    /// <summary>
    /// Score held between showSubmitScoreDialog and submitScore; it must be above 0 to be sent.
    /// </summary>
    public static int mScore;

    private string _AlertMessege;

    public static bool mIsRefetchData = false;

    /// <summary>
    /// Numbered from 1 to match the ints that UI buttons pass to buttonClicked.
    /// </summary>
    private enum EButtonIds
    {
        ESubmitScore = 1,
        ECancelScore,
        ECountrySelect
    }

	// Use this for initialization
	void Start () {
        if (mSubmitScoreObject == null)
        {
            mSubmitScoreObject = GameObject.Find("SubmitScoreDlg");
            mSubmitScoreObject.SetActive(false);
        }
	}

    public static GameObject getInstance()
    {
        return mSubmitScoreObject;
    }

    public void showSubmitScoreDialog(int aScore)
    {
        mScore = aScore;
        mSubmitScoreObject.SetActive(true);

        // "nothing" is the default for an unset key; any stored value containing that word is
        // treated as unset and not shown.
        mCountryName = PlayerPrefs.GetString(PLAYER_COUNTRY_NAME, "nothing");
        if(!mCountryName.Contains("nothing" ))
        {
            GameObject.Find("ContryNameIf").GetComponent<UnityEngine.UI.InputField>().text = mCountryName;
        }


        mPlayerName = PlayerPrefs.GetString(PLAYER_NAME_PREFEB, "nothing");

        if (!mPlayerName.Contains("nothing"))
        {
            GameObject.Find("PlayerNameFieldIf").GetComponent<UnityEngine.UI.InputField>().text = mPlayerName;
        }

        GameObject.Find("submit_score").GetComponentInChildren<UnityEngine.UI.Text>().text = LanguageLoader.get_translation_by_key("Submit", "Submit");
        GameObject.Find("Placeholder_playerName").GetComponentInChildren<UnityEngine.UI.Text>().text = LanguageLoader.get_translation_by_key("Enter Player Name", "Enter player name");
        GameObject.Find("placeholder_country_name").GetComponentInChildren<UnityEngine.UI.Text>().text = LanguageLoader.get_translation_by_key("Enter Coutry Name","Enter country name");
        GameObject.Find("title_submit_score").GetComponentInChildren<UnityEngine.UI.Text>().text = LanguageLoader.get_translation_by_key("Submit Score", "Submit Score");
        GameObject.Find("cancel_score").GetComponentInChildren<UnityEngine.UI.Text>().text = LanguageLoader.get_translation_by_key("Cancel", "Cancel");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void buttonClicked(int aButtonId)
    {
        switch((EButtonIds)aButtonId)
        {
            case EButtonIds.ESubmitScore:
                // The name is checked before the country, so only one message shows per tap; both
                // must be non-empty before anything is saved or sent.
                if(GameObject.Find("PlayerNameFieldIf").GetComponent<UnityEngine.UI.InputField>().text.Length == 0)
                {
                    AlertHandlerPlugin.GetInstance().showMsg(LanguageLoader.get_translation_by_key("Enter Player Name","Please enter player name"));
                    return;
                }
                else
                if (GameObject.Find("ContryNameIf").GetComponent<UnityEngine.UI.InputField>().text.Length == 0)
                {
                    AlertHandlerPlugin.GetInstance().showMsg(LanguageLoader.get_translation_by_key("Enter Coutry Name","Please enter country name"));
                    return;
                }           

                PlayerPrefs.SetString(PLAYER_NAME_PREFEB, GameObject.Find("PlayerNameFieldIf").GetComponent<UnityEngine.UI.InputField>().text);
                PlayerPrefs.SetString(PLAYER_COUNTRY_NAME, GameObject.Find("ContryNameIf").GetComponent<UnityEngine.UI.InputField>().text);
                submitScore();
                break;
            case EButtonIds.ECancelScore:
                mSubmitScoreObject.SetActive(false);

                if (_mSubmitScoreExitEvent != null)
                {
                    _mSubmitScoreExitEvent();
                }
                break;
            case EButtonIds.ECountrySelect:
                // Each tap adds countrySelected to the list's event again; since it only writes
                // the same prefs key, a repeated call just repeats that write.
                mCountryListObj = CountryListHandler.GetInstance();
                mCountryListObj._mEventCountryList += countrySelected;
                mCountryListObj.showCountryList();
                StartCoroutine(HandleCountryList());
                break;
        }
    }

    private IEnumerator HandleCountryList()
    {
        // Checks every 0.3 seconds until the country list is hidden, then copies the choice that
        // countrySelected stored into the field.
        while (mCountryListObj.IsVisible())
        {
            yield return new WaitForSeconds(0.3f);
        }
            if (!PlayerPrefs.GetString(PLAYER_COUNTRY_NAME, "nothing").Contains("nothing"))
            {
                GameObject.Find("ContryNameIf").GetComponent<UnityEngine.UI.InputField>().text = PlayerPrefs.GetString(PLAYER_COUNTRY_NAME, "nothing");
            }
    }


    public void countrySelected(string aCountryName)
    {
        // The choice goes straight to PlayerPrefs, which is how HandleCountryList learns of it.
        PlayerPrefs.SetString(PLAYER_COUNTRY_NAME, aCountryName);
        if (!aCountryName.Contains("nothing") && !aCountryName.Contains("nothing"))
        {
        }
    }

    public void submitScore()
    {
        mCountryName = GameObject.Find("ContryNameIf").GetComponent<UnityEngine.UI.InputField>().text;
        mPlayerName = GameObject.Find("PlayerNameFieldIf").GetComponent<UnityEngine.UI.InputField>().text;
        if (mScore > 0)
        {
            // A name that is empty or exactly "nothing" stops here with no message and no request.
            if (!string.IsNullOrEmpty(mPlayerName) && mPlayerName.CompareTo("nothing") != 0)
            {
                // Spaces are sent as underscores; ScoreModuleHandler turns them back into spaces
                // when it shows the board.
                string lReplaceStringWithUnderScore = mPlayerName.Replace(' ', '_');
                string lCountryReplaceStringWithUnderScore = mCountryName.Replace(' ', '_');
                AlertHandlerPlugin.GetInstance().showProgressBarDialog("Submitting score. Please wait...");
                // junk carries Time.fixedTime so repeated submissions build different URLs.
                string mUrlToCall = "http://www.scoreboard.example/score/TopTenScore.aspx?mode=1&ecount=10&order=desc&Gamecode=" + mGameCode + "&Name="
                    + lReplaceStringWithUnderScore + "&Country=" + lCountryReplaceStringWithUnderScore + "&Score=" + mScore+"&junk="+Time.fixedTime;
                WWW www = new WWW(mUrlToCall);
                Debug.Log(mUrlToCall);
                StartCoroutine(WaitForRequest(www));
            }
        }
        else
        {
            AlertHandlerPlugin.GetInstance().showMsg("Invalid Score!!!");
            
        }
        
    }

    IEnumerator WaitForRequest(WWW www)
    {
        // Yielding the WWW suspends until the request is done; a null error means the body can be
        // parsed, otherwise the failure text is shown.
        yield return www;

        // check for errors
        if (www.error == null)
        {
            ShowingMsg(www.text);

            Debug.Log("WWW Ok!: " + www.text);
        }
        else
        {
            Debug.Log("WWW Error: " + www.error);
            ShowingMsg(null);
        }
        Debug.Log(www.isDone);
        www.Dispose();
    }


    /// <summary>
    /// The alert's button ends the flow the same way whatever its flag says.
    /// </summary>
    public void handleDialogButtons(bool aPostiveOrNegative)
    {
        if (_mSubmitScoreExitEvent != null)
            _mSubmitScoreExitEvent();
    }


    

    void ShowingMsg(string str)
    {
        //hiding current dialog.
        mSubmitScoreObject.SetActive(false);


        // Subscribed before the alert is shown so its button press reaches handleDialogButtons.
        ElnonorDialogHandler.getInstance()._mDialogEvent += handleDialogButtons;
        AlertHandlerPlugin.GetInstance().cancelProgressBar();

        string mMessage = LanguageLoader.get_translation_by_key("connection_failure", "Unable to establish connection! Please try later...");

        // Starts as the connection failure text and keeps it unless the reply parses fully.
        _AlertMessege = LanguageLoader.get_translation_by_key("connection_failure", "Unable to establish connection! Please try later...");

        if (str != null)
        {         
          try
          {
            // Drops the last five characters of the reply, e.g. "Bob#India#120#3<br/>" becomes
            // "Bob#India#120#3", whose fourth field 3 is the rank.
            str = str.Remove(str.Length - 5, 5);
            string[] lsplitedStr = str.Split('#');
            string name = lsplitedStr[0];
            string lCountry = lsplitedStr[1];
            string sc = lsplitedStr[2];
            string resultStr = lsplitedStr[3];

						if (name.Length > 7) {
								name = name.Substring (0, 7) + "..";
						}
						if (lCountry.Length > 15) {
								lCountry = lCountry.Substring (0, 15) + "..";
						}

            int result = int.Parse(resultStr);

            // Rank 1 gives the first-place message, 0 the not-in-top-ten one, and any other number
            // the top-ten one.
            if (result == 1)
            {
                mMessage = LanguageLoader.get_translation_by_key("congratulations", "Congratulations !");
                	_AlertMessege = LanguageLoader.get_translation_by_key("top_1_Rank", "You got first rank in the world");
            }
						else if(result == 0)
						{
							mMessage = LanguageLoader.get_translation_by_key("try_again", "Try Again!");
							_AlertMessege = LanguageLoader.get_translation_by_key("failed_to_get_rank", "Ooops!!! Failed to get position in the top 10 players. Try again");
							}
            else
            {
                mMessage = LanguageLoader.get_translation_by_key("congratulations", "Congratulations !");
                _AlertMessege = LanguageLoader.get_translation_by_key("the_top_10_score", "You got position in top 10 scorers in the world");
            }
          }
          catch (Exception)
          {
            // a reply that is not NAME#COUNTRY#SCORE#RANK<br/> keeps the connection failure message
          }
        }
        
        // Set after every finished request, successful or not, for other code to read.
        mIsRefetchData = true;

        ElnonorDialogHandler.getInstance().showAlertDialogOneButton(LanguageLoader.get_translation_by_key("Ok","ok"), LanguageLoader.get_translation_by_key("note","Note"), _AlertMessege);
    }

    string RemoveSpaceAndOtherSymbol(string str)
    {
        str = str.Replace('#', ' ');
        return str.Replace('_', ' ');
    }

    string FirstCharToUpper(string input)
    {
        if (!String.IsNullOrEmpty(input))
            return input.Substring(0, 1).ToUpper() + input.Substring(1, input.Length - 1);
        else
            return "Not Found";
    }


    public bool IsShowingDialog()
    {
        if (mSubmitScoreObject.activeSelf)
        {
            return true;
        }
        else
        {
            return false;
        }
    }


    
}
