// Stand-in for the Unity engine, not the engine: downloads, asset bundles and scene loading.
// A download reads a file path or a file:// URL at once; a missing file sets error.
// A bundle is a plain text file, one entry a line, its words split by spaces:
//   sheet NAME SPRITE...        a sprite sheet: a Texture2D named NAME and a Sprite for each name
//   scene NAME                  a scene that SceneManager.LoadScene opens while the bundle is loaded
//   bundle NAME HASH BUNDLE...  an entry of the manifest: a bundle's hash and every bundle that it
//                               depends on; a bundle with such lines holds the asset
//                               AssetBundleManifest. A name with a dot (uiassets.hd) is a variant.
//   # and any other line        a comment
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		/// <summary>
		/// The lines read by LoadFromCacheOrDownload, by URL with hash or version.
		/// </summary>
		internal static readonly Dictionary<string, string[]> cache = new Dictionary<string, string[]>();

		public WWW(string url)
		{
			Open(Read(url));
		}

		WWW(string url, string cacheKey)
		{
			if (!cache.TryGetValue(cacheKey, out string[] lines))
			{
				lines = Read(url);
				if (lines != null)
				{
					cache[cacheKey] = lines;
				}
			}
			Open(lines);
		}

		public string error { get; private set; }

		/// <summary>
		/// Loaded from the end of the download until Unload.
		/// </summary>
		public AssetBundle assetBundle { get; private set; }

		public static WWW LoadFromCacheOrDownload(string url, Hash128 hash)
		{
			return new WWW(url, url + " " + hash);
		}

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			return new WWW(url, url + " version " + version);
		}

		string[] Read(string url)
		{
			string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
			if (File.Exists(path))
			{
				return File.ReadAllLines(path);
			}
			error = "Couldn't open file " + path;
			return null;
		}

		void Open(string[] lines)
		{
			if (lines != null)
			{
				assetBundle = new AssetBundle(lines);
			}
		}

		public void Dispose()
		{
		}
	}

	public class AssetBundle : Object
	{
		internal static readonly List<AssetBundle> loaded = new List<AssetBundle>();

		readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		readonly Dictionary<string, Sprite[]> sheets = new Dictionary<string, Sprite[]>();
		internal readonly List<string> scenes = new List<string>();

		internal AssetBundle(string[] lines)
		{
			AssetBundleManifest manifest = new AssetBundleManifest();
			foreach (string line in lines)
			{
				string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (words.Length < 2)
				{
					continue;
				}
				switch (words[0])
				{
					case "sheet":
						assets[words[1]] = new Texture2D(0, 0) { name = words[1] };
						sheets[words[1]] = words.Skip(2).Select(sprite => new Sprite { name = sprite }).ToArray();
						break;
					case "scene":
						scenes.Add(words[1]);
						break;
					case "bundle":
						manifest.hashes[words[1]] = Hash128.Parse(words[2]);
						manifest.dependencies[words[1]] = words.Skip(3).ToArray();
						assets["AssetBundleManifest"] = manifest;
						break;
				}
			}
			loaded.Add(this);
		}

		public Object LoadAsset(string name)
		{
			return assets.TryGetValue(name, out Object asset) ? asset : null;
		}

		public Object LoadAsset(string name, Type type)
		{
			Object asset = LoadAsset(name);
			return type.IsInstanceOfType(asset) ? asset : null;
		}

		public T[] LoadAssetWithSubAssets<T>(string name) where T : Object
		{
			return sheets.TryGetValue(name, out Sprite[] sprites) ? sprites.OfType<T>().ToArray() : new T[0];
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			loaded.Remove(this);
		}
	}

	public class AssetBundleManifest : Object
	{
		internal readonly Dictionary<string, Hash128> hashes = new Dictionary<string, Hash128>();
		internal readonly Dictionary<string, string[]> dependencies = new Dictionary<string, string[]>();

		/// <summary>
		/// An unknown bundle has the empty hash.
		/// </summary>
		public Hash128 GetAssetBundleHash(string assetBundleName)
		{
			return hashes.TryGetValue(assetBundleName, out Hash128 hash) ? hash : new Hash128();
		}

		public string[] GetAllDependencies(string assetBundleName)
		{
			return dependencies.TryGetValue(assetBundleName, out string[] names) ? names : new string[0];
		}

		public string[] GetAllAssetBundlesWithVariant()
		{
			return hashes.Keys.Where(name => name.Contains('.')).ToArray();
		}
	}

	public struct Hash128
	{
		readonly string text;

		Hash128(string text)
		{
			this.text = text;
		}

		public static Hash128 Parse(string hashString)
		{
			return new Hash128(hashString);
		}

		public override string ToString()
		{
			return text ?? "00000000000000000000000000000000";
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			if (AssetBundle.loaded.Any(bundle => bundle.scenes.Contains(sceneName)))
			{
				Host.activeScene = sceneName;
			}
			else
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: no loaded bundle holds it");
			}
		}
	}
}
