/*
 * Runs the main menu scene: Start plays music if sound is on, sets the sound icon, restores the
 * vote display from the "Vote_Prefeb" preference (0 means no vote, 1 or 2 means the chosen option)
 * and fetches the current vote counts. Buttons reach ButtonClicked by integer id. A vote button
 * records mVoterId and sets mGiveVote, then LoadVote fetches the counts. GetVote parses them and,
 * if no vote is stored yet, SetVote submits one, stores the choice and reloads the counts after a
 * second with mGiveVote cleared. Update maps Escape to closing the leaderboard, then the rate-us
 * dialog, and otherwise shows the exit dialog.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using System.IO;

public class MainMenuHandler : MonoBehaviour
{
	/// <summary>
	/// ButtonClicked switches on these ids; any other id only plays the click sound.
	/// </summary>
	const int BUTTON_PLAY = 1;
	const int BUTTON_RATE_US = 2;
	const int BUTTON_SOUND = 3;
	const int BUTTON_FACEBOOK = 4;
	const int BUTTON_SHARE = 5;
	const int BUTTON_SCORE = 6;
	const int BUTTON_VOTE_MODI = 7;
	const int BUTTON_VOTE_RAHUL = 8;
	string VOTE_URL = string.Empty;
	/// <summary>
	/// -1 means no option chosen; SetVote returns without sending anything unless this is 1 or 2.
	/// </summary>
	int mVoterId = -1;
	/// <summary>
	/// Set by the vote buttons so that the next GetVote submits a vote; WaitForLoadVote clears it
	/// before refreshing the counts.
	/// </summary>
	bool mGiveVote;
	/// <summary>
	/// Looked up by name in Start; GetVote hides it when the server reply is an error or cannot be
	/// parsed.
	/// </summary>
	GameObject mVotePanel = null;
	
	void Start ()
	{
		if(EntryExitDialogHandler.mIsSoundEnable)

		{ 
			GameObject.Find("AudioSourceBackgroundMusic").GetComponent<BackgroundMusicHandler>().PlayBackgroundMusic(0, true);
		}

		
		StartCoroutine(RegisterEvents());
		
		if(EntryExitDialogHandler.mIsSoundEnable) 
		{
			ChangeIcon("SoundButton", "main_menu/volume-ON");
		} 
		else 
		{
			ChangeIcon("SoundButton", "main_menu/volume-OFF");
		}
	
		if(mVotePanel == null)
		{
			mVotePanel = GameObject.Find("VotePanel");			
		}		

		// A stored 1 marks the first option as chosen and the second as not applicable, and 2 does
		// the reverse; the default 0 leaves the icons as they are.
		if(PlayerPrefs.GetInt("Vote_Prefeb", 0) == 1)
		{	
			ChangeIcon("VoteImage_1", "main_menu/vote/green_bar");
			ChangeIcon("VoteSignImage_1", "main_menu/vote/tick");
			ChangeIcon("VoteSignImage_2", "main_menu/vote/Not-applicable");
		}
		else if(PlayerPrefs.GetInt("Vote_Prefeb", 0) == 2)
		{			
			ChangeIcon("VoteImage_2", "main_menu/vote/green_bar");
			ChangeIcon("VoteSignImage_2", "main_menu/vote/tick");
			ChangeIcon("VoteSignImage_1", "main_menu/vote/Not-applicable");
		}
		
		// mGiveVote is false here, so this load only displays the counts and never submits a vote.
		LoadVote();

		RequestElnonorAdsFull.GetInstance().ShowHideGiftButton();

	}


	/// <summary>
	/// Subscribes HandleEntryDialogEvents to the entry dialog's button event after a 0.1 second
	/// delay.
	/// </summary>
	public IEnumerator RegisterEvents()
	{
		yield return new WaitForSeconds(0.1f);
		

		EntryExitDialogHandler._OnEntryButtonClickEvent += HandleEntryDialogEvents;		
	}


	/// <summary>
	/// Yes turns sound on, starts the music, sets the icon and then shows the rate-us dialog. No
	/// only clears the sound flag. While the dialog is showing, the banner ad is hidden.
	/// </summary>
	public void HandleEntryDialogEvents(EntryExitDialogHandler.EEntryExitEvent aEvents)
	{
		switch(aEvents)
		{
			case EntryExitDialogHandler.EEntryExitEvent.EButtonYes:

			{
				RequestElnonorAdsFull.GetInstance().ShowBannerAds(false);

				EntryExitDialogHandler.mIsSoundEnable = true;
				GameObject.Find("AudioSourceBackgroundMusic").GetComponent<BackgroundMusicHandler>().PlayBackgroundMusic(0, true);
				
				// The flag was set true just above, so the ON icon is the one chosen here.
				if(EntryExitDialogHandler.mIsSoundEnable) 
				{
					ChangeIcon("SoundButton", "main_menu/volume-ON");
				} 
				else 
				{
					ChangeIcon("SoundButton", "main_menu/volume-OFF");
				}

				RateUsHandler._mRateUsEvent += HandleRateUsDelegates;
				RateUsHandler.GetInstance().showRateUsDialog();
				
			}
			break;

			case EntryExitDialogHandler.EEntryExitEvent.EButtonNo:

			{
				RequestElnonorAdsFull.GetInstance().ShowBannerAds(false);

				EntryExitDialogHandler.mIsSoundEnable = false;
			}
			break;

			case EntryExitDialogHandler.EEntryExitEvent.EShowingDlg:
			
			{
				RequestElnonorAdsFull.GetInstance().HideBannerAd();
			}
			break;		
		
			case EntryExitDialogHandler.EEntryExitEvent.EAdsClicked:
			{	
				GameObject mdialog_manager = GameObject.FindGameObjectWithTag("textureloadertag");
				mdialog_manager.GetComponent<TextureLoader>().OpenUrlOnClick();
			}
			break;

		}
	}



	/// <summary>
	/// Yes exits the app. No restarts the music that HandleEscapeKey stopped and brings the banner
	/// back.
	/// </summary>
	public void HandleExitDialogsEvents(EntryExitDialogHandler.EEntryExitEvent aEvents)
	{
		switch(aEvents)
		{
			case EntryExitDialogHandler.EEntryExitEvent.EButtonYes:
			{
				AlertHandlerPlugin.GetInstance().ExitApp();
			}
			break;

			case EntryExitDialogHandler.EEntryExitEvent.EButtonNo:
			{
				GameObject.Find("AudioSourceBackgroundMusic").GetComponent<BackgroundMusicHandler>().PlayBackgroundMusic(0, true);
				RequestElnonorAdsFull.GetInstance().ShowBannerAds(false);
			}
			break;

			case EntryExitDialogHandler.EEntryExitEvent.EShowingDlg:
			
			{
				RequestElnonorAdsFull.GetInstance().HideBannerAd();
			}
			break;		
		}
	}



	public void HandleRateUsDelegates(RateUsHandler.ERateUsHandler aEventId)
	{
		
	}


	/// <summary>
	/// Waits 0.3 seconds, stops the music, then shows the exit dialog. Its answers arrive at
	/// HandleExitDialogsEvents.
	/// </summary>
	IEnumerator HandleEscapeKey () 
	{
		yield return new WaitForSeconds(0.3f);
		
		GameObject.Find("AudioSourceBackgroundMusic").GetComponent<BackgroundMusicHandler>().StopBackgroundMusic();
		
		// Removing before adding keeps exactly one subscription, no matter how many times Escape
		// is pressed.
		EntryExitDialogHandler._OnExitButtonClickEvent -= HandleExitDialogsEvents;
		EntryExitDialogHandler._OnExitButtonClickEvent += HandleExitDialogsEvents;
		
		EntryExitDialogHandler.mGameObjectStatic.GetComponent<EntryExitDialogHandler>().ShowExitDialog();
	}



	void Update ()
	{		
		// While the entry or exit dialog is up, Escape is left to that dialog.
		if(EntryExitDialogHandler.IsDialogVisible())
			return;

		// Escape closes the innermost overlay first: the leaderboard, then rate-us, and only then
		// the exit dialog.
		if(Input.GetKeyDown(KeyCode.Escape))
		{	
			if(ScoreModuleHandler.mDialogLeaderBoard.activeSelf == true)
			{
				ScoreModuleHandler.mDialogLeaderBoard.SetActive(false);
				
			}
			else if (RateUsHandler.mRateUsHandler.activeSelf == true)
			{
				RateUsHandler.mRateUsHandler.SetActive(false);
			}
			else
			{	
				StartCoroutine(HandleEscapeKey());
			}
		}
	}



	public void ButtonClicked(int aButtonId)
	{
		// The click sound depends on BackgroundMusicHandler.mIsMusic, not on the mIsSoundEnable
		// flag toggled below.
		if(BackgroundMusicHandler.mIsMusic)
		{
			GameObject.Find("OneShotAudioPlayer").GetComponent<OneShotAudioPlayer>().PlayOneShot(0);
		}

		switch(aButtonId)
		{
			case BUTTON_PLAY:
				
				 Application.LoadLevel("Selection_Scene");
				break;	
				
			case BUTTON_RATE_US:
				
				AlertHandlerPlugin.GetInstance().OpenUrl(AlertHandlerPlugin.GetInstance().GetPackageName());
				break;
				
			case BUTTON_SOUND:
				
				// Music is stopped only when sound was on before the toggle. Example: on → stop,
				// flag becomes false, OFF icon is shown.
				if(EntryExitDialogHandler.mIsSoundEnable)
				{
					GameObject.Find("AudioSourceBackgroundMusic").GetComponent<BackgroundMusicHandler>().StopBackgroundMusic();	
				}
			
				EntryExitDialogHandler.mIsSoundEnable = !EntryExitDialogHandler.mIsSoundEnable;		
				
				if(EntryExitDialogHandler.mIsSoundEnable) {
					ChangeIcon("SoundButton", "main_menu/volume-ON");
				} else {
					ChangeIcon("SoundButton", "main_menu/volume-OFF");
				}

				GameObject.Find("AudioSourceBackgroundMusic").GetComponent<BackgroundMusicHandler>().PlayBackgroundMusic(0, true);				
				break;
				
			case BUTTON_FACEBOOK:
				AlertHandlerPlugin.GetInstance().OpenUrl("https://www.facebook.com/gamestudio/");
				break;
				
			case BUTTON_SHARE:
				AlertHandlerPlugin.GetInstance().shareApp();
				break;
				
			case BUTTON_SCORE:
				ScoreModuleHandler.mDialogLeaderBoard.SetActive(true);
				ScoreModuleHandler.GetInstance().showScoreScreen("Modi_Run_2019");
				break;

			// Both vote buttons behave the same: they record the choice, then fetch fresh counts
			// so GetVote can submit the vote. After a vote is stored, they only show a message.
			case BUTTON_VOTE_MODI:
				mGiveVote = true;
				mVoterId = 1;

				if(PlayerPrefs.GetInt("Vote_Prefeb", 0) == 0)
				{				
					LoadVote();

				}
				else
				{
					AlertHandlerPlugin.GetInstance().showMsg("Your vote has already been submitted.");
				}

				break;

			case BUTTON_VOTE_RAHUL:
				mGiveVote = true;
				mVoterId = 2;
				
				if(PlayerPrefs.GetInt("Vote_Prefeb", 0) == 0)
				{				
					LoadVote();
					
				}
				else
				{
					AlertHandlerPlugin.GetInstance().showMsg("Your vote has already been submitted.");
				}

				break;

		}
	}


	/// <summary>
	/// Each call creates a new loader that reports once to GetVote.
	/// </summary>
	void LoadVote()
	{
		 string find_text_url = "http://www.gamestudio.example/admin/word_search_db.php?level_no=1&game_code=voting";
		
		LoadTextFromServer textLoader = new LoadTextFromServer();		
		
		textLoader._mTextLoaderEvent += GetVote;
		textLoader.StartTextLoading(find_text_url, this);

	}


	/// <summary>
	/// Expects the counts as "first#second", for example "120#95", which shows 120 and 95. Extra
	/// fields are ignored. A reply containing "exception", fewer than two fields or a non-number
	/// hides the vote panel.
	/// </summary>
	void GetVote(string aText)
	{
		if(aText.Contains("exception"))
		{
			mVotePanel.SetActive(false);	
			return;
		}

		string[] votes = aText.Split('#');

		int modi;
		int rahul;
		if(votes.Length < 2 || !int.TryParse(votes[0], out modi) || !int.TryParse(votes[1], out rahul))
		{
			mVotePanel.SetActive(false);
			return;
		}

		GameObject.Find("VoteText_1").GetComponent<Text>().text = "" + modi;
		GameObject.Find("VoteText_2").GetComponent<Text>().text = "" + rahul;

		

		// Submits only when no vote is stored and the load was started by a vote button.
		if(PlayerPrefs.GetInt("Vote_Prefeb", 0) == 0 && mGiveVote)
		{
			SetVote(modi, rahul);
		}
		
	}


	/// <summary>
	/// Sends the chosen option's current count plus one. Example: mVoterId 2 with counts 120#95
	/// sends level_no=2 and score=96. The choice is then saved and the icons are updated without
	/// waiting for the request to finish.
	/// </summary>
	void SetVote(int aModiVote, int aRahulVote)
	{
		int vote = -1;

		if(mVoterId == 1)
		{
			vote = aModiVote;
		}
		else if(mVoterId == 2)
		{
			vote = aRahulVote;
		}
		else
		{
			return;
		}

		vote+=1;

		string url = "http://www.gamestudio.example/admin/word_search_db.php?level_no=" + mVoterId + "&game_code=voting&score=" + vote;
		WWW webpage = new WWW(url);

		if(mVoterId == 1)
		{
			ChangeIcon("VoteImage_1", "main_menu/vote/green_bar");
			ChangeIcon("VoteSignImage_1", "main_menu/vote/tick");
			ChangeIcon("VoteSignImage_2", "main_menu/vote/Not-applicable");
			
			PlayerPrefs.SetInt("Vote_Prefeb", 1);
		}
		else if(mVoterId == 2)
		{
			ChangeIcon("VoteImage_2", "main_menu/vote/green_bar");
			ChangeIcon("VoteSignImage_2", "main_menu/vote/tick");
			ChangeIcon("VoteSignImage_1", "main_menu/vote/Not-applicable");
			
			PlayerPrefs.SetInt("Vote_Prefeb", 2);		
		}

		// Reloads after one second so the displayed counts include the submitted vote.
		StartCoroutine(WaitForLoadVote());
	}


	IEnumerator WaitForLoadVote()
	{
		yield return new WaitForSeconds(1.0f);	
		// Cleared before reloading so the refresh does not submit a second vote.
		mGiveVote = false;
		LoadVote();		
	}

	/// <summary>
	/// Loads a texture from Resources and sets it as a full-size, center-pivot sprite on the first
	/// Image found in the named object or its children.
	/// </summary>
	private void ChangeIcon(string aGameObjectName, string aFileWithPath)
	{
		Texture2D tex2d = Resources.Load(aFileWithPath) as Texture2D;
		GameObject.Find(aGameObjectName).GetComponentInChildren<Image>().sprite = Sprite.Create(tex2d, new Rect(0,0,tex2d.width,tex2d.height), new Vector2(0.5f, 0.5f));
	}
}
