// Stand-in for UnityEngine.PlayerPrefs: typed key/value store kept in PlayerPrefs.txt in the
// folder named by env var NORVITIA_PREFS_DIR (default: the current directory). Every change is
// written at once; EngineHost.Reset re-reads the file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Stores each value with a one-letter kind, so a getter sees only values written by the setter
	/// of the same kind and otherwise returns its default. Entries are loaded on first use and
	/// written as tab-separated lines sorted by key, with backslash escapes.
	/// </summary>
	public static class PlayerPrefs
	{
		// value kind: 'i' int, 'f' float, 's' string
		static Dictionary<string, KeyValuePair<char, string>> entries;

		static string FilePath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("NORVITIA_PREFS_DIR");
				if (string.IsNullOrEmpty(dir)) dir = Directory.GetCurrentDirectory();
				return Path.Combine(dir, "PlayerPrefs.txt");
			}
		}

		internal static void Load()
		{
			entries = new Dictionary<string, KeyValuePair<char, string>>();
			string path = FilePath;
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3 || parts[0].Length != 1) continue;
				entries[Unescape(parts[1])] = new KeyValuePair<char, string>(parts[0][0], Unescape(parts[2]));
			}
		}

		public static void Save()
		{
			Ensure();
			List<string> keys = new List<string>(entries.Keys);
			keys.Sort(StringComparer.Ordinal);
			StringBuilder sb = new StringBuilder();
			foreach (string key in keys)
			{
				sb.Append(entries[key].Key).Append('\t').Append(Escape(key)).Append('\t').Append(Escape(entries[key].Value)).Append('\n');
			}
			string path = FilePath;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
		}

		static void Ensure()
		{
			if (entries == null) Load();
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else
				{
					sb.Append(s[i]);
				}
			}
			return sb.ToString();
		}

		static void Set(string key, char kind, string value)
		{
			Ensure();
			entries[key] = new KeyValuePair<char, string>(kind, value);
			Save();
		}

		static string Get(string key, char kind)
		{
			Ensure();
			KeyValuePair<char, string> e;
			if (entries.TryGetValue(key, out e) && e.Key == kind) return e.Value;
			return null;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static void SetString(string key, string value)
		{
			Set(key, 's', value ?? string.Empty);
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			string v = Get(key, 'i');
			return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
		}

		public static float GetFloat(string key, float defaultValue)
		{
			string v = Get(key, 'f');
			return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
		}

		public static string GetString(string key)
		{
			return GetString(key, string.Empty);
		}

		public static string GetString(string key, string defaultValue)
		{
			string v = Get(key, 's');
			return v == null ? defaultValue : v;
		}
	}
}
