// Stand-in for the Unity engine's built-in components: UI, sprites, animator, 2D physics, sound and GUI.
// Nothing is rendered or simulated; they keep what the scripts set. Sound prints what a person would hear.
using System.Collections.Generic;

namespace UnityEngine
{
	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX;
	}

	// Kept values, no clips.
	public class Animator : Behaviour
	{
		public Dictionary<string, bool> mBools = new Dictionary<string, bool>();

		public void SetBool(string aName, bool aValue)
		{
			mBools[aName] = aValue;
		}

		public bool GetBool(string aName)
		{
			return mBools.ContainsKey(aName) && mBools[aName];
		}
	}

	[System.Flags]
	public enum RigidbodyConstraints2D
	{
		FreezePositionX = 1,
		FreezeRotation = 4,
		FreezeAll = 7
	}

	public enum ForceMode2D
	{
		Impulse = 1
	}

	public class Rigidbody2D : Component
	{
		public RigidbodyConstraints2D constraints;

		public void AddForce(Vector2 aForce, ForceMode2D aMode)
		{
		}
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
	}

	public class PolygonCollider2D : Collider2D
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float pitch = 1;
		public bool isPlaying;

		// A clip is silent and has no length: only a looping one goes on playing.
		public void Play()
		{
			if (clip != null)
			{
				Engine.Print("sound: " + name + " plays " + clip.name + (loop ? " loop" : string.Empty));
				isPlaying = loop;
			}
		}

		public void Stop()
		{
			if (isPlaying)
			{
				Engine.Print("sound: " + name + " stops");
			}
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip aClip)
		{
			Engine.Print("sound: " + name + " plays " + aClip.name);
		}
	}

	public static class GUI
	{
		public static Color color = Color.white;

		public static void DrawTexture(Rect aPosition, Texture aTexture)
		{
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
		public Color color = Color.black;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public Image image
		{
			get { return GetComponent<Image>(); }
		}
	}

	public class InputField : Behaviour
	{
		public string text = string.Empty;
	}
}

namespace UnityEngine.SocialPlatforms
{
	// The game names this namespace and uses nothing in it.
	public interface ISocialPlatform
	{
	}
}
