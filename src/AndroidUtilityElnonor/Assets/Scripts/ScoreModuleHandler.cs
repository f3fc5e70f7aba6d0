/*
 * Shows a top-ten leaderboard dialog filled from a score server, then fetches a country flag for
 * each row one at a time. showScoreScreen requests the board for a game code, TextLoaded writes
 * names, scores and countries into the rows ScoreBoardPlayer1 to ScoreBoardPlayer10, and a chain
 * of LoadedCountryFlagUrl and TextureLoaded callbacks walks the rows, using the static
 * mCounterForFlag as its cursor. ButtonHandler switches between classic and time mode, recolours
 * the two mode buttons and reloads the board.
 */
using UnityEngine;
using System;

public class ScoreModuleHandler : MonoBehaviour {


    public delegate void HandleBackButton();
    public static event HandleBackButton _BackButtonEvent;

    public static GameObject mDialogLeaderBoard;
    /// <summary>
    /// Row whose flag is being fetched, from 1 to 10; showScoreScreen resets it and TextureLoaded
    /// advances it.
    /// </summary>
    public static int mCounterForFlag = 1;

    private const int BUTTON_CLASSIC = 1;
    private const int BUTTON_TIME = 2; 

	// Use this for initialization
	void Start () {
        // Only the first instance looks the dialog up, because GameObject.Find cannot see it once
        // it has been hidden.
        if (mDialogLeaderBoard == null)
        {
            mDialogLeaderBoard = GameObject.Find("LeaderBoardDlg");
            mDialogLeaderBoard.SetActive(false);
        }
	}

    public void showScoreScreen(string aGameCode)
    {
        mCounterForFlag = 1;
        //reset counter
        LoadTextFromServer mTextLoader = new LoadTextFromServer();
        mTextLoader._mTextLoaderEvent += TextLoaded;

        mTextLoader.StartTextLoading("http://www.scoreboard.example/score/TopTenScore.aspx?mode=1&ecount=10&order=desc&Gamecode=" + aGameCode, this);

    }

    public void TextLoaded(string aText)
    {
        mDialogLeaderBoard.SetActive(true);
        
        //if exception occur
        if (aText.ToLower().Contains("exception"))
        {

            // A reply containing "exception" in any letter case counts as a failed request, so a
            // message is shown and the dialog closed again.
            AlertHandlerPlugin.GetInstance().showMsg("Unable to establish connection. Try again!!!", 3000);
            mDialogLeaderBoard.SetActive(false);
        }
        else
        {
            try
            {
                // Entries arrive separated by <br/>; turning that into '#' lets a single Split
                // break the reply into a flat list of name, country and score triples.
                aText = aText.Replace("<br/>", "#");
                if (aText.Length >= 30)
                {
                    int lCount = 0;
                    string[] mPlayerArray = aText.Split('#');
                    int playerCount = 1;
                    // lCount indexes the flat list and moves three per row, so 30 entries fill
                    // rows 1 to 10; e.g. when no earlier row failed, row 2 reads entries 3, 4 and
                    // 5.
                    while (lCount < 30)
                    {
                        try
                        {
                            UnityEngine.UI.Text[] lTextList = GameObject.Find("ScoreBoardPlayer" + playerCount).GetComponentsInChildren<UnityEngine.UI.Text>();
                            string mPlayerName = mPlayerArray[lCount++];
                            String mCountryName = mPlayerArray[lCount++];
                            string mScore = mPlayerArray[lCount++];

                            // Names come back with underscores for spaces: the first letter is
                            // raised, underscores become spaces again, and the score follows the
                            // name.
                            lTextList[0].text = RemoveSpaceAndOtherSymbol(FirstCharToUpper(mPlayerName) + " " + mScore);
                            lTextList[1].text = RemoveSpaceAndOtherSymbol(FirstCharToUpper(mCountryName));

                        }
                        catch (System.Exception e)
                        {
                            // A missing row or a list that runs out still moves lCount on by at
                            // least one, so every pass advances and the loop ends at 30.
                            lCount++;
                        }
                        playerCount++;
                    }
                }
                //fetch flags
                string mCountryName2 = GameObject.Find("ScoreBoardPlayer" + mCounterForFlag).GetComponentsInChildren<UnityEngine.UI.Text>()[1].text;
                LoadTextFromServer mTextLoader = new LoadTextFromServer();
                mTextLoader._mTextLoaderEvent2 += LoadedCountryFlagUrl;
                // Spaces in the country become underscores in the query; the reply is a flag image
                // address handed to LoadedCountryFlagUrl.
                mTextLoader.StartTextLoading("http://www.scoreboard.example/CountryFlag/Getflag.aspx?country=" + mCountryName2.Replace(' ', '_'), this);
            }
            catch (System.Exception e)
            {

            }
        }
    }

    public void LoadedCountryFlagUrl(string aUrl)
    {
        LoadImageFromServer mTextureLoader = new LoadImageFromServer();
        mTextureLoader._mTextureLoaderEvent += TextureLoaded;
        mTextureLoader.LoadImage(aUrl, this, new Vector2(AlertHandlerPlugin.ScaleX(64), AlertHandlerPlugin.ScaleX(64)));
    }

    public void TextureLoaded(Texture2D aTexture)
    {
        try
        {
            UnityEngine.UI.Image mCountryFlag = GameObject.Find("ScoreBoardPlayer" + mCounterForFlag).GetComponentsInChildren<UnityEngine.UI.Image>()[1];
            // A null texture leaves the row's current flag in place but still moves the chain on.
            if (aTexture != null)
            {
                mCountryFlag.sprite = Sprite.Create(aTexture, new Rect(0.0f, 0.0f, aTexture.width, aTexture.height), new Vector2(0.5f, 0.5f));
            }

            //fetch flags
            mCounterForFlag++;
            // Each flag is requested only after the previous one arrives, so rows fill in order
            // and the chain stops after row 10; an exception ends it early.
            if (mCounterForFlag <= 10)
            {
                string mCountryName2 = GameObject.Find("ScoreBoardPlayer" + mCounterForFlag).GetComponentsInChildren<UnityEngine.UI.Text>()[1].text;
                LoadTextFromServer mTextLoader = new LoadTextFromServer();
                mTextLoader._mTextLoaderEvent += LoadedCountryFlagUrl;
                mTextLoader.StartTextLoading("http://www.scoreboard.example/CountryFlag/Getflag.aspx?country=" + mCountryName2.Replace(' ', '_'), this);
            }
        }
        catch (System.Exception e)
        {

        }
    }

    private string getString(string data, int number)
    {
        return data + number.ToString();
    }

    public static ScoreModuleHandler GetInstance()
    {

        return mDialogLeaderBoard.GetComponentInChildren<ScoreModuleHandler>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape hides the board only when some handler is subscribed to _BackButtonEvent.
            if (_BackButtonEvent != null)
            {
                _BackButtonEvent();
                mDialogLeaderBoard.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns true only when this call actually hid the board, so a caller can tell whether a back
    /// press was used up.
    /// </summary>
    public bool DeactivateDialogIfActive()
    {
        if (mDialogLeaderBoard != null)
        {
            if (mDialogLeaderBoard.activeSelf)
            {
                mDialogLeaderBoard.SetActive(false);
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    string RemoveSpaceAndOtherSymbol(string str)
    {
        return str.Replace('_', ' ');
    }

    string FirstCharToUpper(string input)
    {
        // Leading spaces are dropped first; an empty result becomes "Not Found", e.g. " ann" gives
        // "Ann".
        input = input.TrimStart();
        if (!String.IsNullOrEmpty(input))
            return Char.ToUpper(input[0]) + input.Substring(1);
        else
            return "Not Found";
    }

    public void ButtonHandler(int aButtonId)
    {
        // Each press creates two fresh 1x1 textures; the selected mode button gets the green one
        // and the other the white one, and ids other than 1 and 2 change nothing.
        Texture2D whiteTexture = new Texture2D(1, 1);
        Texture2D greenTexture = new Texture2D(1, 1);

        if (aButtonId == BUTTON_CLASSIC)
        {
            whiteTexture.SetPixel(0, 0, Color.white);
            whiteTexture.Apply();
            GameObject.Find("TimeMode").GetComponent<UnityEngine.UI.Button>().image.sprite = Sprite.Create(whiteTexture, new Rect(0.0f, 0.0f, whiteTexture.width, whiteTexture.height), new Vector2(0.5f, 0.5f));

            greenTexture.SetPixel(0, 0, Color.green);
            greenTexture.Apply();
            GameObject.Find("ClassicMode").GetComponent<UnityEngine.UI.Button>().image.sprite = Sprite.Create(greenTexture, new Rect(0.0f, 0.0f, greenTexture.width, greenTexture.height), new Vector2(0.5f, 0.5f));

            showScoreScreen("Spinner_Game_Classic");
        }
        if (aButtonId == BUTTON_TIME)
        {
            greenTexture.SetPixel(0, 0, Color.green);
            greenTexture.Apply();
            GameObject.Find("TimeMode").GetComponent<UnityEngine.UI.Button>().image.sprite = Sprite.Create(greenTexture, new Rect(0.0f, 0.0f, greenTexture.width, greenTexture.height), new Vector2(0.5f, 0.5f));

            whiteTexture.SetPixel(0, 0, Color.white);
            whiteTexture.Apply();
            GameObject.Find("ClassicMode").GetComponent<UnityEngine.UI.Button>().image.sprite = Sprite.Create(whiteTexture, new Rect(0.0f, 0.0f, whiteTexture.width, whiteTexture.height), new Vector2(0.5f, 0.5f));

            showScoreScreen("Spinner_Game_Time");
        }
    }
}
