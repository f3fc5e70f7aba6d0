// Stand-in for the Unity engine's objects: Object, GameObject, Component, Transform and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool mDestroyed;

		public virtual string name { get; set; }

		internal virtual bool IsDestroyed()
		{
			return mDestroyed;
		}

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool lNullA = (object)a == null || a.IsDestroyed();
			bool lNullB = (object)b == null || b.IsDestroyed();
			return lNullA || lNullB ? lNullA && lNullB : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object aOther)
		{
			return ReferenceEquals(this, aOther);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static T Instantiate<T>(T aOriginal) where T : Object
		{
			// Only the name, with (Clone) added, and the tag are copied; components and children
			// are not, unlike Unity, which clones the whole object.
			GameObject lOriginal = aOriginal as GameObject;
			GameObject lClone = new GameObject(lOriginal.name + "(Clone)");
			lClone.tag = lOriginal.tag;
			return lClone as T;
		}

		public static void Destroy(Object aObject)
		{
			if ((object)aObject != null)
			{
				Engine.mToDestroy.Add(aObject);
			}
		}

		public static void DestroyObject(Object aObject)
		{
			Destroy(aObject);
		}

		public static void DestroyImmediate(Object aObject)
		{
			if ((object)aObject == null || aObject.mDestroyed)
			{
				return;
			}
			aObject.mDestroyed = true;
			GameObject lObject = aObject as GameObject;
			if ((object)lObject != null)
			{
				foreach (Transform lChild in lObject.transform.mChildren.ToArray())
				{
					DestroyImmediate(lChild.gameObject);
				}
				lObject.transform.parent = null;
				Engine.mObjects.Remove(lObject);
			}
			else if (aObject is Component)
			{
				((Component)aObject).gameObject.mComponents.Remove((Component)aObject);
			}
		}

		public static void DontDestroyOnLoad(Object aObject)
		{
			GameObject lObject = aObject as GameObject ?? ((Component)aObject).gameObject;
			lObject.mKeep = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool mActive = true;
		internal bool mKeep;
		internal List<Component> mComponents = new List<Component>();
		public readonly Transform transform;

		public GameObject(string aName) : this(aName, true)
		{
		}

		// An asset (a prefab) is not part of the scene.
		internal GameObject(string aName, bool aInScene)
		{
			name = aName;
			transform = new Transform { mGameObject = this };
			mComponents.Add(transform);
			if (aInScene)
			{
				Engine.mObjects.Add(this);
			}
		}

		public bool activeSelf
		{
			get { return mActive; }
		}

		public bool activeInHierarchy
		{
			get { return mActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool aActive)
		{
			// Only the flag changes here; Unity would also call OnEnable or OnDisable on the
			// object's scripts.
			mActive = aActive;
		}

		// The stand-in's scene holds every object that a script looks up.
		public static GameObject Find(string aName)
		{
			// An unknown name gives a new empty object here, unlike Unity, which returns null.
			return Engine.mObjects.Find(o => o.name == aName) ?? new GameObject(aName);
		}

		public static GameObject FindGameObjectWithTag(string aTag)
		{
			// An unknown tag gives a new object with that tag, unlike Unity, which returns null.
			return Engine.mObjects.Find(o => o.tag == aTag) ?? new GameObject(aTag) { tag = aTag };
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type aType)
		{
			Component lComponent = (Component)Activator.CreateInstance(aType);
			lComponent.mGameObject = this;
			// Unity's serializer gives a script's string fields an empty string.
			foreach (FieldInfo lField in aType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (lField.FieldType == typeof(string) && lField.GetValue(lComponent) == null
					&& (lField.IsPublic || lField.IsDefined(typeof(SerializeField))))
				{
					lField.SetValue(lComponent, string.Empty);
				}
			}
			mComponents.Add(lComponent);
			MonoBehaviour lScript = lComponent as MonoBehaviour;
			if (lScript != null)
			{
				Engine.mScripts.Add(lScript);
				Engine.Send(lScript, "Awake");
			}
			return lComponent;
		}

		public T GetComponent<T>() where T : Component
		{
			// A missing component is added and returned here, unlike Unity, which returns null.
			return mComponents.OfType<T>().FirstOrDefault() ?? AddComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			// As with GetComponent, a missing component is added here, where Unity returns null,
			// or an empty array from GetComponentsInChildren.
			return AllInChildren<T>().FirstOrDefault() ?? AddComponent<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			T[] lFound = AllInChildren<T>().ToArray();
			return lFound.Length > 0 ? lFound : new T[] { AddComponent<T>() };
		}

		IEnumerable<T> AllInChildren<T>() where T : Component
		{
			IEnumerable<T> lFound = mComponents.OfType<T>();
			foreach (Transform lChild in transform.mChildren)
			{
				lFound = lFound.Concat(lChild.gameObject.AllInChildren<T>());
			}
			return lFound;
		}
	}

	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject
		{
			get { return mGameObject; }
		}

		public Transform transform
		{
			get { return mGameObject.transform; }
		}

		public string tag
		{
			get { return mGameObject.tag; }
		}

		public override string name
		{
			get { return (object)mGameObject == null ? null : mGameObject.name; }
			set { mGameObject.name = value; }
		}

		internal override bool IsDestroyed()
		{
			return mDestroyed || ((object)mGameObject != null && mGameObject.mDestroyed);
		}

		public T GetComponent<T>() where T : Component
		{
			return mGameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return mGameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return mGameObject.GetComponentsInChildren<T>();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;
		internal List<Transform> mChildren = new List<Transform>();
		Transform mParent;

		public Vector3 up
		{
			// This is always world up here, unlike Unity, whose up follows the rotation.
			get { return new Vector3(0, 1, 0); }
		}

		public Transform parent
		{
			get { return mParent; }
			set
			{
				if ((object)mParent != null)
				{
					mParent.mChildren.Remove(this);
				}
				mParent = value;
				if ((object)value != null)
				{
					value.mChildren.Add(this);
				}
			}
		}

		public void Rotate(float aX, float aY, float aZ)
		{
			eulerAngles = eulerAngles + new Vector3(aX, aY, aZ);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mStarted;

		public Coroutine StartCoroutine(IEnumerator aRoutine)
		{
			return Engine.StartCoroutine(this, aRoutine, null);
		}

		public Coroutine StartCoroutine(string aMethodName)
		{
			MethodInfo lMethod = GetType().GetMethod(aMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return Engine.StartCoroutine(this, (IEnumerator)lMethod.Invoke(this, null), aMethodName);
		}

		public void StopCoroutine(IEnumerator aRoutine)
		{
			Engine.mCoroutines.ForEach(c => c.mDone |= c.mRoutine == aRoutine);
		}

		public void StopCoroutine(string aMethodName)
		{
			Engine.mCoroutines.ForEach(c => c.mDone |= c.mOwner == this && c.mMethod == aMethodName);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}
}
