// Stand-in for Unity's Resources and PlayerPrefs (no Unity here). Resources.Load gives an object the host has
// registered under the path, else a TextAsset read from Resources/<path>.* beside the running program, else null.
// PlayerPrefs are kept in memory only.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public sealed class Resources
	{
		internal static readonly Dictionary<string, Object> s_Registered = new Dictionary<string, Object>();

		// Host side: registers an asset (a prefab is an inactive GameObject) under a path.
		public static void Register(string path, Object obj) { s_Registered[path] = obj; }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object obj;
			if (s_Registered.TryGetValue(path, out obj) && obj && systemTypeInstance.IsInstanceOfType(obj)) return obj;
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			string[] files = Directory.GetFiles(dir, Path.GetFileName(full) + ".*");
			if (files.Length == 0) return null;
			Array.Sort(files, StringComparer.Ordinal);
			return new TextAsset(File.ReadAllText(files[0])) { name = Path.GetFileName(full) };
		}

		public static void UnloadUnusedAssets() { }
	}

	public sealed class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();

		public static string GetString(string key, string defaultValue = "")
		{
			object v;
			return s_Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}
		public static void SetString(string key, string value) { s_Values[key] = value ?? ""; }

		public static int GetInt(string key, int defaultValue = 0)
		{
			object v;
			return s_Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}
		public static void SetInt(string key, int value) { s_Values[key] = value; }

		public static bool HasKey(string key) { return s_Values.ContainsKey(key); }
		public static void DeleteKey(string key) { s_Values.Remove(key); }
		public static void DeleteAll() { s_Values.Clear(); }
	}
}
