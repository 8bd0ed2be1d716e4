/*
 * Loads Android asset bundles from a configured folder and hands out their assets to other
 * components. Awake keeps the object across scenes, starts LoadManifest and calls BundleChecker
 * every two seconds, which restarts LoadManifest after a failure and stops once it succeeds.
 * LoadBundle starts a coroutine that first loads each dependency and then the bundle, adding it to
 * bundles. Callers poll IsBundleLoaded, and the Get methods return null until the bundle is in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AssetManager : MonoBehaviour {

	Dictionary<string, AssetBundle> bundles;
	AssetBundleManifest manifest = null;
	
	List<string> bundleNames = new List<string>();
	
	string platform;
	
	[SerializeField] string pathToBundles;
	
	/// <summary>
	/// Tests the plain reference, not Unity's overloaded null check, so it turns true as soon as
	/// LoadManifest assigns a manifest.
	/// </summary>
	public bool isReady { get { return !object.ReferenceEquals(manifest, null); } }
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		getPlatform();
		// The manifest bundle is named after the platform, so with pathToBundles "X" the manifest
		// URL becomes "XAndroid/Android".
		pathToBundles += platform + "/";
		bundles = new Dictionary<string, AssetBundle>();
		StartCoroutine("LoadManifest");
		InvokeRepeating("BundleChecker", 2, 2f);
	}
	
	bool failedLoad;
	bool gotLoad;
	void BundleChecker()
	{
		if (failedLoad)
		{
			failedLoad = false;
			StartCoroutine("LoadManifest");
		}
		
		if (gotLoad)
		{
			CancelInvoke("BundleChecker");
		}
	}
	
	
	IEnumerator LoadManifest()
	{	
		using (WWW www = new WWW(pathToBundles + platform))
		{
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				failedLoad = true;
				Debug.Log(www.error);
				yield break;
			}
			
			manifest = (AssetBundleManifest)www.assetBundle.LoadAsset("AssetBundleManifest", typeof(AssetBundleManifest));
			
			if (manifest == null)
			{
				Debug.Log("null");
				failedLoad = true;
			}
			else
			{
				gotLoad = true;
			}
			
			yield return null;
			
			// Unload(false) frees the manifest bundle but keeps the manifest object already loaded
			// from it.
			www.assetBundle.Unload(false);
		}
		
		if (!isReady)
		{
			Debug.Log("There was an error loading manifest");
		}
		else
		{
			LoadBundle("kl_textures");
		}
	}
	
	public bool IsBundleLoaded(string bundleName)
	{
		return bundles.ContainsKey(bundleName);
	}
	
	public Object GetAssetFromBundle(string bundleName, string assetName)
	{
		if (!IsBundleLoaded(bundleName))
		{
			return null;
		}
		return bundles[bundleName].LoadAsset(assetName);
	}
	
	public Sprite[] GetSpriteSheetFromBundle(string bundleName, string assetName)
	{
		if (!IsBundleLoaded(bundleName))
		{
			return null;
		}
		return bundles[bundleName].LoadAssetWithSubAssets<Sprite>(assetName);
	}
	
	/// <summary>
	/// Returns true only if the bundle is already loaded; otherwise it starts loading and returns
	/// false, so callers poll IsBundleLoaded.
	/// </summary>
	public bool LoadBundle(string bundleName)
	{
		if (IsBundleLoaded(bundleName))
		{
			return true;
		}
		
		StartCoroutine(LoadBundleCoroutine(bundleName));
		
		return false;
	}
	
	IEnumerator LoadBundleCoroutine(string bundleName)
	{
		if (IsBundleLoaded(bundleName))
		{
			yield break;
		}
		
		/* need to make sure the dependencies are gotten and passed into keys */
		string[] dependencies = manifest.GetAllDependencies(bundleName);
		
		for (int i = 0; i < dependencies.Length; i++)
		{
			// Dependencies are loaded one at a time, each finishing before the bundle itself is
			// fetched.
			yield return StartCoroutine(LoadBundleCoroutine(dependencies[i]));
		}
		
		bundleName = RemapVariantName(bundleName);
		
		string url = pathToBundles + bundleName;
		
		// Passing the manifest hash lets Unity reuse a cached copy and download only when the hash
		// differs.
		using (WWW www = WWW.LoadFromCacheOrDownload(url, manifest.GetAssetBundleHash(bundleName)))
		{
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.Log(www.error);
				yield break;
			}
			bundles.Add(bundleName, www.assetBundle);
			bundleNames.Add(bundleName);
		}
	}
	
	string RemapVariantName(string assetBundleName)
	{
		string[] bundlesWithVariant = manifest.GetAllAssetBundlesWithVariant();
		
		if (System.Array.IndexOf( bundlesWithVariant, assetBundleName ) < 0)
		{
			return assetBundleName;
		}
		
		return assetBundleName;
	}
	
	void getPlatform()
	{
		platform = "Android";
	}
}
