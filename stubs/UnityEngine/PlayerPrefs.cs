// Stand-in for Unity's PlayerPrefs: ints and strings kept in a plain text file (one "key<TAB>i|s<TAB>value" a line),
// written on every change. The host or a test sets the file with PlayerPrefs.path.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static string file;
		private static readonly Dictionary<string, string> values = new Dictionary<string, string>();

		/// <summary>The file the prefs are kept in; setting it loads what it holds.</summary>
		public static string path
		{
			get { return file; }
			set
			{
				file = value;
				values.Clear();
				if (file != null && File.Exists(file))
				{
					foreach (string line in File.ReadAllLines(file))
					{
						string[] parts = line.Split('\t');
						if (parts.Length == 3) values[parts[0]] = parts[1] + parts[2];
					}
				}
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return values.TryGetValue(key, out string v) && v[0] == 'i' && int.TryParse(v.Substring(1), out int i) ? i : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return values.TryGetValue(key, out string v) && v[0] == 's' ? Unescape(v.Substring(1)) : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, "i" + value); }
		public static void SetString(string key, string value) { Set(key, "s" + Escape(value)); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }

		public static void DeleteAll()
		{
			values.Clear();
			Save();
		}

		private static void Set(string key, string value)
		{
			if (values.TryGetValue(key, out string old) && old == value) return;
			values[key] = value;
			Save();
		}

		public static void Save()
		{
			// With no path set, nothing is written and the prefs last only for the run; Unity
			// always keeps them in its own store.
			if (file == null) return;
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, string> pair in values)
			{
				text.Append(pair.Key).Append('\t').Append(pair.Value[0]).Append('\t').Append(pair.Value.Substring(1)).Append('\n');
			}
			File.WriteAllText(file, text.ToString());
		}

		private static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t"); }

		private static string Unescape(string s)
		{
			StringBuilder result = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					i++;
					result.Append(s[i] == 'n' ? '\n' : s[i] == 't' ? '\t' : s[i]);
				}
				else result.Append(s[i]);
			}
			return result.ToString();
		}
	}
}
