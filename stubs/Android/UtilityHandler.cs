// Small working replacement of the studio's Java plug-in (com.outsource.alerthandler.UtilityHandler):
// toasts, dialogs and addresses are printed as the phone would show them; the XML fetch and parse is real.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;

namespace com.outsource.alerthandler
{
	public class UtilityHandler
	{
		static string[] mTags = new string[0];
		static string[] mValues = new string[0];

		public static void SetInstance(object aActivity)
		{
		}

		public static string getApplicationVersion(object aActivity)
		{
			return "1";
		}

		public static string GetAppNameWhoDownloadedMyImage(object aActivity, string aPackageName)
		{
			return "com.android.vending";
		}

		// A bare package name opens its store page.
		public void OpenUrl(object aActivity, string aUrl)
		{
			Engine.Print("url: " + (aUrl.Contains(":") ? aUrl : "market://details?id=" + aUrl));
		}

		public void ShowMsg(object aActivity, string aMsg)
		{
			Engine.Print("toast: " + aMsg);
		}

		public void ShowMsg(object aActivity, string aMsg, int aTime)
		{
			ShowMsg(aActivity, aMsg);
		}

		public void ShowMsgInLoop(object aActivity, string aMsg)
		{
			ShowMsg(aActivity, aMsg);
		}

		public void ExitAppAndFinish(object aActivity)
		{
			Application.Quit();
		}

		public bool IsConnected(object aActivity)
		{
			return true;
		}

		public void showProgressBarDialog(object aActivity, string aMsg)
		{
			Engine.Print("progress: " + aMsg);
		}

		public void cancelProgressBar(object aActivity)
		{
			Engine.Print("progress: closed");
		}

		public void showAlertDialog(object aActivity, string aButton, string aTitle, string aMsg)
		{
			Engine.Print("dialog: " + aTitle + " | " + aMsg + " [" + aButton + "]");
		}

		public static void sendEmail(object aActivity)
		{
			Engine.Print("email: feedback@gamestudio.example | Feedback on Modi Run 2019 (com.example.modirun2019)");
		}

		public string[] GetshuffledArray(int aTotalElements)
		{
			System.Random lRandom = new System.Random();
			return Enumerable.Range(0, aTotalElements).OrderBy(i => lRandom.Next()).Select(i => i.ToString()).ToArray();
		}

		public void FetchXmlAndParse(string aUrl, object aActivity, AndroidJavaProxy aCallback, bool aFlag)
		{
			WWW lPage = new WWW(aUrl);
			FetchXmlAndParseFromString(lPage.error == null ? lPage.text : null, aActivity, aCallback, aFlag);
		}

		// Every element in document order, the root first: its name, and its own text trimmed.
		public void FetchXmlAndParseFromString(string aData, object aActivity, AndroidJavaProxy aCallback, bool aFlag)
		{
			try
			{
				XmlDocument lDocument = new XmlDocument();
				lDocument.LoadXml(aData);
				List<XmlElement> lElements = lDocument.SelectNodes("//*").Cast<XmlElement>().ToList();
				mTags = lElements.Select(e => e.Name).ToArray();
				mValues = lElements.Select(e => string.Concat(e.ChildNodes.OfType<XmlText>().Select(t => t.Value)).Trim()).ToArray();
			}
			catch (Exception)
			{
				aCallback.Invoke("failedToLoad", new object[0]);
				return;
			}
			aCallback.Invoke("completed", new object[0]);
		}

		public string[] getTagArray()
		{
			return mTags;
		}

		public string[] getValueArray()
		{
			return mValues;
		}

		// The plug-in's own test hooks, answered plainly.
		public static void testInterface(object aActivity, AndroidJavaProxy aCallback)
		{
		}

		public void testInterface1(object aActivity, AndroidJavaProxy aCallback)
		{
		}

		public string[] GetData1()
		{
			return new string[0];
		}

		public string[] GetArrayList()
		{
			return new string[0];
		}
	}
}
