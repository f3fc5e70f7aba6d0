// Stand-in for the Android phone: Unity's activity, the package manager and intents, as the game calls them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static android.app.Activity currentActivity = new android.app.Activity();
	}
}

namespace android.app
{
	public class Activity
	{
		public const string PACKAGE_NAME = "com.example.modirun2019";

		public string getPackageName()
		{
			return PACKAGE_NAME;
		}

		public android.content.pm.PackageManager getPackageManager()
		{
			return new android.content.pm.PackageManager();
		}

		public void startActivity(android.content.Intent aIntent)
		{
			// Nothing is launched in this stub: a share intent is only printed and any other
			// intent is dropped.
			if (aIntent.mAction == android.content.Intent.ACTION_SEND)
			{
				Engine.Print("share: " + aIntent.mExtras[android.content.Intent.EXTRA_SUBJECT] + " | " + aIntent.mExtras[android.content.Intent.EXTRA_TEXT]);
			}
		}
	}
}

namespace android.content
{
	public class Intent
	{
		public const string ACTION_SEND = "android.intent.action.SEND";
		public const string EXTRA_TITLE = "android.intent.extra.TITLE";
		public const string EXTRA_SUBJECT = "android.intent.extra.SUBJECT";
		public const string EXTRA_TEXT = "android.intent.extra.TEXT";

		public string mAction;
		public Dictionary<string, string> mExtras = new Dictionary<string, string>();

		public Intent setAction(string aAction)
		{
			mAction = aAction;
			return this;
		}

		/// <summary>
		/// The MIME type is ignored here, unlike Android, which stores it on the intent.
		/// </summary>
		public Intent setType(string aType)
		{
			return this;
		}

		public Intent putExtra(string aName, string aValue)
		{
			mExtras[aName] = aValue;
			return this;
		}
	}
}

namespace android.content.pm
{
	public class PackageManager
	{
		public const int GET_ACTIVITIES = 1;
		public const int GET_META_DATA = 128;

		// The game and each package the host says is installed.
		public static List<string> mInstalled = new List<string> { android.app.Activity.PACKAGE_NAME };

		public PackageInfo getPackageInfo(string aPackageName, int aFlags)
		{
			if (!mInstalled.Contains(aPackageName))
			{
				throw new Exception("android.content.pm.PackageManager$NameNotFoundException: " + aPackageName);
			}
			return new PackageInfo();
		}

		public ApplicationLabel getApplicationLabel(object aApplicationInfo)
		{
			return new ApplicationLabel();
		}
	}

	public class PackageInfo
	{
		public object applicationInfo = new object();
	}

	public class ApplicationLabel
	{
		public string toString()
		{
			return "Modi Run 2019";
		}
	}
}
