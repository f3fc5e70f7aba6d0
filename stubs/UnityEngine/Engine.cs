// Stand-in for the Unity engine's player loop: scenes, the frame loop, coroutines and the host's output.
// Driven by the host (stubs/Player) and by in-process tests alike.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Player")]
[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine
{
	public static class Engine
	{
		public const double FRAME_TIME = 0.02;

		// The host's scene list: what each scene holds, built when it loads.
		public static Dictionary<string, Action> mScenes = new Dictionary<string, Action>();
		public static TextWriter mOutput = Console.Out;
		public static bool mQuit;
		internal static int mFrame;

		internal static string mPendingScene;
		internal static List<GameObject> mObjects = new List<GameObject>();
		internal static List<MonoBehaviour> mScripts = new List<MonoBehaviour>();
		internal static List<Coroutine> mCoroutines = new List<Coroutine>();
		internal static List<Object> mToDestroy = new List<Object>();

		public static double GameTime
		{
			get { return mFrame * FRAME_TIME; }
		}

		public static void Print(string aLine)
		{
			lock (mOutput)
			{
				mOutput.WriteLine(aLine);
				mOutput.Flush();
			}
		}

		public static void PrintError(string aWhere, Exception aException)
		{
			while (aException is TargetInvocationException && aException.InnerException != null)
			{
				aException = aException.InnerException;
			}
			Print("error: " + aWhere + ": " + aException.GetType().Name + ": " + aException.Message);
		}

		// Runs frames for that much game time.
		public static void RunSeconds(double aSeconds)
		{
			int lFrames = Math.Max(1, (int)Math.Round(aSeconds / FRAME_TIME));
			for (int i = 0; i < lFrames && !mQuit; i++)
			{
				RunFrame();
			}
		}

		/// <summary>
		/// Each frame counts as FRAME_TIME of game time whatever the real time taken, with one
		/// FixedUpdate and no LateUpdate, unlike Unity, where frame length varies, FixedUpdate runs
		/// as often as the fixed timestep fits and LateUpdate follows Update.
		/// </summary>
		public static void RunFrame()
		{
			if (mPendingScene != null)
			{
				LoadScene();
			}
			List<MonoBehaviour> lScripts = new List<MonoBehaviour>(mScripts);
			foreach (MonoBehaviour lScript in lScripts)
			{
				if (IsRunning(lScript) && !lScript.mStarted)
				{
					lScript.mStarted = true;
					Send(lScript, "Start");
				}
			}
			SendAll(lScripts, "FixedUpdate");
			SendAll(lScripts, "Update");
			StepCoroutines(false);
			SendAll(lScripts, "OnGUI");
			StepCoroutines(true);
			foreach (Object lObject in mToDestroy.ToArray())
			{
				Object.DestroyImmediate(lObject);
			}
			mToDestroy.Clear();
			mScripts.RemoveAll(s => s.IsDestroyed());
			Input.mKeys.Clear();
			Input.mHeldKeys.Clear();
			Input.mTouches.Clear();
			mFrame++;
		}

		static void LoadScene()
		{
			string lName = mPendingScene;
			mPendingScene = null;
			if (!mScenes.ContainsKey(lName))
			{
				Print("error: Application.LoadLevel: no scene named " + lName);
				return;
			}
			foreach (GameObject lObject in mObjects.ToArray())
			{
				if (lObject.transform.parent == null && !lObject.mKeep)
				{
					Object.DestroyImmediate(lObject);
				}
			}
			Print("scene: " + lName);
			mScenes[lName]();
		}

		static bool IsRunning(MonoBehaviour aScript)
		{
			return !aScript.IsDestroyed() && aScript.enabled && aScript.gameObject.activeInHierarchy;
		}

		static void SendAll(List<MonoBehaviour> aScripts, string aMessage)
		{
			foreach (MonoBehaviour lScript in aScripts)
			{
				if (IsRunning(lScript) && lScript.mStarted)
				{
					Send(lScript, aMessage);
				}
			}
		}

		internal static void Send(object aTarget, string aMessage, params object[] aArgs)
		{
			MethodInfo lMethod = aTarget.GetType().GetMethod(aMessage, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (lMethod == null)
			{
				return;
			}
			try
			{
				lMethod.Invoke(aTarget, aArgs);
			}
			catch (Exception e)
			{
				PrintError(aTarget.GetType().Name + "." + aMessage, e);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour aOwner, IEnumerator aRoutine, string aMethod)
		{
			Coroutine lCoroutine = new Coroutine { mOwner = aOwner, mRoutine = aRoutine, mMethod = aMethod };
			mCoroutines.Add(lCoroutine);
			Step(lCoroutine);
			return lCoroutine;
		}

		static void Step(Coroutine aCoroutine)
		{
			aCoroutine.mFrame = mFrame;
			try
			{
				if (!aCoroutine.mRoutine.MoveNext())
				{
					aCoroutine.mDone = true;
					return;
				}
				aCoroutine.mWait = aCoroutine.mRoutine.Current;
				WaitForSeconds lWait = aCoroutine.mWait as WaitForSeconds;
				if (lWait != null)
				{
					aCoroutine.mResumeAt = GameTime + lWait.mSeconds;
				}
			}
			catch (Exception e)
			{
				aCoroutine.mDone = true;
				PrintError(aCoroutine.mOwner.GetType().Name + " coroutine", e);
			}
		}

		static void StepCoroutines(bool aEndOfFrame)
		{
			foreach (Coroutine lCoroutine in mCoroutines.ToArray())
			{
				MonoBehaviour lOwner = lCoroutine.mOwner;
				if (lOwner.IsDestroyed() || (lOwner.gameObject != null && !lOwner.gameObject.activeInHierarchy))
				{
					lCoroutine.mDone = true;
				}
				if (lCoroutine.mDone || (lCoroutine.mWait is WaitForEndOfFrame) != aEndOfFrame)
				{
					continue;
				}
				object lWait = lCoroutine.mWait;
				bool lReady = aEndOfFrame || lCoroutine.mFrame < mFrame;
				if (lWait is WaitForSeconds)
				{
					lReady = lReady && GameTime >= lCoroutine.mResumeAt - 0.0001;
				}
				else if (lWait is Coroutine)
				{
					lReady = ((Coroutine)lWait).mDone;
				}
				if (lReady)
				{
					Step(lCoroutine);
				}
			}
			mCoroutines.RemoveAll(c => c.mDone);
		}
	}

	public class YieldInstruction
	{
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour mOwner;
		internal IEnumerator mRoutine;
		internal string mMethod;
		internal object mWait;
		internal double mResumeAt;
		internal int mFrame;
		internal bool mDone;
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal double mSeconds;

		public WaitForSeconds(float aSeconds)
		{
			mSeconds = aSeconds;
		}
	}

	public class WaitForEndOfFrame : YieldInstruction
	{
	}
}
