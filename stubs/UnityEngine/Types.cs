// Stand-in for the Unity engine's value types, static services (Screen, Time, Random, Debug,
// Application, Physics) and assets (Resources, Sprite, Texture2D, Font, AudioClip, AudioSource,
// Camera). Assets are blank placeholders and sound is silent: they only keep their state.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }

		public static Vector3 operator *(Vector3 v, float d)
		{
			return new Vector3(v.x * d, v.y * d, v.z * d);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color red { get { return new Color(1, 0, 0); } }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Vector2 size { get { return new Vector2(width, height); } }
	}

	public enum TextAnchor { MiddleLeft, MiddleCenter, MiddleRight }

	public enum RuntimePlatform { Android, IPhonePlayer }

	public enum SystemLanguage
	{
		Arabic, Chinese, ChineseSimplified, ChineseTraditional, English, French, German, Indonesian, Italian,
		Japanese, Korean, Portuguese, Russian, Spanish, Thai, Turkish, Vietnamese
	}

	public enum TextureFormat { ARGB32 }

	public static class Mathf
	{
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static int Min(params int[] values) { return values.Length == 0 ? 0 : System.Linq.Enumerable.Min(values); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		public static void InitState(int seed)
		{
			random = new System.Random(seed);
		}

		// The upper bound is exclusive, as the engine's int Range.
		public static int Range(int minInclusive, int maxExclusive)
		{
			return maxExclusive <= minInclusive ? minInclusive : random.Next(minInclusive, maxExclusive);
		}
	}

	// Game time: the host's Engine.Step advances it.
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
	}

	// A common phone.
	public static class Screen
	{
		/// <summary>
		/// Fixed at 1080 by 1920 pixels and 480 dpi, whereas Unity reports the actual display.
		/// </summary>
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
		public static float dpi { get { return 480; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine(message); }
	}

	/// <summary>
	/// The setting GAME_DATA_DIR names the folder that holds the saved PlayerPrefs and the cache, so
	/// that runs and tests don't share it.
	/// </summary>
	public static class Application
	{
		public static int targetFrameRate;

		/// <summary>
		/// Always Android and English here; Unity reports the platform and language of the device
		/// the game runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

		internal static string dataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				return string.IsNullOrEmpty(path) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "slot-game") : path;
			}
		}

		public static string temporaryCachePath
		{
			get { return Directory.CreateDirectory(Path.Combine(dataPath, "cache")).FullName; }
		}

		// The phone's browser or store.
		public static void OpenURL(string url)
		{
			// Only prints the URL to the console; Unity opens it.
			Console.WriteLine("OpenURL: " + url);
		}
	}

	// Blank assets whose name is their path.
	public static class Resources
	{
		private static readonly Dictionary<(Type, string), Object> loaded = new Dictionary<(Type, string), Object>();

		public static T Load<T>(string path) where T : Object, new()
		{
			// Never gives null: a path with no asset yields a blank asset named by the path,
			// cached per type and path, whereas Unity returns null for an asset it can't find.
			if (!loaded.TryGetValue((typeof(T), path), out Object asset))
			{
				asset = new T { name = path };
				loaded[(typeof(T), path)] = asset;
			}
			return (T)asset;
		}
	}

	public class Font : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class Sprite : Object
	{
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			// Keeps only the texture's name and the rect and ignores the pivot, unlike Unity's
			// sprite.
			return new Sprite { name = texture.name, rect = rect };
		}
	}

	/// <summary>
	/// Keeps the image's bytes and reads its size from the PNG or JPEG header; it does not decode or
	/// re-encode.
	/// </summary>
	public class Texture2D : Object
	{
		private byte[] data = new byte[0];

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
		}

		public int width { get; private set; }
		public int height { get; private set; }

		public bool LoadImage(byte[] data)
		{
			this.data = data;
			if (data.Length > 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				width = BigEndian(data, 16) << 16 | BigEndian(data, 18);
				height = BigEndian(data, 20) << 16 | BigEndian(data, 22);
				return true;
			}
			for (int i = 2; data.Length > 1 && data[0] == 0xFF && data[1] == 0xD8 && i + 9 < data.Length && data[i] == 0xFF; i += 2 + BigEndian(data, i + 2))
			{
				byte marker = data[i + 1];
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					height = BigEndian(data, i + 5);
					width = BigEndian(data, i + 7);
					return true;
				}
			}
			return false;
		}

		public byte[] EncodeToPNG() { return data; }
		public byte[] EncodeToJPG() { return data; }

		private static int BigEndian(byte[] data, int index)
		{
			return data[index] << 8 | data[index + 1];
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize;

		public static Camera main
		{
			get
			{
				// Returns the first enabled Camera among Engine.Objects(), whereas Unity picks an
				// enabled camera tagged MainCamera.
				foreach (GameObject gameObject in Engine.Objects())
				{
					Camera camera = gameObject.GetComponent<Camera>();
					if (camera != null && camera.enabled)
						return camera;
				}
				return null;
			}
		}
	}

	// Keeps its state and makes no sound.
	public class AudioSource : Behaviour
	{
		public bool playOnAwake = true;
		public bool loop;
		public float volume = 1;
		public AudioClip clip;

		public void Play() { }
		public void PlayDelayed(float delay) { }
		public void Stop() { }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
	}

	public class CanvasRenderer
	{
		public Color color = Color.white;

		public void SetColor(Color color)
		{
			this.color = color;
		}
	}
}
