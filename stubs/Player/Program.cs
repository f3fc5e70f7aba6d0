// The host's part (what Unity's player is on the phone): starts the studio's server stand-ins, loads the game's
// scenes and takes typed input, one command a line. Standard output holds what a person sees and hears.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	static void Main(string[] aArgs)
	{
		Servers.StudioServer lServer = Servers.StudioServer.Start();
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + lServer.Port);
		for (int i = 0; i + 1 < aArgs.Length; i += 2)
		{
			if (aArgs[i] == "--prefs")
			{
				PlayerPrefs.LoadFile(aArgs[i + 1]);
			}
			else if (aArgs[i] == "--installed")
			{
				android.content.pm.PackageManager.mInstalled.Add(aArgs[i + 1]);
			}
		}
		Scenes.Register();
		Application.LoadLevel("Splash_Scene");
		Engine.RunFrame();
		string lLine;
		// Time moves only on commands: each command line other than wait is followed by exactly
		// one frame, and nothing runs while input is awaited, unlike Unity's player, which keeps
		// running frames on its own.
		while (!Engine.mQuit && (lLine = Console.ReadLine()) != null)
		{
			lLine = lLine.Trim();
			if (lLine.Length == 0 || lLine.StartsWith("#"))
			{
				continue;
			}
			List<string> lWords = Regex.Matches(lLine, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToList();
			try
			{
				Run(lWords);
			}
			catch (Exception e)
			{
				Engine.PrintError(lWords[0], e);
			}
			if (lWords[0] != "wait")
			{
				Engine.RunFrame();
			}
		}
	}

	static void Run(List<string> aWords)
	{
		string lRest = string.Join(" ", aWords.Skip(2));
		switch (aWords[0])
		{
			case "wait":
				Engine.RunSeconds(double.Parse(aWords[1], CultureInfo.InvariantCulture));
				break;
			case "call":
				Call(aWords[1], aWords.Skip(2).ToArray());
				break;
			case "add":
				GameObject.Find(aWords[1]).AddComponent(GameType(aWords[2]));
				break;
			case "key":
				KeyCode lKey = (KeyCode)Enum.Parse(typeof(KeyCode), aWords[1]);
				Input.mKeys.Add(lKey);
				for (int i = aWords.Count > 2 ? (int)Math.Round(double.Parse(aWords[2], CultureInfo.InvariantCulture) / Engine.FRAME_TIME) : 0; i > 0; i--)
				{
					Engine.RunFrame();
					Input.mHeldKeys.Add(lKey);
				}
				break;
			case "tap":
			// A tap or swipe is only two touches one frame apart: Began at (240,400), then Ended
			// at (240,400) for a bare tap, (240,600) for up or (240,200) otherwise. There is no
			// Moved phase between them, as a real Unity touch would report while the finger moves.
			case "swipe":
				int lEnd = aWords.Count == 1 ? 400 : aWords[1] == "up" ? 600 : 200;
				Input.mTouches.Add(new Touch { position = new Vector2(240, 400), phase = TouchPhase.Began });
				Engine.RunFrame();
				Input.mTouches.Add(new Touch { position = new Vector2(240, lEnd), phase = TouchPhase.Ended });
				break;
			case "trigger":
				// No physics runs here. OnTriggerEnter2D goes straight to each script on Player,
				// with the BoxCollider2D of the object found by the tag as its argument, whereas
				// in Unity the physics engine sends it on overlap to both objects.
				Collider2D lCollider = GameObject.FindGameObjectWithTag(aWords[1]).GetComponent<BoxCollider2D>();
				foreach (MonoBehaviour lScript in GameObject.Find("Player").mComponents.OfType<MonoBehaviour>().ToArray())
				{
					Engine.Send(lScript, "OnTriggerEnter2D", lCollider);
				}
				break;
			case "type":
				GameObject.Find(aWords[1]).GetComponent<InputField>().text = lRest;
				break;
			case "answer":
				Answer(string.Join(" ", aWords.Skip(1)));
				break;
			case "show":
				if (aWords.Count > 1)
				{
					Show(GameObject.Find(aWords[1]), 0);
				}
				else
				{
					foreach (GameObject lObject in Engine.mObjects.Where(o => o.activeInHierarchy && o.mComponents.Any(c => c is Text || c is InputField)))
					{
						Engine.Print(Describe(lObject));
					}
				}
				break;
			default:
				Engine.Print("error: unknown command " + aWords[0]);
				break;
		}
	}

	static Type GameType(string aName)
	{
		return typeof(MainMenuHandler).Assembly.GetType(aName) ?? throw new ArgumentException("no script type " + aName);
	}

	static MonoBehaviour LiveScript(Type aType)
	{
		return Engine.mScripts.FirstOrDefault(s => aType.IsInstanceOfType(s) && !s.IsDestroyed());
	}

	// What a button's on-click, or another script, does.
	static void Call(string aTarget, string[] aArgs)
	{
		string[] lParts = aTarget.Split('.');
		Type lType = GameType(lParts[0]);
		MethodInfo lMethod = lType.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
			.First(m => m.Name == lParts[1] && m.GetParameters().Length == aArgs.Length);
		object lTarget = null;
		if (!lMethod.IsStatic)
		{
			lTarget = LiveScript(lType);
			MethodInfo lGetInstance = lType.GetMethod("GetInstance") ?? lType.GetMethod("getInstance");
			if (lTarget == null && lGetInstance != null)
			{
				lTarget = lGetInstance.Invoke(null, null);
			}
		}
		ParameterInfo[] lParams = lMethod.GetParameters();
		object[] lValues = new object[aArgs.Length];
		for (int i = 0; i < aArgs.Length; i++)
		{
			Type lParamType = lParams[i].ParameterType;
			lValues[i] = typeof(Component).IsAssignableFrom(lParamType) ? LiveScript(GameType(aArgs[i]))
				: Convert.ChangeType(aArgs[i], lParamType, CultureInfo.InvariantCulture);
		}
		object lResult = lMethod.Invoke(lTarget, lValues);
		if (lMethod.ReturnType != typeof(void))
		{
			IEnumerable lList = lResult as IEnumerable;
			Engine.Print("= " + (lList != null && !(lResult is string) ? string.Join(",", lList.Cast<object>()) : lResult));
		}
	}

	// The person presses the open phone dialog's button, or picks a country in the list.
	static void Answer(string aAnswer)
	{
		AndroidJavaProxy lDialog = com.outsource.utility.AlertDialogHandler.mOpenDialog;
		AndroidJavaProxy lList = com.outsource.utility.CoutnryListHandler.mOpenList;
		if ((aAnswer == "yes" || aAnswer == "no") && lDialog != null)
		{
			com.outsource.utility.AlertDialogHandler.mOpenDialog = null;
			lDialog.Invoke(aAnswer == "yes" ? "positiveButtonClicked" : "negativeButtonClicked", new object[0]);
		}
		else if (lList != null)
		{
			com.outsource.utility.CoutnryListHandler.mOpenList = null;
			lList.Invoke("selectedCountry", new object[] { aAnswer });
		}
		else
		{
			Engine.Print("error: no dialog is open");
		}
	}

	static void Show(GameObject aObject, int aDepth)
	{
		Engine.Print(new string(' ', aDepth * 2) + Describe(aObject));
		foreach (Transform lChild in aObject.transform.mChildren)
		{
			Show(lChild.gameObject, aDepth + 1);
		}
	}

	static string Describe(GameObject aObject)
	{
		string lLine = aObject.name + ": " + (aObject.activeInHierarchy ? "active " : "inactive ") + aObject.transform.position;
		foreach (Component lComponent in aObject.mComponents)
		{
			if (lComponent is Text)
			{
				lLine += " text \"" + ((Text)lComponent).text + "\" " + ((Text)lComponent).color;
			}
			else if (lComponent is InputField)
			{
				lLine += " input \"" + ((InputField)lComponent).text + "\"";
			}
			else if (lComponent is Image)
			{
				lLine += " image " + Describe(((Image)lComponent).sprite);
			}
			else if (lComponent is SpriteRenderer)
			{
				lLine += " sprite " + Describe(((SpriteRenderer)lComponent).sprite);
			}
			else if (lComponent is Animator)
			{
				lLine += " anim " + string.Join(",", ((Animator)lComponent).mBools.Where(b => b.Value).Select(b => b.Key));
			}
		}
		return lLine;
	}

	static string Describe(Sprite aSprite)
	{
		if (aSprite == null)
		{
			return "none";
		}
		Texture2D lTexture = aSprite.texture;
		return (lTexture.name ?? (lTexture.mPixel.HasValue ? lTexture.mPixel.Value.ToString() : "blank")) + " " + lTexture.width + "x" + lTexture.height;
	}
}
