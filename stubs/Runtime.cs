// Stand-in for the Unity engine's runtime services: Time, Input (fed by the host), Screen, Application,
// Resources, PlayerPrefs (kept in a file), Debug and WWW (a real HTTP GET).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {
	public static class Time {
		public static float timeScale = 1;
		/// <summary>
		/// Each frame counts as 0.02 seconds of game time, scaled by timeScale, where Unity
		/// measures the real frame; a timeScale of 0 gives 0.
		/// </summary>
		public static float deltaTime => 0.02f * timeScale;
		public static float fixedDeltaTime => 0.02f;
		public static float time { get; private set; }
		internal static float realtime;
		internal static void Advance() { time += deltaTime; realtime += 0.02f; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	/// <summary>
	/// Only three keys exist, far fewer than Unity's KeyCode.
	/// </summary>
	public enum KeyCode { A, F, UpArrow }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Touches and keys come from the host; the mouse follows the first touch.</summary>
	public static class Input {
		class Finger { public Touch touch; public Vector2 last; public bool fresh = true, lifted; }
		static readonly List<Finger> fingers = new List<Finger>();
		static HashSet<KeyCode> queued = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static Vector2 mouse;

		public static void TouchDown(int fingerId, Vector2 position) =>
			fingers.Add(new Finger { touch = new Touch { fingerId = fingerId, position = position }, last = position });
		public static void TouchMove(int fingerId, Vector2 position) { foreach (var f in fingers) if (f.touch.fingerId == fingerId) f.touch.position = position; }
		public static void TouchUp(int fingerId) { foreach (var f in fingers) if (f.touch.fingerId == fingerId) f.lifted = true; }
		/// <summary>Down in the next frame, up in the one after.</summary>
		public static void KeyPress(KeyCode key) => queued.Add(key);

		internal static void BeginFrame() {
			foreach (var f in fingers) {
				var p = f.touch.position;
				f.touch.phase = f.fresh ? TouchPhase.Began : f.lifted ? TouchPhase.Ended
					: p.x != f.last.x || p.y != f.last.y ? TouchPhase.Moved : TouchPhase.Stationary;
			}
			if (fingers.Count > 0) mouse = fingers[0].touch.position;
			up = down; down = queued; queued = new HashSet<KeyCode>();
		}
		internal static void EndFrame() {
			fingers.RemoveAll(f => f.touch.phase == TouchPhase.Ended);
			foreach (var f in fingers) { f.fresh = false; f.last = f.touch.position; }
		}

		public static int touchCount => fingers.Count;
		public static Touch GetTouch(int index) => fingers[index].touch;
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static bool GetMouseButtonDown(int button) => button == 0 && fingers.Count > 0 && fingers[0].touch.phase == TouchPhase.Began;
		public static bool GetMouseButtonUp(int button) => button == 0 && fingers.Count > 0 && fingers[0].touch.phase == TouchPhase.Ended;
		public static Vector3 mousePosition => mouse;
	}

	public static class Screen {
		/// <summary>
		/// A fixed 800 by 480 whatever the window, where Unity reports the real screen size.
		/// </summary>
		public static int width => 800;
		public static int height => 480;
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }
		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadLevel(string name) => Engine.pendingLevel = name;
		/// <summary>
		/// Only logs the address, where Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
		public static void Quit() { Debug.Log("Application.Quit"); Engine.quit = true; }
	}

	public static class Resources {
		public static Object Load(string path) => Engine.Load(path);
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	/// <summary>Kept in the file that the setting PLAYERPREFS_FILE names (by default in the user's data folder).</summary>
	public static class PlayerPrefs {
		static string loadedFrom;
		static Dictionary<string, string> data;
		static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ??
			Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Program", "PlayerPrefs.txt");
		static Dictionary<string, string> Data {
			get {
				if (loadedFrom != FilePath) {
					loadedFrom = FilePath;
					data = File.Exists(loadedFrom) ? File.ReadAllLines(loadedFrom).Select(l => l.Split('\t', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				}
				return data;
			}
		}
		static void Set(string key, string value) {
			Data[key] = value;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(loadedFrom)));
			// Rewrites the whole file on every set, where Unity keeps changes in memory until
			// PlayerPrefs.Save or the application quits.
			File.WriteAllLines(loadedFrom, data.Select(p => p.Key + "\t" + p.Value));
		}
		static string Get(string key, char kind) => Data.TryGetValue(key, out var v) && v[0] == kind ? v.Substring(1) : null;
		public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string v ? int.Parse(v) : defaultValue;
		public static void SetInt(string key, int value) => Set(key, "i" + value);
		public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
		public static void SetString(string key, string value) => Set(key, "s" + value);
	}

	/// <summary>A real HTTP GET. The setting WWW_HOSTS ("name=address:port,...") sends a host name to an address of this machine.</summary>
	public class WWW {
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<byte[]> download;
		public WWW(string url) {
			try { download = http.GetByteArrayAsync(Route(new Uri(url))); }
			catch (Exception e) { download = Task.FromException<byte[]>(e); }
		}
		static Uri Route(Uri uri) {
			foreach (var entry in (Environment.GetEnvironmentVariable("WWW_HOSTS") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries)) {
				var pair = entry.Split('=');
				if (pair.Length == 2 && pair[0] == uri.Host) return new Uri(uri.Scheme + "://" + pair[1] + uri.PathAndQuery);
			}
			return uri;
		}
		public bool isDone => download.IsCompleted;
		public byte[] bytes => download.IsCompletedSuccessfully ? download.Result : new byte[0];
		public string text => Encoding.UTF8.GetString(bytes);
		/// <summary>Takes the size from a PNG's header; there are no pixels to keep.</summary>
		public void LoadImageIntoTexture(Texture2D texture) {
			var b = bytes;
			if (b.Length < 24 || b[1] != 'P' || b[2] != 'N' || b[3] != 'G') return;
			texture.width = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
			texture.height = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
		}
	}
}
