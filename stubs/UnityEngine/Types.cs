// Stand-in for the Unity engine's value types and static services: vectors, colours, time, screen, input, log, application.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float aX, float aY)
		{
			x = aX;
			y = aY;
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float aX, float aY, float aZ)
		{
			x = aX;
			y = aY;
			z = aZ;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###})", x, y, z);
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float aX, float aY, float aWidth, float aHeight)
		{
			x = aX;
			y = aY;
			width = aWidth;
			height = aHeight;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float aR, float aG, float aB, float aA = 1)
		{
			r = aR;
			g = aG;
			b = aB;
			a = aA;
		}

		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color blue { get { return new Color(0, 0, 1); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }

		/// <summary>
		/// Six exact colours print by name here, as "red" or "gray", where Unity's Color.ToString
		/// prints an RGBA tuple; any other colour prints its raw floats.
		/// </summary>
		public override string ToString()
		{
			string[] lNames = { "black", "white", "red", "green", "blue", "gray" };
			Color[] lColors = { black, white, red, green, blue, gray };
			int lIndex = Array.IndexOf(lColors, this);
			return lIndex >= 0 ? lNames[lIndex] : string.Format(CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a);
		}
	}

	public static class Mathf
	{
		public static float Abs(float aValue)
		{
			return Math.Abs(aValue);
		}
	}

	public static class Random
	{
		static System.Random mRandom = new System.Random();

		public static float Range(float aMin, float aMax)
		{
			return aMin + (float)mRandom.NextDouble() * (aMax - aMin);
		}
	}

	public static class Time
	{
		public static float fixedTime
		{
			get { return (float)Engine.GameTime; }
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 480 by 800 in this stub; Unity reports the real screen or window size.
		/// </summary>
		public static int width
		{
			get { return 480; }
		}

		public static int height
		{
			get { return 800; }
		}
	}

	// The phone's log: standard error.
	public static class Debug
	{
		public static void Log(object aMessage)
		{
			Console.Error.WriteLine(aMessage);
		}
	}

	public static class Application
	{
		/// <summary>
		/// Always false here; Unity returns true while running inside the Editor.
		/// </summary>
		public static bool isEditor
		{
			get { return false; }
		}

		public static void LoadLevel(string aName)
		{
			Engine.mPendingScene = aName; 
		}

		public static void Quit()
		{
			Engine.Print("exit");
			Engine.mQuit = true;
		}
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Ended = 3
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// The host sets the keys and touches of one frame.
	public static class Input
	{
		public static List<KeyCode> mKeys = new List<KeyCode>();
		// Keys still held down from an earlier frame: GetKey, not GetKeyDown.
		public static List<KeyCode> mHeldKeys = new List<KeyCode>();
		public static List<Touch> mTouches = new List<Touch>();

		public static int touchCount
		{
			get { return mTouches.Count; }
		}

		public static bool GetKeyDown(KeyCode aKey)
		{
			return mKeys.Contains(aKey);
		}

		public static bool GetKey(KeyCode aKey)
		{
			return mKeys.Contains(aKey) || mHeldKeys.Contains(aKey);
		}

		public static Touch GetTouch(int aIndex)
		{
			return mTouches[aIndex];
		}

		/// <summary>
		/// Ignores the button and always returns false, so no mouse press is ever seen; Unity
		/// reports the button's state.
		/// </summary>
		public static bool GetMouseButton(int aButton)
		{
			return false;
		}
	}
}
