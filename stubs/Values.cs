// Stand-in for Unity's values and services (UnityEngine): a plain stand-in, not the engine. There is no
// renderer, no sound device and no store: sprites and clips are names, sounds and links are printed.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.IO.Hashing;
using System.Linq;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public float magnitude { get { return MathF.Sqrt(x * x + y * y); } }
		public Vector2 normalized { get { return magnitude == 0 ? zero : this * (1 / magnitude); } }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public override string ToString() { return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ")"; }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ", " + z.ToString("0.##") + ")"; }
	}

	/// A rotation kept as its Euler angles, which is all the game turns.
	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion identity { get { return new Quaternion(); } }

		public static Quaternion Euler(float x, float y, float z) {
			return new Quaternion { eulerAngles = new Vector3(x, y, z) };
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString() { return "(x:" + x + ", y:" + y + ", width:" + width + ", height:" + height + ")"; }
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Application {
		public static int targetFrameRate;
		public static string loadedLevelName { get { return Engine.scene; } }

		/// A phone would open the link; here it is printed.
		public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
	}

	public static class Screen {
		/// <summary>
		/// The screen size is fixed here, while Unity reports the size of the actual display.
		/// </summary>
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
	}

	/// Kept in a file in the working folder, so the next start sees them as Unity keeps them across launches.
	public static class PlayerPrefs {
		public static string path = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values() {
			if (values == null)
				values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
			return values;
		}

		public static int GetInt(string key, int defaultValue = 0) {
			return Values().TryGetValue(key, out int value) ? value : defaultValue;
		}

		/// <summary>
		/// Each SetInt rewrites the whole file at once, while Unity writes its values on
		/// PlayerPrefs.Save or when the application quits.
		/// </summary>
		public static void SetInt(string key, int value) {
			Values()[key] = value;
			File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class SerializeField : Attribute { }

	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}

	public class RequireComponent : Attribute {
		/// <summary>
		/// The listed types are ignored here, so adding a component brings no others with it, as
		/// Unity would add them.
		/// </summary>
		public RequireComponent(params Type[] types) { }
	}

	/// Missing art: a sprite is its name, or the texture it was cut from.
	public class Sprite : Object {
		public Texture2D texture;
		public Rect rect;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			if (rect.x < 0 || rect.y < 0 || rect.x + rect.width > texture.width || rect.y + rect.height > texture.height)
				throw new ArgumentException("Could not create sprite " + rect + " from a " + texture.width + "x" + texture.height + " texture.");
			return new Sprite { name = "picture " + rect.width + "x" + rect.height, texture = texture, rect = rect };
		}
	}

	public enum TextureFormat { RGB24 }

	public class Texture2D : Object {
		public int width, height;
		byte[] pixels;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}

		/// <summary>
		/// The format and the mip chain are ignored, so every texture holds three bytes per pixel
		/// and has one level.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

		/// The screen is blank: what is read is black.
		public void ReadPixels(Rect source, int destX, int destY) {
			Array.Clear(pixels);
		}

		public void Apply() { }

		public byte[] EncodeToPNG() {
			MemoryStream rows = new MemoryStream();
			using (ZLibStream z = new ZLibStream(rows, CompressionLevel.Fastest, true))
				for (int y = 0; y < height; y++) {
					z.WriteByte(0);
					z.Write(pixels, y * width * 3, width * 3);
				}
			byte[] header = new byte[13];
			BinaryPrimitives.WriteInt32BigEndian(header, width);
			BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
			header[8] = 8;
			header[9] = 2;
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", rows.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream png, string type, byte[] data) {
			byte[] head = new byte[8];
			BinaryPrimitives.WriteInt32BigEndian(head, data.Length);
			System.Text.Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
			Crc32 crc = new Crc32();
			crc.Append(head.AsSpan(4));
			crc.Append(data);
			png.Write(head);
			png.Write(data);
			png.Write(crc.GetCurrentHash().Reverse().ToArray());
		}
	}

	public class WWWForm {
		internal Dictionary<string, string> fields = new Dictionary<string, string>();
		internal Dictionary<string, byte[]> data = new Dictionary<string, byte[]>();

		public void AddField(string fieldName, string value) { fields[fieldName] = value; }
		/// <summary>
		/// The file name is dropped here, while Unity sends it with the data.
		/// </summary>
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { data[fieldName] = contents; }
	}

	public class AudioClip : Object { }

	/// There is no sound device: a sound is printed, and nothing is ever still playing.
	public class AudioSource : Component {
		public AudioClip clip;
		public bool isPlaying { get { return false; } }

		public void Play() { PlayOneShot(clip); }
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("Sound: " + clip); }
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class CanvasGroup : Component {
		public float alpha = 1;
	}

	/// A leaderboard service, plain: the local user is always let in and each board keeps its best score.
	public static class Social {
		public static LocalUser localUser = new LocalUser();
		static Dictionary<string, long> boards = new Dictionary<string, long>();

		public static void ReportScore(long score, string board, Action<bool> callback) {
			if (localUser.authenticated) boards[board] = Math.Max(score, boards.GetValueOrDefault(board));
			callback(localUser.authenticated);
		}

		public static void ShowLeaderboardUI() {
			Console.WriteLine("Leaderboards:");
			foreach (var b in boards) Console.WriteLine("  " + b.Key + ": " + b.Value);
		}
	}

	public class LocalUser {
		public bool authenticated;

		public void Authenticate(Action<bool> callback) {
			authenticated = true;
			callback(true);
		}
	}
}
