// Stand-in for Unity's runtime: Resources and TextAsset. Assets are files under UnityHost.resourcesPath;
// "config" finds config.txt (or .json, .bytes, ...). Text files load as TextAsset; any other asset type
// gets a blank placeholder of that type, named like the file, when a file of that name exists.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }

		public string text { get { return Encoding.UTF8.GetString(m_Bytes).TrimStart('\uFEFF'); } }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		static readonly string[] s_TextExtensions = { ".txt", ".json", ".bytes", ".xml", ".csv", ".fnt", ".html", ".htm", ".yaml", ".md" };
		static readonly Dictionary<(string, Type), Object> s_Cache = new Dictionary<(string, Type), Object>();

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance ?? typeof(Object);
			if (s_Cache.TryGetValue((path, type), out Object cached) && cached != null) return cached;
			string file = FindFile(path, type);
			if (file == null) return null;
			Object asset;
			if (type.IsAssignableFrom(typeof(TextAsset)) && s_TextExtensions.Contains(Path.GetExtension(file).ToLowerInvariant()))
				asset = new TextAsset(File.ReadAllBytes(file));
			else if (type == typeof(TextAsset) || type.IsAbstract)
				return null;
			else if (typeof(ScriptableObject).IsAssignableFrom(type))
				asset = ScriptableObject.CreateInstance(type);
			else
				asset = (Object)UnityHost.New(type);
			asset.name = Path.GetFileNameWithoutExtension(file);
			s_Cache[(path, type)] = asset;
			return asset;
		}

		// A file whose name without extension matches the last part of path; text files first for TextAsset.
		static string FindFile(string path, Type type)
		{
			string full = Path.Combine(UnityHost.resourcesPath, path.Replace('\\', '/'));
			string dir = Path.GetDirectoryName(full), baseName = Path.GetFileName(full);
			if (!Directory.Exists(dir)) return null;
			var files = Directory.GetFiles(dir).Where(f => string.Equals(Path.GetFileNameWithoutExtension(f), baseName, StringComparison.OrdinalIgnoreCase) && !f.EndsWith(".meta")).OrderBy(f => f, StringComparer.Ordinal).ToList();
			if (type.IsAssignableFrom(typeof(TextAsset)))
				return files.FirstOrDefault(f => s_TextExtensions.Contains(Path.GetExtension(f).ToLowerInvariant())) ?? (type == typeof(TextAsset) ? null : files.FirstOrDefault());
			return files.FirstOrDefault();
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (var key in s_Cache.Where(p => p.Value == (object)assetToUnload).Select(p => p.Key).ToList()) s_Cache.Remove(key);
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			var op = new AsyncOperation();
			op.SetDone();
			return op;
		}

		internal static void ResetCache() { s_Cache.Clear(); }
	}
}
