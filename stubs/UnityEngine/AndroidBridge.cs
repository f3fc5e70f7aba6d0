// Stand-in for Unity's Android bridge (JNI): a Java class name reaches the C# class of the same full name
// in the phone's stand-in (stubs/Android), and its members are found by name and argument count.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaException : Exception
	{
		public AndroidJavaException(string aMessage) : base(aMessage)
		{
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		static List<object> mHandles = new List<object>();
		const BindingFlags MEMBERS = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

		internal Type mType;
		internal object mObject;

		public AndroidJavaObject(string aClassName, params object[] aArgs)
		{
			mType = FindClass(aClassName);
			if (!(this is AndroidJavaClass))
			{
				mObject = Activator.CreateInstance(mType, Unwrap(aArgs));
			}
		}

		AndroidJavaObject(object aObject)
		{
			mObject = aObject;
			mType = aObject.GetType();
		}

		static Type FindClass(string aClassName)
		{
			Type lType = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(aClassName)).FirstOrDefault(t => t != null)
				?? Assembly.Load("Android").GetType(aClassName);
			if (lType == null)
			{
				throw new AndroidJavaException("java.lang.ClassNotFoundException: " + aClassName);
			}
			return lType;
		}

		static object[] Unwrap(object[] aArgs)
		{
			return aArgs.Select(a => a is AndroidJavaObject ? ((AndroidJavaObject)a).mObject : a).ToArray();
		}

		static T Wrap<T>(object aResult)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
			{
				return (T)(object)(aResult == null ? null : new AndroidJavaObject(aResult));
			}
			return (T)aResult;
		}

		object Invoke(string aMethod, object[] aArgs)
		{
			MethodInfo lMethod = mType.GetMethods(MEMBERS).FirstOrDefault(m => m.Name == aMethod && m.GetParameters().Length == aArgs.Length);
			if (lMethod == null)
			{
				throw new AndroidJavaException("java.lang.NoSuchMethodError: " + mType.FullName + "." + aMethod);
			}
			try
			{
				return lMethod.Invoke(lMethod.IsStatic ? null : mObject, Unwrap(aArgs));
			}
			catch (TargetInvocationException e)
			{
				throw new AndroidJavaException(e.InnerException.Message);
			}
		}

		object GetField(string aField)
		{
			return mType.GetField(aField, MEMBERS).GetValue(mObject);
		}

		public void Call(string aMethod, params object[] aArgs)
		{
			Invoke(aMethod, aArgs);
		}

		public T Call<T>(string aMethod, params object[] aArgs)
		{
			return Wrap<T>(Invoke(aMethod, aArgs));
		}

		public void CallStatic(string aMethod, params object[] aArgs)
		{
			Invoke(aMethod, aArgs);
		}

		public T CallStatic<T>(string aMethod, params object[] aArgs)
		{
			return Wrap<T>(Invoke(aMethod, aArgs));
		}

		public T Get<T>(string aField)
		{
			return Wrap<T>(GetField(aField));
		}

		public T GetStatic<T>(string aField)
		{
			return Wrap<T>(GetField(aField));
		}

		// A small handle number for the Java object, zero for null.
		public IntPtr GetRawObject()
		{
			// Unity returns the JNI reference itself, but this stub returns list positions counted
			// from one, and each call adds a new entry.
			if (mObject == null)
			{
				return IntPtr.Zero;
			}
			mHandles.Add(mObject);
			return new IntPtr(mHandles.Count);
		}

		internal static object FromHandle(IntPtr aHandle)
		{
			return mHandles[aHandle.ToInt32() - 1];
		}

		/// <summary>
		/// Does nothing here, unlike Unity, which releases the Java reference.
		/// </summary>
		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string aClassName) : base(aClassName)
		{
		}
	}

	public static class AndroidJNIHelper
	{
		public static T ConvertFromJNIArray<T>(IntPtr aArray)
		{
			return (T)AndroidJavaObject.FromHandle(aArray);
		}
	}

	// A C# callback that the Java side calls by method name.
	public class AndroidJavaProxy
	{
		/// <summary>
		/// The interface name is ignored here.
		/// </summary>
		public AndroidJavaProxy(string aJavaInterface)
		{
		}

		public virtual AndroidJavaObject Invoke(string aMethodName, object[] aArgs)
		{
			// The method's result is dropped and null returned, unlike Unity, which passes the
			// result back to Java.
			GetType().GetMethods().First(m => m.Name == aMethodName && m.GetParameters().Length == aArgs.Length).Invoke(this, aArgs);
			return null;
		}
	}
}
