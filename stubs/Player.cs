// Stand-in for the engine (UnityEngine), not the engine: only the members that src/ and the host
// call. Here: the web player's side: levels, the page, input, downloads read from local folders,
// and player preferences kept in a file. The page address, data path and screen size are host
// settings; this is always a web player.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public enum SystemLanguage { English, Polish }

	public static class Application
	{
		public static string absoluteURL = "", dataPath = "";

		public static bool isWebPlayer { get { return true; } }

		public static int loadedLevel { get; internal set; } = -1;

		public static bool isLoadingLevel { get { return Host.pendingLevel >= 0; } }

		public static SystemLanguage systemLanguage
		{
			get { return CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "pl" ? SystemLanguage.Polish : SystemLanguage.English; }
		}

		/// <summary>The level is loaded at the start of the next frame.</summary>
		public static void LoadLevel(int index) { Host.pendingLevel = index; }

		public static void LoadLevel(string name)
		{
			Host.pendingLevel = Host.levels.FindIndex(l => l.Key == name);
			if (Host.pendingLevel < 0) Debug.Log("Level '" + name + "' couldn't be loaded");
		}

		public static bool CanStreamedLevelBeLoaded(int levelIndex) { return levelIndex < Host.levels.Count; }

		public static void ExternalCall(string functionName, params object[] args)
		{
			Host.Print("page: " + functionName + "(" + string.Join(", ", args) + ")");
		}
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
	}

	public static class Time
	{
		public static float time { get; internal set; }
	}

	public static class Input
	{
		public static float GetAxis(string axisName)
		{
			float value;
			return Host.axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		public static bool GetMouseButton(int button) { return button == 0 && Host.held; }
	}

	/// <summary>
	/// Reads at once from files: an http(s) URL from the host's web folder (the URL's path under it),
	/// any other from the file system. A missing file sets error.
	/// </summary>
	public class WWW
	{
		public readonly string url, text, error;
		private readonly byte[] bytes;
		private Texture2D image;

		public WWW(string url)
		{
			this.url = url;
			string path = url.StartsWith("http://") || url.StartsWith("https://")
				? Path.Combine(Host.webFolder, Uri.UnescapeDataString(new Uri(url).AbsolutePath.TrimStart('/')))
				: url.StartsWith("file://") ? new Uri(url).LocalPath : url;
			if (!File.Exists(path))
			{
				error = "404 Not Found: " + url;
				return;
			}
			bytes = File.ReadAllBytes(path);
			text = Encoding.UTF8.GetString(bytes);
		}

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		public float progress { get { return 1f; } }

		/// <summary>Width and height come from a PNG header; anything else gives 8 by 8.</summary>
		public Texture2D texture
		{
			get
			{
				if (image == null && bytes != null)
				{
					bool png = bytes.Length >= 24 && Encoding.ASCII.GetString(bytes, 1, 3) == "PNG";
					image = png ? new Texture2D(BigEndian(16), BigEndian(20)) : new Texture2D(8, 8);
					image.name = Path.GetFileNameWithoutExtension(url);
				}
				return image;
			}
		}

		private int BigEndian(int at) { return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3]; }

		public AssetBundle assetBundle { get { return error == null ? new AssetBundle { name = Path.GetFileNameWithoutExtension(url) } : null; } }
	}

	/// <summary>Kept in the file that Host.prefsFile names, a key and its value a line; written on Save.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> prefs;

		private static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs == null)
				{
					prefs = new Dictionary<string, string>();
					if (File.Exists(Host.prefsFile))
						foreach (string line in File.ReadAllLines(Host.prefsFile))
							prefs[line.Split('\t')[0]] = line.Substring(line.IndexOf('\t') + 1);
				}
				return prefs;
			}
		}

		internal static void Forget() { prefs = null; }

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

		public static string GetString(string key)
		{
			string value;
			return Prefs.TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value) { Prefs[key] = value; }

		public static void Save() { File.WriteAllLines(Host.prefsFile, Prefs.Select(p => p.Key + "\t" + p.Value)); }
	}
}
