// Stand-in for the Unity engine's assets and storage: Resources, textures, sprites, text and sound assets,
// PlayerPrefs (kept in a file by the host) and WWW (a real HTTP GET through the process's HTTP proxy).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text;
	}

	public class AudioClip : Object
	{
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public enum TextureFormat
	{
		ARGB32 = 5
	}

	public class Texture2D : Texture
	{
		public Color? mPixel;

		public Texture2D(int aWidth, int aHeight)
		{
			width = aWidth;
			height = aHeight;
		}

		/// <summary>
		/// The format and mipmap flag are ignored here.
		/// </summary>
		public Texture2D(int aWidth, int aHeight, TextureFormat aFormat, bool aMipmap) : this(aWidth, aHeight)
		{
		}

		public void SetPixel(int aX, int aY, Color aColor)
		{
			// The coordinates are ignored and only the last colour is kept, unlike Unity, which
			// sets one pixel for each call.
			mPixel = aColor;
		}

		public void Apply()
		{
		}

		// Width and height come from the PNG header.
		internal void LoadPng(byte[] aBytes, string aName)
		{
			name = aName;
			width = aBytes[16] << 24 | aBytes[17] << 16 | aBytes[18] << 8 | aBytes[19];
			height = aBytes[20] << 24 | aBytes[21] << 16 | aBytes[22] << 8 | aBytes[23];
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;

		public static Sprite Create(Texture2D aTexture, Rect aRect, Vector2 aPivot)
		{
			// The rect and pivot are ignored here.
			return new Sprite { texture = aTexture, name = aTexture.name };
		}
	}

	// The files of the game's Resources/ folders, copied beside the program.
	public static class Resources
	{
		static Dictionary<string, string> mFiles;
		static Dictionary<string, Object> mAssets = new Dictionary<string, Object>();

		public static Object Load(string aPath)
		{
			return Load(aPath, typeof(Object));
		}

		public static Object Load(string aPath, Type aType)
		{
			if (mFiles == null)
			{
				mFiles = new Dictionary<string, string>();
				string lRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
				foreach (string lFile in Directory.GetFiles(lRoot, "*", SearchOption.AllDirectories))
				{
					string lKey = Path.ChangeExtension(Path.GetRelativePath(lRoot, lFile), null).Replace('\\', '/');
					mFiles[lKey.ToLowerInvariant()] = lFile;
				}
			}
			string lPath = aPath.ToLowerInvariant();
			if (!mFiles.ContainsKey(lPath))
			{
				return null;
			}
			if (!mAssets.ContainsKey(lPath))
			{
				string lFile = mFiles[lPath];
				string lName = Path.GetFileNameWithoutExtension(lFile);
				switch (Path.GetExtension(lFile).ToLowerInvariant())
				{
					case ".png":
						Texture2D lTexture = new Texture2D(0, 0);
						lTexture.LoadPng(File.ReadAllBytes(lFile), lName);
						mAssets[lPath] = lTexture;
						break;
					case ".prefab":
						mAssets[lPath] = new GameObject(lName, false);
						break;
					default:
						mAssets[lPath] = new TextAsset { text = File.ReadAllText(lFile), name = lName };
						break;
				}
			}
			Object lAsset = mAssets[lPath];
			if (aType == typeof(Sprite) && lAsset is Texture2D)
			{
				return Sprite.Create((Texture2D)lAsset, new Rect(), new Vector2());
			}
			return lAsset;
		}
	}

	// Held in memory; the host loads them from a file and saves every change to it.
	public static class PlayerPrefs
	{
		public class Store
		{
			public Dictionary<string, string> s { get; set; } = new Dictionary<string, string>();
			public Dictionary<string, int> i { get; set; } = new Dictionary<string, int>();
		}

		static Store mStore = new Store();
		static string mFile;

		public static void LoadFile(string aFile)
		{
			mFile = aFile;
			if (File.Exists(aFile))
			{
				mStore = JsonSerializer.Deserialize<Store>(File.ReadAllText(aFile));
			}
		}

		static void Save()
		{
			if (mFile != null)
			{
				File.WriteAllText(mFile, JsonSerializer.Serialize(mStore));
			}
		}

		public static string GetString(string aKey, string aDefault)
		{
			return mStore.s.ContainsKey(aKey) ? mStore.s[aKey] : aDefault;
		}

		public static int GetInt(string aKey, int aDefault)
		{
			return mStore.i.ContainsKey(aKey) ? mStore.i[aKey] : aDefault;
		}

		public static void SetString(string aKey, string aValue)
		{
			mStore.s[aKey] = aValue;
			Save();
		}

		public static void SetInt(string aKey, int aValue)
		{
			mStore.i[aKey] = aValue;
			Save();
		}
	}

	// A real HTTP GET, made at once, through the process's HTTP proxy.
	public class WWW : IDisposable
	{
		static HttpClient mClient;

		public string text = string.Empty;
		public byte[] bytes = new byte[0];
		public string error;
		/// <summary>
		/// This is true from the start because the constructor blocks until a response or a failure
		/// arrives, unlike Unity's WWW, which downloads in the background.
		/// </summary>
		public bool isDone = true;
		string mUrl;

		public WWW(string aUrl)
		{
			mUrl = aUrl;
			try
			{
				if (mClient == null)
				{
					mClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
				}
				HttpResponseMessage lResponse = mClient.GetAsync(aUrl).Result;
				bytes = lResponse.Content.ReadAsByteArrayAsync().Result;
				text = Encoding.UTF8.GetString(bytes);
				if (!lResponse.IsSuccessStatusCode)
				{
					error = (int)lResponse.StatusCode + " " + lResponse.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = (e.InnerException ?? e).Message;
			}
		}

		public void LoadImageIntoTexture(Texture2D aTexture)
		{
			// Only the size is read from the PNG header and no pixels are decoded, unlike Unity,
			// which decodes the image.
			aTexture.LoadPng(bytes, Path.GetFileNameWithoutExtension(new Uri(mUrl).AbsolutePath));
		}

		public void Dispose()
		{
		}
	}
}
