/*
 * Drives a rate-us dialog on a canvas that is found once and kept in a static field: it decides
 * whether the dialog may appear, hides it, and reports every close through the static
 * _mRateUsEvent delegate with EDialogExit. Whether it shows depends on two PlayerPrefs keys, a
 * status flag that any star rating or feedback clears for good, and a counter bumped once per run,
 * so the dialog can come up at most on alternate runs. Low ratings and feedback open the email
 * sender of AlertHandlerPlugin, and high ratings open a URL for the app's package.
 */
using UnityEngine;

public class RateUsHandler : MonoBehaviour {

    public enum ERateUsHandler
    {
        /// <summary>
        /// Values start at 1 so the int a UI button passes to HandleRateUsDialog maps straight onto
        /// a member; passing EDialogExit in matches no case and does nothing.
        /// </summary>
        EStar1 = 1,
        EStar2,
        EStar3,
        EStar4,
        EStar5,
        EFeedack,
        ERemindMeLater,
        EDialogExit
    }

    public delegate void handleRateUsDelegates(ERateUsHandler aEventId);

    public static handleRateUsDelegates _mRateUsEvent;

    public static GameObject mRateUsHandler = null;

    private const string RATE_US_DIALOG_PREFEB = "rate_us_status";

    private const string RATE_US_SHOW_COUNTER_PREFEB = "rate_us_counter";

    public static bool mIsRateUsShown = false;

    void Start()
    {
        if (mRateUsHandler == null)
        {
            // GameObject.Find only sees active objects, so the canvas must be found here before it
            // is hidden; the static reference keeps it reachable afterwards.
            mRateUsHandler = GameObject.Find("RateUsCanvas");
        }
        mRateUsHandler.SetActive(false);
    }

    public void showRateUsDialog()
    {
        if (!CanShowRateUsDialog())
        {
            _mRateUsEvent(ERateUsHandler.EDialogExit);
            return;
        }

        mRateUsHandler.SetActive(true);
        GameObject.Find("FeedbackButton").GetComponentInChildren<UnityEngine.UI.Text>().text = "Feedback";
        GameObject.Find("RemindMeLetter").GetComponentInChildren<UnityEngine.UI.Text>().text = "Remind me letter";
        GameObject.Find("tap_Smiley_to_rate_us").GetComponentInChildren<UnityEngine.UI.Text>().text = "TAP SMILEY TO RATE US";
    }

    public static RateUsHandler GetInstance()
    {
        return mRateUsHandler.GetComponentInChildren<RateUsHandler>();
    }

    public void HandleRateUsDialog(int aEventId)
    {
        switch ((ERateUsHandler)aEventId)
        {
            case ERateUsHandler.EStar1:
            case ERateUsHandler.EStar2:
            case ERateUsHandler.EStar3:
                mRateUsHandler.SetActive(false);
                _mRateUsEvent(ERateUsHandler.EDialogExit);
                PlayerPrefs.SetInt(RATE_US_DIALOG_PREFEB, 0);

               AlertHandlerPlugin.GetInstance().sendEmail();
                break;
            case ERateUsHandler.EStar4:
            case ERateUsHandler.EStar5:
                mRateUsHandler.SetActive(false);
                _mRateUsEvent(ERateUsHandler.EDialogExit);
                PlayerPrefs.SetInt(RATE_US_DIALOG_PREFEB, 0);
                AlertHandlerPlugin.GetInstance().OpenUrl(AlertHandlerPlugin.GetInstance().GetPackageName());
                break;
            case ERateUsHandler.EFeedack:
                PlayerPrefs.SetInt(RATE_US_DIALOG_PREFEB, 0);
                _mRateUsEvent(ERateUsHandler.EDialogExit);
                mRateUsHandler.SetActive(false);
                AlertHandlerPlugin.GetInstance().sendEmail();
                break;
            // Remind-later leaves the status flag at 1, so the dialog stays eligible on a later
            // run with an even counter.
            case ERateUsHandler.ERemindMeLater:
                _mRateUsEvent(ERateUsHandler.EDialogExit);
                mRateUsHandler.SetActive(false);
                break;

        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            mRateUsHandler.SetActive(false);
            _mRateUsEvent(ERateUsHandler.EDialogExit);
        }
    }

    public bool DeactivateDialogIfActive()
    {
        if (mRateUsHandler != null)
        {
            if (mRateUsHandler.activeSelf)
            {
                mRateUsHandler.SetActive(false);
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

    public bool CanShowRateUsDialog()
    {
        bool lStatus = false;
        // Status defaults to 1 (not yet rated) and the counter to 1, so the first run fails the
        // check: counter 1 is odd, then becomes 2, and the next run sees 2 and may show the
        // dialog.
        if (PlayerPrefs.GetInt(RATE_US_DIALOG_PREFEB, 1) == 1
            &&  (PlayerPrefs.GetInt(RATE_US_SHOW_COUNTER_PREFEB,1) % 2 == 0))
        {
            lStatus = true;
        }
        else
        {
            lStatus = false;
            
        }

        // The static flag limits the counter bump to once per run, however many times this is
        // called.
        if (!mIsRateUsShown)
        {
            mIsRateUsShown = true;
            int lCounter = PlayerPrefs.GetInt(RATE_US_SHOW_COUNTER_PREFEB, 1);
            lCounter++;
            PlayerPrefs.SetInt(RATE_US_SHOW_COUNTER_PREFEB, lCounter);
        }
        return lStatus;
    }
}
