/*
 * Runs one play session of a side-scrolling runner level. Start turns the chosen level into a
 * three-entry list of state ids, then builds clouds, the background and two scrolling scene
 * prefabs, and waits for a tap. Update reads touches to start running, jump or duck. It also polls
 * the static TriggerHandler.mCollideNo code written by collisions to count coins, switch states or
 * finish, and it replaces scene prefabs as they scroll past x≈1. SetNextScenePos counts scenes and
 * rounds and advances mStateNo; after the last state, GameOver plays an end animation and an
 * interstitial ad, and then shows the result canvas. Coin totals and tutorial progress persist in
 * PlayerPrefs, and many fields are static so other scripts can read them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GamePlayHandler : MonoBehaviour
{

	/// <summary>
	/// Ids that ButtonClicked switches on; each button must pass the matching value.
	/// </summary>
	private const int BUTTON_EXIT = 0;
	private const int BUTTON_SUBMITT = 1;
	private const int BUTTON_RESUME = 2;
	private const int BUTTON_NEXT = 3;
	private const int BUTTON_RESTART = 4;
	private const int BUTTON_GIFT = 5;

	/// <summary>
	/// Scratch copies of the two scene prefabs' positions; only x is overwritten before the vector
	/// is written back.
	/// </summary>
	private Vector3 mMovingScenePos_1;
	private Vector3 mMovingScenePos_2;
	/// <summary>
	/// Player start position, taken in Start with y forced to -0.65 and restored on every restart
	/// or next level.
	/// </summary>
	private Vector3 mPlayerPos;
	private Vector3 mFirstPos;
	/// <summary>
	/// Screen-pixel touch start and latest point; when the touch ends they are compared against
	/// mDragDistance to tell a tap from a swipe.
	/// </summary>
	private Vector3 mLastPos;
	private GameObject mTapToPlay;
	private GameObject mResumeButton;
	private GameObject mNextButton;
	private GameObject mCancelButton;
	private GameObject mSubmittButton;
	private GameObject mOverSubmitButton;
	private GameObject mBlackImage;
	private GameObject mCompleteCollider;
	private GameObject mHelpPanel;
    private GameObject mLevelUnlocked;
	/// <summary>
	/// How many times the scene sequence has wrapped within the current state; compared with
	/// mTotalRounds in SetNextScenePos.
	/// </summary>
	private int mRoundCount;
	/// <summary>
	/// Coins picked up in this run only; the running total across runs lives in PlayerPrefs.
	/// </summary>
	private int mCurrentCoins;
	/// <summary>
	/// Score sent on submit: coins plus elapsed seconds, computed when the result popup is built.
	/// </summary>
	private int mSubmitScore;
	/// <summary>
	/// Elapsed run time split into minutes and seconds, advanced by RunningTime and shown on the
	/// popup.
	/// </summary>
	private int mTimeInMinute;
	private int mSecond;
	/// <summary>
	/// mIsAnimEvent and mGameOverAnim gate the handlers hooked to the shared animation event, so
	/// each handler acts once per time it is armed.
	/// </summary>
	private bool mIsAnimEvent;
	/// <summary>
	/// False until the first tap starts running; separates "tap to start" from "tap to jump".
	/// </summary>
	private bool mIsPlaying;
	/// <summary>
	/// Held true for 0.2 s by HandleEscape so that repeated Escape presses do not start overlapping
	/// handlers.
	/// </summary>
	private bool mIsEscape;
	private bool mGameOverAnim;
	/// <summary>
	/// True for a crash and false for level completion; it selects the end sprite, the sound and
	/// the popup buttons.
	/// </summary>
	private bool mIsGameOver;
	/// <summary>
	/// Gates HandleAddClose so the popup is built once per interstitial.
	/// </summary>
	private bool mIsAdsCalled;
	private bool mIsJump;
	private Text mTimeText;
	/// <summary>
	/// The single RunningTime iterator. Stopping it and starting it again resumes the same loop, so
	/// the clock continues instead of restarting.
	/// </summary>
	private IEnumerator mStartTime;

	/// <summary>
	/// Impulse for a plain jump; the two down moves set it to 0.
	/// </summary>
	public static float mJump = 4.5f;
	/// <summary>
	/// Minimum pixel travel, on either axis, for a touch to count as a swipe.
	/// </summary>
	public static float mDragDistance = 0;
	/// <summary>
	/// Four cloud instances rebuilt by ResetClouds; some entries are destroyed for certain states.
	/// </summary>
	public static GameObject[] mCloud = new GameObject[4];
	/// <summary>
	/// The current level's three state ids, filled by InitializeLevel and indexed by mStateNo
	/// (index 2 is reused when mStateNo is 3).
	/// </summary>
	public static int[] mStatesArray = new int[3];
	private static GameObject mPlayer = null;
	private static GameObject mGameOverPassAnim = null;
	private static GameObject mChangeStateImage = null;
	private static GameObject mResumeTimer = null;
    private static GameObject mGameCanvas = null;
	/// <summary>
	/// Move that the next tap performs, taken from TriggerHandler constants; JumpPlayer resets it
	/// to 0.
	/// </summary>
	public static int mPlayerState = 0;
	/// <summary>
	/// Which down move a downward swipe picks; LONG_DOWN selects the long one and any other value
	/// the short one.
	/// </summary>
	public static int mDownState = 0;
	/// <summary>
	/// Prefab folder number (level_N) derived from the current state id by SetState.
	/// </summary>
	public static int mSelectedScene = 0;
	/// <summary>
	/// Progress through the level: 0 to 2 are its states, and 3 means the final state is being
	/// finished with CompleteCollider active.
	/// </summary>
	public static int mStateNo = 0;
	public static int mSelectedLevel = 2;
	/// <summary>
	/// True while the world scrolls; Update swaps scene prefabs only while it is set.
	/// </summary>
	public static bool mIsRun = false;
	/// <summary>
	/// Set by pausing; a restart checks it to destroy the scene prefabs of the paused run.
	/// </summary>
	public static bool mIsPause = false;
	/// <summary>
	/// Two live scene prefab instances that leapfrog each other as they scroll.
	/// </summary>
	private GameObject[] mNextScene = new GameObject[2];
	/// <summary>
	/// Number of the last loaded Scene_N prefab; it starts at 2 because InitializeScene loads
	/// Scene_1 and Scene_2.
	/// </summary>
	private int mSceneNo = 2;
	/// <summary>
	/// Rounds required per state, recomputed in SetNextScenePos.
	/// </summary>
	private int mTotalRounds = 2;
	/// <summary>
	/// When false, Update handles only Escape; pausing and game over clear it.
	/// </summary>
	private bool mUpdateEnter = true;

	private void Start ()
	{
		// Integer arithmetic: a 1080-pixel-high screen gives 1080 * 15 / 100 = 162 pixels.
		mDragDistance = Screen.height * 15 / 100; //dragDistance is 15% height of the screen
		// Maps the level chosen on the selection screen to 1–4. Any other value leaves the static
		// mSelectedLevel at its previous value, which starts at 2.
		switch (SelectLevelHandler.mCurrentLevel) {
			case SelectLevelHandler.EActiveLevel.ELevel_1:
				mSelectedLevel = 1;
				break;

			case SelectLevelHandler.EActiveLevel.ELevel_2:
				mSelectedLevel = 2;
				break;

			case SelectLevelHandler.EActiveLevel.ELevel_3:
				mSelectedLevel = 3;
				break;

			case SelectLevelHandler.EActiveLevel.ELevel_4:
				mSelectedLevel = 4;
				break;
		}

		mStateNo = 0;
		mRoundCount = 0;
		SubmitScoreHandler.mGameCode = "Modi_Run_2019";
		GameObject.Find ("Main Camera").GetComponent<TopScorerFetcher> ().RefreshScore ();
		mHelpPanel = GameObject.Find ("Help");
		mHelpPanel.SetActive (false);
		// Help status is reset to 0 on every scene load, so the swipe tutorial replays each
		// session.
		SetHelpStatus (0);
		// The timer iterator is created here, but it starts only on the first tap.
		mStartTime = RunningTime ();
        mLevelUnlocked = GameObject.Find("LevelUnlockImage");
		mBlackImage = GameObject.Find ("BlackImage");
		mChangeStateImage = GameObject.Find ("ChangeStateImage");
		mCompleteCollider = GameObject.Find ("CompleteCollider");
		mTapToPlay = GameObject.Find ("TapToStart");
		mGameOverPassAnim = GameObject.Find ("GameOverPassAnim");
		mResumeTimer = GameObject.Find("ResumePlay");
		mBlackImage.SetActive (false);
		mChangeStateImage.SetActive (false);
		mCompleteCollider.SetActive (false);
		mGameOverPassAnim.SetActive (false);
		mResumeTimer.SetActive (false);
        mLevelUnlocked.SetActive(false);
		mTimeText = GameObject.Find ("TimeText").GetComponent<Text> ();
		// mGameCanvas is static. After a scene reload its old object is destroyed and Unity's
		// overloaded == reports it as null, so the popup buttons are found and hidden again.
		if (mGameCanvas == null) {
            mGameCanvas = GameObject.Find("GameCanvas");
			mResumeButton = GameObject.Find ("ResumeButton");
			mNextButton = GameObject.Find ("NextButton");
			mCancelButton = GameObject.Find ("CancelButton");
			mSubmittButton = GameObject.Find ("SubmittButton");
			mOverSubmitButton = GameObject.Find("OverSubmittButton");
			mOverSubmitButton.SetActive (false);
			mCancelButton.SetActive (false);
            mGameCanvas.SetActive(false);
		}
        
		// Order matters: InitializeLevel must fill mStatesArray before SetState and ResetClouds
		// read it, and SetState must set mSelectedScene before InitializeScene builds prefab
		// paths.
		InitializeLevel ();
		SetState (mStateNo);
		ResetClouds (mStateNo);
		// A few level/state pairs have their own background; otherwise the name is "bg-" plus the
		// state id. For example, level 4 at state 0 has id 5, which gives "game_play/bg-5".
		// mStateNo was just set to 0, so only the first and last branches can apply here.
		if (mStateNo == 0 && mSelectedLevel == 2) {
			ChangeSprite ("BackgroundSprite", "game_play/bombay_final");
		} else if (mStateNo == 2 && mSelectedLevel == 3) {
			ChangeSprite ("BackgroundSprite", "game_play/bg-up");
		} else if (mStateNo == 2 && mSelectedLevel == 1) {
			ChangeSprite ("BackgroundSprite", "game_play/goa");
		} else {
			ChangeSprite ("BackgroundSprite", "game_play/bg-" + mStatesArray [mStateNo]);
		}
		mPlayer = GameObject.Find ("Player");
		mPlayerPos = mPlayer.transform.position;
		// Fixed height so every restart puts the player at the same spot.
		mPlayerPos.y = -0.65f;
		ChangePlayerState ("Stay");
		// The polygon collider is used only during down moves; normal running uses the box
		// collider.
		mPlayer.GetComponentInChildren<PolygonCollider2D> ().enabled = false;
		CloudMoveHandler.mIsUpdate = false;
		InitializeScene ();
		SetWelcomeImage ();
		RequestElnonorAdsFull.GetInstance().HideBannerAd();
	}

	/// <summary>
	/// Fills the three state ids for the level; for example, level 3 gives 6, 5, 1. A level outside
	/// 1–4 leaves the array unchanged.
	/// </summary>
	private void InitializeLevel ()
	{
		if (mSelectedLevel == 1) {
			mStatesArray [0] = 2;
			mStatesArray [1] = 1;
			mStatesArray [2] = 3;
		} else if (mSelectedLevel == 2) {
			mStatesArray [0] = 1;
			mStatesArray [1] = 3;
			mStatesArray [2] = 4;
		} else if (mSelectedLevel == 3) {
			mStatesArray [0] = 6;
			mStatesArray [1] = 5;
			mStatesArray [2] = 1;
		} else if (mSelectedLevel == 4) {
			mStatesArray [0] = 5;
			mStatesArray [1] = 2;
			mStatesArray [2] = 1;
		}
	}

	/// <summary>
	/// Maps a state id to a scene folder: ids 1, 4 and 5 give folder 1, id 2 gives 2, id 3 gives 3,
	/// and any other id (such as 6) gives 4.
	/// </summary>
	private void SetState (int aInd)
	{
		int stateNo = mStatesArray [aInd];
		if (stateNo == 1 || stateNo == 4 || stateNo == 5) {
			mSelectedScene = 1;
		} else if (stateNo == 2) {
			mSelectedScene = 2;
		} else if (stateNo == 3) {
			mSelectedScene = 3;
		} else {
			mSelectedScene = 4;
		}
	}

	/// <summary>
	/// Rebuilds all four clouds for a state, then removes or retints some by state id. It also
	/// toggles the dark overlay for id 5 and manages the MoveImage pair used by ids 4–6.
	/// </summary>
	private void ResetClouds (int aInd)
	{
		int stateNo = mStatesArray [aInd];
		if (stateNo == 5) 
		{
			mBlackImage.SetActive (true);
		} 
		else 
		{
			mBlackImage.SetActive (false);
		}
		for (int i = 0; i < 4; i++) {
			// Clouds from the previous state are destroyed before the new instances take their
			// slots.
			DestroyObject (mCloud [i]);
			mCloud [i] = Instantiate ((GameObject)Resources.Load ("level_prefebs/Cloud"));
			mCloud [i].name = "CloudImage_" + i;
			mCloud [i].GetComponent<CloudMoveHandler>().mResourceName = "game_play/white-cloud";
			SetCloudPos (i);
		}

		// Level 1 with state id 3 keeps only clouds 1 and 3.
		if ((mSelectedLevel == 1 && stateNo == 3)) {
			// DestroyImmediate removes the objects within this call rather than at the end of the
			// frame.
			DestroyImmediate (mCloud [0]);
			DestroyImmediate (mCloud [2]);
		}

		// For these states only clouds 1 and 3 remain. Every case except id 5 switches them to the
		// black cloud sprite, and id 6 also tints them grey.
		if ((stateNo == 1 && mSelectedLevel == 3) || (stateNo == 4) || (stateNo == 3 && mSelectedLevel == 2) || (stateNo == 5) || (stateNo == 6)) {
			DestroyImmediate (mCloud [0]);
			DestroyImmediate (mCloud [2]);
			if ((stateNo == 1 && mSelectedLevel == 3) || (stateNo == 3 && mSelectedLevel == 2) || (stateNo == 4) || (stateNo == 6)) {
				mCloud [1].GetComponent<CloudMoveHandler>().mResourceName = "game_play/black-cloud";
				mCloud [3].GetComponent<CloudMoveHandler>().mResourceName = "game_play/black-cloud";
                if (stateNo == 6) {
                    mCloud [1].GetComponent<SpriteRenderer>().color = Color.gray;
                    mCloud [3].GetComponent<SpriteRenderer>().color = Color.gray;
                }
			}

			// For ids 4–6, any existing MoveImage pair is replaced by fresh prefab instances,
			// renamed so that later Find calls locate them. Each id sets its own sprite, and id 4
			// also rescales the pair.
			if (stateNo == 4 || stateNo == 5 || stateNo == 6) {
				DestroyObject (GameObject.Find ("MoveImage_0"));
				DestroyObject (GameObject.Find ("MoveImage_1"));
				GameObject moveImage0 = Instantiate ((GameObject)Resources.Load ("level_prefebs/MoveImage_0"));
				GameObject moveImage1 = Instantiate ((GameObject)Resources.Load ("level_prefebs/MoveImage_1"));
				moveImage0.name = "MoveImage_0";
				moveImage1.name = "MoveImage_1";
				if (stateNo == 4) {
					moveImage0.GetComponent<CloudMoveHandler> ().mResourceName = "game_play/black-image";
					moveImage1.GetComponent<CloudMoveHandler> ().mResourceName = "game_play/black-image";
					moveImage0.transform.localScale = new Vector3 (0.9125f, 0.5328f, 1f);
					moveImage1.transform.localScale = new Vector3 (0.9125f, 0.5328f, 1f);
				} else if (stateNo == 5) {
					moveImage0.GetComponent<CloudMoveHandler> ().mResourceName = "game_play/mountaina-and-tress";
					moveImage1.GetComponent<CloudMoveHandler> ().mResourceName = "game_play/mountaina-and-tress";
				} else if (stateNo == 6) {
					moveImage0.GetComponent<CloudMoveHandler> ().mResourceName = "game_play/stars";
					moveImage1.GetComponent<CloudMoveHandler> ().mResourceName = "game_play/stars";
				}
			}
		}

		// All other states remove the MoveImage pair.
		if (stateNo != 4 && stateNo != 5 && stateNo != 6) {
			DestroyObject (GameObject.Find ("MoveImage_0"));
			DestroyObject (GameObject.Find ("MoveImage_1"));
		}
	}

	/// <summary>
	/// If the popup canvas is visible, Escape leaves for the selection scene. Otherwise, while
	/// input is live, it pauses: it stops the timer, freezes the player, halts scrolling and
	/// clouds, and shows the canvas with only Resume. With the canvas hidden and mUpdateEnter
	/// false, as during the end animation or the restart delay, Escape does nothing.
	/// </summary>
	private IEnumerator HandleEscape ()
	{
		mIsEscape = true;
		if (mGameCanvas.activeSelf == true) {
			Application.LoadLevel ("Selection_Scene");
		} else if (mGameCanvas.activeSelf == false && mUpdateEnter == true) {
			StopCoroutine (mStartTime);
			mIsPause = true;
			// An unfinished tutorial (status 1 or 2) is hidden and reset so it starts again after
			// resuming.
			if (GetHelpStatus () == 1 || GetHelpStatus () == 2) {
				mHelpPanel.SetActive (false);
				SetHelpStatus (0);
			}
			mPlayer.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezeAll;
			mUpdateEnter = false;
			mIsRun = false;
			CloudMoveHandler.mIsUpdate = false;
            mGameCanvas.SetActive(true);
			mCancelButton.SetActive (false);
			mSubmittButton.SetActive (false);
			mNextButton.SetActive (false);
			mResumeButton.SetActive (true);
			GameObject.Find ("TitleText").GetComponent<Text> ().text = "GAME PAUSE";
			SetScoreOnPopup ();
			GameObject.Find ("EarnedTimeText").GetComponent<Text> ().text = string.Empty;
		}
		// Keeps mIsEscape set for 0.2 s to debounce the key.
		yield return new WaitForSeconds (0.2f);
		mIsEscape = false;
	}

	/// <summary>
	/// Hides the help panel one second after the tutorial's last step.
	/// </summary>
	private IEnumerator HideHelp ()
	{
		yield return new WaitForSeconds (1f);
		mHelpPanel.SetActive (false);
	}

	/// <summary>
	/// Each frame handles, in order: Escape, the input gate, touch input, the collision code, then
	/// scene swapping.
	/// </summary>
	private void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (mIsEscape) {
				return;
			}
			StartCoroutine (HandleEscape ());
		}
		if (!mUpdateEnter) {
			return;
		}
		// Only the first touch is read; the mouse branch below only starts the run.
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch (0);
			if (touch.phase == TouchPhase.Began) {
				mFirstPos = touch.position;
				mLastPos = touch.position; //so that if it is not moved it is same as first
			} else if (touch.phase == TouchPhase.Moved) {
				mLastPos = touch.position;				
			} else if (touch.phase == TouchPhase.Ended) {
				mLastPos = touch.position;
				mIsJump = true;
				//Check if drag distance is greater than 15% of the screen height
				if (Mathf.Abs (mLastPos.x - mFirstPos.x) > mDragDistance || Mathf.Abs (mLastPos.y - mFirstPos.y) > mDragDistance) { //It's a drag
					//check if the drag is vertical or horizontal, horizontal drags are ignored
					if (Mathf.Abs (mLastPos.x - mFirstPos.x) <= Mathf.Abs (mLastPos.y - mFirstPos.y)) { //the vertical movement is not less than the horizontal movement
						// An upward swipe completes tutorial step 2; the jump itself happens in
						// the mIsPlaying block below, which every ended touch reaches.
						if (mLastPos.y > mFirstPos.y) { //If the movement was up
							if (GetHelpStatus () == 2) {
								SetHelpStatus (3);
								StartCoroutine (HideHelp ());
							}
						} else { //If the movement was down											
							// A downward swipe while running queues a down move: LONG_DOWN if a
							// trigger set mDownState to it, otherwise SHORT_DOWN. The JumpPlayer
							// call below then plays it, with the polygon collider swapped in for
							// the low pose, and the tutorial moves from step 1 to step 2.
							if (mIsPlaying && mPlayer.GetComponent<Animator> ().GetBool ("Run")) {
								mIsJump = false;
								if (mDownState == TriggerHandler.LONG_DOWN) {
									mPlayerState = TriggerHandler.LONG_DOWN;
								} else {
									mPlayerState = TriggerHandler.SHORT_DOWN;
								}
								mPlayer.GetComponentInChildren<PolygonCollider2D> ().enabled = true;
								mPlayer.GetComponent<BoxCollider2D> ().enabled = false;
								if (GetHelpStatus () == 1) {
									GameObject.Find ("HelpText").GetComponent<Text> ().text = "Tap or swipe upward to jump";
									GameObject.Find ("AnimImage").GetComponent<Animator> ().SetBool ("SwipeUp", true);
									GameObject.Find ("AnimImage").GetComponent<Animator> ().SetBool ("SwipeDown", false);
									SetHelpStatus (2);
								}
							}
						}
					} 
				} else { //It's a tap as the drag distance is less than mDragDistance
					// A tap also counts as the jump for tutorial step 2.
					if (GetHelpStatus () == 2) {
						SetHelpStatus (3);
						StartCoroutine (HideHelp ());
					}
				}
				// While playing, every ended touch calls JumpPlayer if Run or Stay is active; a
				// touch during any other animation is ignored. For example, an upward swipe with
				// mPlayerState 0 plays "Flying" with impulse 4.5.
				if (mIsPlaying) {
					if (mPlayer.GetComponent<Animator> ().GetBool ("Run") || mPlayer.GetComponent<Animator> ().GetBool ("Stay")) {
						JumpPlayer ();
					}
				} else {
					// The first ended touch starts the run: scrolling, clouds, the Run animation,
					// the timer and, if help status is 0, tutorial step 1.
					mIsRun = true;
					CloudMoveHandler.mIsUpdate = true;
					ChangePlayerState ("Run");
					mTapToPlay.SetActive (false);
					mPlayer.GetComponentInChildren<PolygonCollider2D> ().enabled = false;
					mPlayerState = 0;
					mIsPlaying = true;
					StartCoroutine (mStartTime);
					if (GetHelpStatus () == 0) {
						mHelpPanel.SetActive (true);
						GameObject.Find ("HelpText").GetComponent<Text> ().text = "Swipe downward to fall down";
						GameObject.Find ("AnimImage").GetComponent<Animator> ().SetBool ("SwipeUp", false);
						GameObject.Find ("AnimImage").GetComponent<Animator> ().SetBool ("SwipeDown", true);
						SetHelpStatus (1);
					}
				}
			}
		} else if (Input.GetMouseButton (0)) {
			mIsRun = true;
			CloudMoveHandler.mIsUpdate = true;
			ChangePlayerState ("Run");
			mTapToPlay.SetActive (false);
			mPlayer.GetComponentInChildren<PolygonCollider2D> ().enabled = false;
			mPlayerState = 0;
			mIsPlaying = true;
		}

		// mCollideNo is a one-shot code written by collisions; each branch clears it to 0 so it is
		// handled once.
		if (TriggerHandler.mCollideNo == TriggerHandler.STATE_COMPLETE) {
			TriggerHandler.mCollideNo = 0;
			// Plays the state transition, which uses the current mStateNo to pick clouds and
			// background; ignored once mStateNo reaches 3.
			if (mStateNo < 3) {
				StartCoroutine (ChangeStateEventAnim ());
			}
		} else if (TriggerHandler.mCollideNo == TriggerHandler.COMPLETE) {			
			TriggerHandler.mCollideNo = 0;
			mCompleteCollider.SetActive (false);
			// Ends the level only after the final state's rounds (mStateNo 3 or more); mIsGameOver
			// false selects the level-complete path.
			if (mStateNo >= 3) {
				StopCoroutine (mStartTime);
				ChangePlayerState ("Stay");
				mStateNo = 0;
				mPlayer.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezeAll;
				mIsGameOver = false;
				StartCoroutine (GameOver ());
			}
		} else if (TriggerHandler.mCollideNo == TriggerHandler.RIGHT) {
			// Coin pickup: the run count and the persisted total each go up by one.
			TriggerHandler.mCollideNo = 0;
			mCurrentCoins++;
			int totalCoins = GetTotalCoins ();
			totalCoins++;
			SetTotalCoins (totalCoins);
			if (BackgroundMusicHandler.mIsMusic) {
				GameObject.Find ("AudioSourceForEvents").GetComponent<AudioPlayerHandler> ().PlayOneShotAudio (0);
			}
			// Pads to two digits: 7 shows as "07", 12 as "12".
			if (mCurrentCoins.ToString ().Length > 1) {
				GameObject.Find ("ScoreText").GetComponent<Text> ().text = string.Empty + mCurrentCoins;
			} else {
				GameObject.Find ("ScoreText").GetComponent<Text> ().text = "0" + mCurrentCoins;
			}
			// Equality checks fire each unlock banner once, because the total rises by exactly one
			// per coin.
			if (totalCoins == SelectLevelHandler.SECOND_LEVEL_COINS) {
                StartCoroutine(LevelUnlocked("Second level unlocked"));
			} else if (totalCoins == SelectLevelHandler.THIRD_LEVEL_COINS) {
                StartCoroutine(LevelUnlocked("Third level unlocked"));
			} else if (totalCoins == SelectLevelHandler.FOURTH_LEVEL_COINS) {
                StartCoroutine(LevelUnlocked("Fourth level unlocked"));
			}
		} else if (TriggerHandler.mCollideNo == TriggerHandler.RUN) {
			// Returns the player to running and clears any queued move.
			TriggerHandler.mCollideNo = 0;
			ChangePlayerState ("Run");
			mPlayerState = 0;
		}
		// When one scene passes the window (0.98, 1], the other slot is replaced by the next
		// prefab, placed ahead at x 8.944.
		if (mIsRun) {
			if (mNextScene [0].transform.position.x <= 1f && mNextScene [0].transform.position.x > 0.98f) {
				StartCoroutine (SetNextScenePos (1));
			} else if (mNextScene [1].transform.position.x <= 1f && mNextScene [1].transform.position.x > 0.98f) {
				StartCoroutine (SetNextScenePos (0));
			}
		}
	}

    /// <summary>
    /// Shows the unlock banner with a sound for six seconds.
    /// </summary>
    private IEnumerator LevelUnlocked(string aText)
    {
        mLevelUnlocked.SetActive(true);
        mLevelUnlocked.GetComponentInChildren<Text>().text = aText;
        if (BackgroundMusicHandler.mIsMusic)
        {
            GameObject.Find("AudioSourceForEvents").GetComponent<AudioPlayerHandler>().PlayOneShotAudio(8);
        }
        yield return new WaitForSeconds(6);
        mLevelUnlocked.SetActive(false);
    }

	/// <summary>
	/// Crash entry point: stops the timer, bounces the player up with impulse 5 and runs GameOver
	/// as a crash.
	/// </summary>
	public void GameOverTrigger ()
	{
		mHelpPanel.SetActive (false);
		if (BackgroundMusicHandler.mIsMusic) {
			GameObject.Find ("AudioSourceForEvents").GetComponent<AudioPlayerHandler> ().PlayOneShotAudio (1);
		}
		StopCoroutine (mStartTime);
		ChangePlayerState ("Stay");
		mPlayer.GetComponent<Rigidbody2D> ().AddForce (mPlayer.transform.up * 5f, ForceMode2D.Impulse);
		mIsGameOver = true;
		StartCoroutine (GameOver ());
	}

	/// <summary>
	/// Clears three animator bools, then sets one, so Fire shows exactly one of the three
	/// creatures.
	/// </summary>
	private void ChangeDogState (string aStateName)
	{
		GameObject.Find ("Fire").GetComponent<Animator> ().SetBool ("Dog", false);
		GameObject.Find ("Fire").GetComponent<Animator> ().SetBool ("Crab", false);
		GameObject.Find ("Fire").GetComponent<Animator> ().SetBool ("LadyBird", false);
		GameObject.Find ("Fire").GetComponent<Animator> ().SetBool (aStateName, true);
	}

	/// <summary>
	/// Loads Scene_1 and Scene_2 of the current folder. The first is placed at 0.97999, just below
	/// the 0.98 lower bound of the swap window, so no swap fires at once; the second sits at 8.95.
	/// </summary>
	private void InitializeScene ()
	{
		for (int i = 0; i < 2; i++) {
			mNextScene [i] = Instantiate ((GameObject)Resources.Load ("level_prefebs/level_" + mSelectedScene + "/Scene_" + (i + 1)));

			mNextScene [i].SetActive (true);
			mNextScene [i].AddComponent<SceneMoveHandler> ();
		}

		mMovingScenePos_1 = mNextScene [0].transform.position;
		mMovingScenePos_1.x = 0.97999f;
		mNextScene [0].transform.position = mMovingScenePos_1;

		mMovingScenePos_2 = mNextScene [1].transform.position;
		mMovingScenePos_2.x = 8.95f;
		mNextScene [1].transform.position = mMovingScenePos_2;

		// Level 2 at state index 1 hides the Tree object for the opening scenes.
		if (mSelectedLevel == 2 && mStateNo == 1) {
			GameObject.Find ("Tree").SetActive (false);
		}
		// After 0.6 s, picks the creature for the opening scenes.
		StartCoroutine (changeSprite ());
	}

	/// <summary>
	/// Only the listed level/folder pairs set a creature; the others leave the Fire animator
	/// unchanged.
	/// </summary>
	private IEnumerator changeSprite ()
	{
		yield return new WaitForSeconds (0.6f);
		if (mSelectedLevel == 1) {
			if (mSelectedScene == 2) {
				ChangeDogState ("Crab");
			} else if (mSelectedScene == 3) {
				ChangeDogState ("Crab");
			}
		} else if (mSelectedLevel == 2) {
			if (mSelectedScene == 3) {
				ChangeDogState ("LadyBird");
			}
		} else if (mSelectedLevel == 4) {
			if (mSelectedScene == 2) {
				ChangeDogState ("Dog");
			}
		}
	}

	/// <summary>
	/// Sequences scenes. Folders 1 and 4 end at Scene_14 and the others at Scene_12; reaching the
	/// end counts a round and wraps back to 2 while rounds remain. Example for folder 2 with 2
	/// rounds: Scenes 3–12 are loaded, the round count becomes 1 and loading wraps to 2, then it
	/// runs to 12 again. The count then reaches 2 and the state advances.
	/// </summary>
	private IEnumerator SetNextScenePos (int aIndexNo)
	{		
		mSceneNo++;
		if (mStateNo < 4) {
			if (mSelectedScene == 1 || mSelectedScene == 4) {
				if (mSceneNo == 14) {
					mRoundCount++;
					if (mRoundCount != mTotalRounds) {
						mSceneNo = 2;
					}
				}
			} else if (mSelectedScene != 1 && mSelectedScene != 4) {
				if (mSceneNo == 12) {
					mRoundCount++;
					if (mRoundCount != mTotalRounds) {
						mSceneNo = 2;
					}
				}
			}
		}


		// Frees the instance leaving the screen before its slot is reused.
		if (mNextScene [aIndexNo]!=null) {
			Destroy (mNextScene [aIndexNo]);
		}
		// For example, folder 3 and scene 7 load "level_prefebs/level_3/Scene_7".
		mNextScene [aIndexNo] = Instantiate ((GameObject)Resources.Load ("level_prefebs/level_" + mSelectedScene + "/Scene_" + mSceneNo));
		if (aIndexNo == 0) {
			mMovingScenePos_1 = mNextScene [0].transform.position;
			mMovingScenePos_1.x = 8.944f;
			mNextScene [0].transform.position = mMovingScenePos_1;
		} else if (aIndexNo == 1) {
			mMovingScenePos_2 = mNextScene [1].transform.position;
			mMovingScenePos_2.x = 8.944f;
			mNextScene [1].transform.position = mMovingScenePos_2;
		}
		mNextScene [aIndexNo].AddComponent<SceneMoveHandler> ();
		// Some scenes switch the Cutter obstacle's sprite.
		if (mSelectedLevel == 3) {
			if (mStateNo == 1) {
				if (mSceneNo == 4 || mSceneNo == 7) {
					GameObject.Find ("Cutter").GetComponent<MoveCutter> ().mResourceName = "game_play/iceball";							
				}
			}
		} else if (mSelectedLevel == 4) {
			if (mStateNo == 0) {
				if (mSceneNo == 4 || mSceneNo == 7) {
					GameObject.Find ("Cutter").GetComponent<MoveCutter> ().mResourceName = "game_play/iceball";							
				}
			}
		}
		if (mSelectedLevel == 2 && mStateNo == 1) {
			if (mSceneNo == 2 || mSceneNo == 3 || mSceneNo == 5 || mSceneNo == 7 || mSceneNo == 10 || mSceneNo == 11) {
				GameObject.Find ("Tree").SetActive (false);
			}
		}
		// For levels 1–3, while the coin total is below the constant that unlocks the next level,
		// state index 2 gets 50 rounds and the other states 2; otherwise mTotalRounds keeps its
		// last value. The wrap check above has already used the previous value.
		int totalCoins = GetTotalCoins ();
		if (mSelectedLevel == 1) {
			if (totalCoins >= 0 && totalCoins < SelectLevelHandler.SECOND_LEVEL_COINS) {
				if (mStateNo == 2) {
					mTotalRounds = 50;
				} else {
					mTotalRounds = 2;
				}
			}
		} else if (mSelectedLevel == 2) {
			if (SelectLevelHandler.SECOND_LEVEL_COINS >= 0 && totalCoins < SelectLevelHandler.THIRD_LEVEL_COINS) {
				if (mStateNo == 2) {
					mTotalRounds = 50;
				} else {
					mTotalRounds = 2;
				}
			}
		} else if (mSelectedLevel == 3) {
			if (SelectLevelHandler.THIRD_LEVEL_COINS >= 0 && totalCoins < SelectLevelHandler.FOURTH_LEVEL_COINS) {
				if (mStateNo == 2) {
					mTotalRounds = 50;
				} else {
					mTotalRounds = 2;
				}
			}
		}

		// After the last scene of the final round, shows the finished state's landmark and
		// advances mStateNo. At 3 it reuses folder index 2 and enables CompleteCollider so that
		// the COMPLETE trigger ends the level. mSceneNo 0 makes the next load Scene_1 of the new
		// folder.
		if (mRoundCount == mTotalRounds) {
			if ((mSelectedScene == 1 || mSelectedScene == 4) && mSceneNo == 14 || (mSelectedScene != 1 && mSelectedScene != 4) && mSceneNo == 12) {
				SetStateImage ();
				mStateNo++;
				if (mStateNo < 4) {
					int stateIndex = mStateNo;
					if (mStateNo == 3) {
						stateIndex = 2;
						mCompleteCollider.SetActive (true);
					}
					SetState (stateIndex);
				}
				mRoundCount = 0;
				mSceneNo = 0;
			}
		}
		// After 0.2 s, sets the Fire creature for particular scene numbers.
		yield return new WaitForSeconds (0.2f);
		if (mSelectedLevel == 1) {
			if (mSelectedScene == 2) {
				if (mSceneNo == 2 || mSceneNo == 5 || mSceneNo == 11) {
					ChangeDogState ("Crab");
				}
			} else if (mSelectedScene == 3) {
				if (mSceneNo == 2 || mSceneNo == 7 || mSceneNo == 11) {
					ChangeDogState ("Crab");
				}
			}
		} else if (mSelectedLevel == 2) {
			if (mSelectedScene == 3) {
				if (mSceneNo == 2 || mSceneNo == 7 || mSceneNo == 11) {
					ChangeDogState ("LadyBird");
				}
			}
		} else if (mSelectedLevel == 4) {
			if (mSceneNo == 2 || mSceneNo == 5 || mSceneNo == 11) {
				if (mSelectedScene == 2) {
					ChangeDogState ("Dog");
				}
			}
		}
	}

	/// <summary>
	/// Covers the switch with mChangeStateImage for about 1.5 s while it changes music, clouds,
	/// welcome text, the progress circle and the background.
	/// </summary>
	private IEnumerator ChangeStateEventAnim ()
	{
		mChangeStateImage.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		ChangeStateSound ();
		ResetClouds (mStateNo);
		SetWelcomeImage ();
		// For example, mStateNo 1 turns "CircleImage_2" green.
		ChangeImage ("CircleImage_" + (mStateNo + 1), "game_play/green-circle");
		if (mStateNo == 2 && mSelectedLevel == 3) {
			ChangeSprite ("BackgroundSprite", "game_play/bg-up");
		} else if (mStateNo == 2 && mSelectedLevel == 1) {
			ChangeSprite ("BackgroundSprite", "game_play/goa");
		} else {
			ChangeSprite ("BackgroundSprite", "game_play/bg-" + mStatesArray [mStateNo]);
		}
		yield return new WaitForSeconds (1f);

		mChangeStateImage.SetActive (false);
	}

	/// <summary>
	/// mPlayerState selects the animation and sound. Only the plain jump and the two down moves set
	/// mJump; the other branches apply whatever value it holds.
	/// </summary>
	private void JumpPlayer ()
	{
		if (mPlayerState == TriggerHandler.MIN_SHORT_JUMP) {
			ChangePlayerState ("MinShortJump");
			if (BackgroundMusicHandler.mIsMusic) {
				GameObject.Find ("AudioSourceForEvents").GetComponent<AudioPlayerHandler> ().PlayOneShotAudio (5);
			}
		} else if (mPlayerState == TriggerHandler.SHORT_JUMP) {
			ChangePlayerState ("ShortJump");
			if (BackgroundMusicHandler.mIsMusic) {
				GameObject.Find ("AudioSourceForEvents").GetComponent<AudioPlayerHandler> ().PlayOneShotAudio (5);
			}
		} else if (mPlayerState == TriggerHandler.LONG_JUMP) {
			ChangePlayerState ("LongJump");
			if (BackgroundMusicHandler.mIsMusic) {
				GameObject.Find ("AudioSourceForEvents").GetComponent<AudioPlayerHandler> ().PlayOneShotAudio (6);
			}
		} else if (mPlayerState == TriggerHandler.FLYING_JUMP) {
			ChangePlayerState ("FlyingJump");
			if (BackgroundMusicHandler.mIsMusic) {
				GameObject.Find ("AudioSourceForEvents").GetComponent<AudioPlayerHandler> ().PlayOneShotAudio (7);
			}
		} else if (mPlayerState == TriggerHandler.SHORT_DOWN) {
			mJump = 0;
			ChangePlayerState ("ShortDown");
			if (BackgroundMusicHandler.mIsMusic) {
				GameObject.Find ("AudioSourceForEvents").GetComponent<AudioPlayerHandler> ().PlayOneShotAudio (4);
			}
		} else if (mPlayerState == TriggerHandler.LONG_DOWN) {
			mJump = 0;
			ChangePlayerState ("LongDown");
			if (BackgroundMusicHandler.mIsMusic) {
				GameObject.Find ("AudioSourceForEvents").GetComponent<AudioPlayerHandler> ().PlayOneShotAudio (4);
			}
		} else {
			mJump = 4.5f;
			ChangePlayerState ("Flying");
			if (BackgroundMusicHandler.mIsMusic) {
				GameObject.Find ("AudioSourceForEvents").GetComponent<AudioPlayerHandler> ().PlayOneShotAudio (9);
			}
		}
		// Applies the impulse along the player's up vector, then clears the queued move so the
		// next tap is a plain jump unless a trigger sets another.
		mPlayer.GetComponent<Rigidbody2D> ().AddForce (mPlayer.transform.up * mJump, ForceMode2D.Impulse);
		mPlayerState = 0;
		mDownState = 0;
		mIsAnimEvent = true;
		// Hooks HandleJumpEvent to the static animation event; mIsAnimEvent limits it to one
		// reaction per jump.
		AnimationEventHandler._JumpAnimationEvent += new AnimationEventHandler.AnimationOverEventDelegate (HandleJumpEvent);
	}

	/// <summary>
	/// When the jump animation reports its end, restores the box collider and the Run animation.
	/// </summary>
	private void HandleJumpEvent ()
	{
		if (mIsAnimEvent) {
			mIsAnimEvent = false;
			mPlayer.GetComponent<BoxCollider2D> ().enabled = true;
			mPlayer.GetComponentInChildren<PolygonCollider2D> ().enabled = false;
			ChangePlayerState ("Run");
		}
	}

	/// <summary>
	/// Clears all nine movement bools before setting one, so exactly one is true.
	/// </summary>
	private void ChangePlayerState (string aStateName)
	{
		mPlayer.GetComponent<Animator> ().SetBool ("Stay", false);
		mPlayer.GetComponent<Animator> ().SetBool ("ShortDown", false);
		mPlayer.GetComponent<Animator> ().SetBool ("LongDown", false);
		mPlayer.GetComponent<Animator> ().SetBool ("Run", false);
		mPlayer.GetComponent<Animator> ().SetBool ("Flying", false);
		mPlayer.GetComponent<Animator> ().SetBool ("LongJump", false);
		mPlayer.GetComponent<Animator> ().SetBool ("ShortJump", false);
		mPlayer.GetComponent<Animator> ().SetBool ("MinShortJump", false);
		mPlayer.GetComponent<Animator> ().SetBool ("FlyingJump", false);
		mPlayer.GetComponent<Animator> ().SetBool (aStateName, true);
	}

	/// <summary>
	/// Stops input and scrolling at once, disables both colliders after 0.25 s and shows the end
	/// animation after another 1.3 s. The popup waits for the animation event.
	/// </summary>
	private IEnumerator GameOver ()
	{
		mIsRun = false;
		mIsPlaying = false;
		mUpdateEnter = false;
		CloudMoveHandler.mIsUpdate = false;
		yield return new WaitForSeconds (0.25f);
		mPlayer.GetComponent<BoxCollider2D> ().enabled = false;
		mPlayer.GetComponentInChildren<PolygonCollider2D> ().enabled = false;
		yield return new WaitForSeconds (1.30f);
		mGameOverPassAnim.SetActive (true);
		if (mIsGameOver) {
			if (BackgroundMusicHandler.mIsMusic) {
				GameObject.Find ("AudioSourceForEvents").GetComponent<AudioPlayerHandler> ().PlayOneShotAudio (3);
			}
			ChangeSprite ("GameOverPassImage", "dialogs/game_over");
		} else {
			if (BackgroundMusicHandler.mIsMusic) {
				GameObject.Find ("AudioSourceForEvents").GetComponent<AudioPlayerHandler> ().PlayOneShotAudio (2);
			}
			ChangeSprite ("GameOverPassImage", "dialogs/level-complete");
		}
		mGameOverAnim = true;
		AnimationEventHandler._JumpAnimationEvent += new AnimationEventHandler.AnimationOverEventDelegate (HandleGamePopup);
	}

	/// <summary>
	/// Hides the end animation, shows an interstitial ad and defers the popup to the ad-closed
	/// callback.
	/// </summary>
	private void HandleGamePopup ()
	{
		if (mGameOverAnim) {
			mGameOverAnim = false;
			mGameOverPassAnim.SetActive (false);
			mIsAdsCalled = true;
			RequestElnonorAdsFull._mClosedAd += new RequestElnonorAdsFull.AdClosedDelegate (HandleAddClose);
			RequestElnonorAdsFull.GetInstance().ShowInterstitial();
		}
	}

	/// <summary>
	/// Builds the result popup. Score example: 15 coins at 2:05 gives 15 + 2 * 60 + 5 = 140.
	/// </summary>
	private void HandleAddClose ()
	{
		if (mIsAdsCalled) {
			mIsAdsCalled = false;
            mGameCanvas.SetActive(true);
			mResumeButton.SetActive (false);
			mPlayer.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezeAll;
			mPlayer.GetComponent<BoxCollider2D> ().enabled = true;
			mPlayer.GetComponentInChildren<PolygonCollider2D> ().enabled = false;
			Destroy (mNextScene [0]);
			Destroy (mNextScene [1]);
			GameObject.Find ("EarnedTimeText").GetComponent<Text> ().text = "Earned Time: " + mTimeInMinute.ToString ("00") + ":" + mSecond.ToString ("00");
			// A crash resets the clock and the on-screen coins and shows the over-submit button. A
			// completion keeps time and coins, offers Submit, Cancel and Next, and sets progress
			// circles 2 and 3 back to red.
			if (mIsGameOver) {
				if (GetHelpStatus () == 1 || GetHelpStatus () == 2) {
					mHelpPanel.SetActive (false);
					SetHelpStatus (0);
				}
				mSubmitScore = mCurrentCoins + mTimeInMinute * 60 + mSecond;
				mSubmittButton.SetActive (false);
				mOverSubmitButton.SetActive (true);
				mNextButton.SetActive (false);
				mCancelButton.SetActive (false);
				GameObject.Find ("ScoreText").GetComponent<Text> ().text = "00";
				GameObject.Find ("TitleText").GetComponent<Text> ().text = "GAME OVER";
				mTimeInMinute = 0;
				mSecond = 0;
			} else {
				mRoundCount = 0;
				mSubmitScore = mCurrentCoins + mTimeInMinute * 60 + mSecond;
				mSubmittButton.SetActive (true);
				mCancelButton.SetActive (true);
				mNextButton.SetActive (true);
				ChangeImage ("CircleImage_" + 2, "game_play/red-circle");
				ChangeImage ("CircleImage_" + 3, "game_play/red-circle");
				GameObject.Find ("TitleText").GetComponent<Text> ().text = "LEVEL COMPLETE";
			}
			SetScoreOnPopup ();
		}
	}

	/// <summary>
	/// Pads single-digit values with a leading 0; the total is read from PlayerPrefs.
	/// </summary>
	private void SetScoreOnPopup ()
	{
		if (mCurrentCoins.ToString ().Length > 1) {
			GameObject.Find ("CurrentScoreText").GetComponent<Text> ().text = "Current Coins: " + mCurrentCoins;
		} else {
			GameObject.Find ("CurrentScoreText").GetComponent<Text> ().text = "Current Coins: 0" + mCurrentCoins;
		}
		if (GetTotalCoins ().ToString ().Length > 1) {
			GameObject.Find ("TotalScoreText").GetComponent<Text> ().text = "Total Coins: " + GetTotalCoins ();
		} else {
			GameObject.Find ("TotalScoreText").GetComponent<Text> ().text = "Total Coins: 0" + GetTotalCoins ();
		}
	}

	public void ButtonClicked (int aButtonId)
	{
		if (BackgroundMusicHandler.mIsMusic) {
			GameObject.Find ("OneShotAudioPlayer").GetComponent<OneShotAudioPlayer> ().PlayOneShot (0);
		}
		switch (aButtonId) {
			case BUTTON_RESTART:
				// After a pause the old scene prefabs still exist, so they are destroyed here; the
				// game-over path has already destroyed them in HandleAddClose.
				if (mIsPause) {
					Destroy (mNextScene [0]);
					Destroy (mNextScene [1]);
					mIsPause = false;
				}
				GameObject.Find ("ScoreText").GetComponent<Text> ().text = "00";
				mTimeText.text = "00 : 00";
				mTimeInMinute = 0;
				mSecond = 0;
				StartCoroutine (HandleNextOrRestart ());
				mCurrentCoins = 0;
				break;

			case BUTTON_NEXT:
				// Moves to a higher level only when the total lies in the range that unlocks one
				// above the current level. Example: a total between THIRD and FOURTH on level 2
				// gives 3, while level 3 stays 3. At or above FOURTH it always increments, clamped
				// to 4.
				int totalCoins = GetTotalCoins ();
				if (totalCoins >= SelectLevelHandler.SECOND_LEVEL_COINS && totalCoins < SelectLevelHandler.THIRD_LEVEL_COINS && mSelectedLevel < 2) {
					mSelectedLevel++;
				} else if (totalCoins >= SelectLevelHandler.THIRD_LEVEL_COINS && totalCoins < SelectLevelHandler.FOURTH_LEVEL_COINS && mSelectedLevel < 3) {
					mSelectedLevel++;
				} else if (totalCoins >= SelectLevelHandler.FOURTH_LEVEL_COINS) {
					mSelectedLevel++;
				}
				if (mSelectedLevel > 4) {
					mSelectedLevel = 4;
				}

				// Next resets state and rounds but keeps this run's coins and time.
				mStateNo = mRoundCount = 0;
				StartCoroutine (HandleNextOrRestart ());
				break;

			case BUTTON_RESUME:
				StartCoroutine (HandleResume ());
				break;

			case BUTTON_SUBMITT:
				SubmitScoreHandler.mGameCode = "Modi_Run_2019";
				SubmitScoreHandler.getInstance ().GetComponent<SubmitScoreHandler> ().showSubmitScoreDialog (mSubmitScore);
				break;

			case BUTTON_EXIT:
				RequestElnonorAdsFull.GetInstance().ShowBannerAds(false);
				Application.LoadLevel ("Selection_Scene");
				break;

			case BUTTON_GIFT:
				RequestElnonorAdsFull.GetInstance ().ShowMobvistaWallApp ();
				break;
		}
	}

	/// <summary>
	/// Rebuilds the level as Start does, puts the player back at the start and frees y movement,
	/// and sets mSceneNo to 2 to match InitializeScene. After 0.35 s it hides the canvas and
	/// re-enables input with mIsPlaying false, so the next tap starts the run.
	/// </summary>
	private IEnumerator HandleNextOrRestart ()
	{
		InitializeLevel ();
		SetState (mStateNo);
		ResetClouds (mStateNo);
		if (mStateNo == 0 && mSelectedLevel == 2) {
			ChangeSprite ("BackgroundSprite", "game_play/bombay_final");
		} else if (mStateNo == 2 && mSelectedLevel == 3) {
			ChangeSprite ("BackgroundSprite", "game_play/bg-up");
		} else if (mStateNo == 2 && mSelectedLevel == 1) {
			ChangeSprite ("BackgroundSprite", "game_play/goa");
		} else {
			ChangeSprite ("BackgroundSprite", "game_play/bg-" + mStatesArray [mStateNo]);
		}
		InitializeScene ();
		// The welcome banner is refreshed only when mRoundCount is 0.
		if (mRoundCount == 0) {
			SetWelcomeImage ();
		}
		mPlayer.transform.position = mPlayerPos;
		CloudMoveHandler.mIsUpdate = false;
		mPlayer.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
		mSceneNo = 2;
		ChangePlayerState ("Stay");
		mTapToPlay.SetActive (true);

		RequestElnonorAdsFull.GetInstance().HideBannerAd();
		mPlayerState = 0;
		yield return new WaitForSeconds (0.35f);
		mOverSubmitButton.SetActive (false);
        mGameCanvas.SetActive(false);
		mIsPlaying = false;
		mUpdateEnter = true;
	}

	/// <summary>
	/// Track 0 plays for states 0 and 2 and track 1 for state 1; other values change nothing.
	/// </summary>
	private void ChangeStateSound ()
	{
		if (BackgroundMusicHandler.mIsMusic) {
			if (mStateNo == 0 || mStateNo == 2) {
				GameObject.Find ("AudioSourceBackgroundMusic").GetComponent<BackgroundMusicHandler> ().PlayBackgroundMusic (0, true);
			} else if (mStateNo == 1) {
				GameObject.Find ("AudioSourceBackgroundMusic").GetComponent<BackgroundMusicHandler> ().PlayBackgroundMusic (1, true);
			}
		}
	}

	/// <summary>
	/// If the run had started (tap prompt hidden), it counts 3, 2, 1 and "GO!" first. It then frees
	/// y movement, re-enables input and restarts scrolling and the timer only if mIsPlaying.
	/// </summary>
	private IEnumerator HandleResume ()
	{
		mResumeButton.SetActive (false);
        mGameCanvas.SetActive(false);
		RequestElnonorAdsFull.GetInstance().HideBannerAd();
		ChangePlayerState ("Stay");
		ChangeSprite ("Player", "game_play/player_run/MODI-6");

		if (!mTapToPlay.activeSelf) {
			mResumeTimer.SetActive (true);
			int count = 3;
			// Shows 3, 2 and 1 for one second each.
			while (count != 0) {
				mResumeTimer.GetComponentInChildren<Text> ().text = string.Empty + count;
				count--;
				yield return new WaitForSeconds (1);
			}

			mResumeTimer.GetComponentInChildren<Text> ().text = "GO!";
			yield return new WaitForSeconds (0.9f);
			mResumeTimer.SetActive (false);
		}

		mPlayer.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
		yield return new WaitForSeconds (0.25f);
		mUpdateEnter = true;
		mIsPause = false;
		if (mIsPlaying) {
			mIsRun = true;
			CloudMoveHandler.mIsUpdate = true;
			ChangePlayerState ("Run");
			StartCoroutine (mStartTime);
		} else {
			mIsRun = false;
			CloudMoveHandler.mIsUpdate = false;
		}

		if (GetHelpStatus () == 0) {
			mHelpPanel.SetActive (true);
			GameObject.Find ("HelpText").GetComponent<Text> ().text = "Swipe downward to fall down";
			GameObject.Find ("AnimImage").GetComponent<Animator> ().SetBool ("SwipeUp", false);
			GameObject.Find ("AnimImage").GetComponent<Animator> ().SetBool ("SwipeDown", true);
			SetHelpStatus (1);
		}

	}

	/// <summary>
	/// Ticks once per second indefinitely. It increments before its first wait, so "00 : 01"
	/// appears as soon as it starts. Example: 0:59 becomes 1:00, shown as "01 : 00".
	/// </summary>
	private IEnumerator RunningTime ()
	{
		while (true) {
			mSecond++;
			if (mSecond == 60) {
				mSecond = 0;
				mTimeInMinute ++;
			}
			mTimeText.text = mTimeInMinute.ToString ("00") + " : " + mSecond.ToString ("00");		
			yield return new WaitForSeconds (1f);
		}
	}

	/// <summary>
	/// Called before mStateNo++, so it picks the landmark for the state just finished.
	/// </summary>
	private void SetStateImage ()
	{
		string fileName = string.Empty;

		if (mSelectedLevel == 1) {
			if (mStateNo == 0) {
				fileName = "";
			} else if (mStateNo == 1) {
				fileName = "";
			} else if (mStateNo == 2) {
				fileName = "";
			}
		} else if (mSelectedLevel == 2) {
			if (mStateNo == 0) {
				fileName = "gate-way-of-India";
			} else if (mStateNo == 1) {
				fileName = "hawa-mahal";
			} else if (mStateNo == 1) {
				fileName = "";
			}
		} else if (mSelectedLevel == 3) {
			if (mStateNo == 0) {
				fileName = "";
			} else if (mStateNo == 1) {
				fileName = "";
			} else if (mStateNo == 2) {
				fileName = "tajmahal";
			}
		} else if (mSelectedLevel == 4) {
			if (mStateNo == 0) {
				fileName = "Shiva-Temple";
			} else if (mStateNo == 1) {
				fileName = "";
			} else if (mStateNo == 2) {
				fileName = "red-fort";
			}
		}
		ChangeSprite ("StateComplete", "game_play/places/" + fileName);
	}

	/// <summary>
	/// Sets the welcome picture, text and color for the level and state, after resetting flipX and
	/// the color to white. Levels other than 1–3 use the final branch.
	/// </summary>
	private void SetWelcomeImage ()
	{
		GameObject.Find ("WelcomeImage").GetComponent<SpriteRenderer> ().flipX = false;
		string fileName = string.Empty;
		string welcomeText = string.Empty;
		GameObject.Find ("WelcomeText").GetComponent<Text> ().color = Color.white;
		if (mSelectedLevel == 1) {
			if (mStateNo == 0) {
				fileName = "kerla-dancer-images";
				welcomeText = "Welcome to Kerala ";
			} else if (mStateNo == 1) {
				fileName = "it-computer";
				welcomeText = "Welcome to Karnataka";
			} else if (mStateNo == 2) {
				fileName = "";
				welcomeText = "Welcome to Goa";
				GameObject.Find ("WelcomeText").GetComponent<Text> ().color = Color.blue;
			}
		} else if (mSelectedLevel == 2) {
			if (mStateNo == 0) {
				fileName = "amitabh-bachan";
				welcomeText = "Welcome to Mumbai";
			} else if (mStateNo == 1) {
				fileName = "";
				welcomeText = "Welcome to Rajasthan ";
				GameObject.Find ("WelcomeText").GetComponent<Text> ().color = Color.blue;
			} else if (mStateNo == 2) {
				fileName = "shivraj-singh-chauhan";
				welcomeText = "Welcome to Madhya Pradesh  ";
				GameObject.Find ("WelcomeText").GetComponent<Text> ().color = Color.blue;
				GameObject.Find ("WelcomeImage").GetComponent<SpriteRenderer> ().flipX = true;
			}
		} else if (mSelectedLevel == 3) {
			if (mStateNo == 0) {
				fileName = "sidhu";
				welcomeText = "Welcome to Punjab";
				GameObject.Find ("WelcomeText").GetComponent<Text> ().color = Color.red;
			} else if (mStateNo == 1) {
				fileName = "kashmiri-people";
				welcomeText = "Welcome to Kashmir";
				GameObject.Find ("WelcomeImage").GetComponent<SpriteRenderer> ().flipX = true;
				GameObject.Find ("WelcomeText").GetComponent<Text> ().color = Color.blue;
			} else if (mStateNo == 2) {
				fileName = "yogi";
				welcomeText = "Welcome to Uttar Pradesh";
				GameObject.Find ("WelcomeText").GetComponent<Text> ().color = Color.blue;
			}
		} else {
			if (mStateNo == 0) {
				fileName = "";
				welcomeText = "Welcome to Uttarakhand";
				GameObject.Find ("WelcomeText").GetComponent<Text> ().color = Color.blue;
			} else if (mStateNo == 1) {
				fileName = "taau";
				welcomeText = "Welcome to Haryana";
			} else if (mStateNo == 2) {
				fileName = "";
				welcomeText = "Welcome to Delhi";
				GameObject.Find ("WelcomeText").GetComponent<Text> ().color = Color.red;
			}
		}
		ChangeSprite ("WelcomeImage", "game_play/places/" + fileName);
		GameObject.Find ("WelcomeText").GetComponent<Text> ().text = welcomeText;
	}

	/// <summary>
	/// Fixed position and scale per cloud index, with a random speed in [0.00109, 0.0012]; the
	/// position is also stored in the cloud's mObjectPos.
	/// </summary>
	private void SetCloudPos (int aCloudInd)
	{
		float speed = Random.Range (0.00109f, 0.0012f);
		Vector3 cloudPos = new Vector3 (3.24f, 0, 1);
		if (aCloudInd + 1 == 1) {
			cloudPos.x = 3.24f;
			cloudPos.y = 0.035f;
			mCloud [aCloudInd].transform.localScale = new Vector3 (0.5214f, 0.5214f, 0.5214f);
		} else if (aCloudInd + 1 == 2) {
			cloudPos.x = 4f;
			cloudPos.y = 1.064f;
			mCloud [aCloudInd].transform.localScale = new Vector3 (0.9f, 0.9f, 0.9f);
		} else if (aCloudInd + 1 == 3) {
			cloudPos.x = 6f;
			cloudPos.y = -0.249f;
			mCloud [aCloudInd].transform.localScale = new Vector3 (0.6667f, 0.6667f, 0.6667f);
		} else {
			cloudPos.x = 7f;
			cloudPos.y = 0.838f;
			mCloud [aCloudInd].transform.localScale = new Vector3 (0.92f, 0.5996745f, 0.92f);
		}
		mCloud [aCloudInd].GetComponent<CloudMoveHandler> ().mMoveSpeed = speed;
		mCloud [aCloudInd].transform.position = cloudPos;
		mCloud [aCloudInd].GetComponent<CloudMoveHandler> ().mObjectPos = cloudPos;
	}

	/// <summary>
	/// Wraps the loaded texture in a sprite covering all of it with a centered pivot and assigns it
	/// to the first Image found in the object's children.
	/// </summary>
	private void ChangeImage (string aGameObjectName, string aFileWithPath)
	{
		Texture2D texture = Resources.Load (aFileWithPath) as Texture2D;
		GameObject.Find (aGameObjectName).GetComponentInChildren<Image> ().sprite = Sprite.Create (texture, new Rect (0, 0, texture.width, texture.height), new Vector2 (0.5f, 0.5f));		
	}

	//ResourceName does not have extension.
	private void ChangeSprite (string aGameObjName, string aResourceName)
	{
		// Loads the asset as a Sprite and assigns it to the named object's SpriteRenderer.
		Sprite sprite = (Sprite)Resources.Load (aResourceName, typeof(Sprite));
		GameObject.Find (aGameObjName).GetComponent<SpriteRenderer> ().sprite = sprite;
	}

	/// <summary>
	/// The persistent coin total is stored under the key "BestScores"; GetTotalCoins returns 0
	/// before anything is saved.
	/// </summary>
	public static void SetTotalCoins (int aScores)
	{
		PlayerPrefs.SetInt ("BestScores", aScores);
	}

	public static int GetTotalCoins ()
	{
		return PlayerPrefs.GetInt ("BestScores", 0);
	}

	/// <summary>
	/// Tutorial progress: 0 not started, 1 showing the down-swipe hint, 2 showing the jump hint, 3
	/// done.
	/// </summary>
	private void SetHelpStatus (int aStatus)
	{
		PlayerPrefs.SetInt ("HelpStatus", aStatus);
	}

	private int GetHelpStatus ()
	{
		return PlayerPrefs.GetInt ("HelpStatus", 0);
	}
}
