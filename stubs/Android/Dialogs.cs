// Stand-in for the studio's Java dialogs (com.outsource.utility): the phone's alert dialog and country list.
// They print what they show; the host's `answer` command presses a button or picks a country.
using UnityEngine;

namespace com.outsource.utility
{
	public class AlertDialogHandler
	{
		public static AndroidJavaProxy mOpenDialog;

		public void showAlertDialogOneButton(object aActivity, AndroidJavaProxy aCallback, string aButton, string aTitle, string aText)
		{
			mOpenDialog = aCallback;
			Engine.Print("dialog: " + aTitle + " | " + aText + " [" + aButton + "]");
		}

		public void showAlertDialogTwoButton(object aActivity, AndroidJavaProxy aCallback, string aPositive, string aNegative, string aTitle, string aText)
		{
			mOpenDialog = aCallback;
			Engine.Print("dialog: " + aTitle + " | " + aText + " [" + aPositive + "] [" + aNegative + "]");
		}
	}

	public class CoutnryListHandler
	{
		public static AndroidJavaProxy mOpenList;

		public void showCountryListDialog(object aActivity, AndroidJavaProxy aCallback)
		{
			mOpenList = aCallback;
			Engine.Print("countries:");
		}
	}
}
